/// <summary>
/// Energy is saved between 0 and 1 and starts full; each play uses a fifth of it.
/// </summary>
public class EnergyManager
{
    public const float EnergyPerPlay = 0.2f;

    public static bool HasEnoughEnergyToPlay()
    {
        return PreferenceManager.getEnergyValue() >= EnergyPerPlay;
    }

    public static void UseEnergy()
    {
        PreferenceManager.setEnergyValue(PreferenceManager.getEnergyValue() - EnergyPerPlay);
    }
}
