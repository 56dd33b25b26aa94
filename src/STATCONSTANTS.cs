/// <summary>
/// Bounds of each gun's stats, by gun index, and how each gun is paid for (2 = coins).
/// </summary>
public class STATCONSTANTS
{
    public static float[] GunMinBarrel = { 2f, 2f, 3f, 3f };
    public static float[] GunMaxBarrel = { 6f, 7f, 8f, 9f };

    public static float[] GunMinEngine = { 40f, 55f, 75f, 100f };
    public static float[] GunMaxEngine = { 80f, 110f, 150f, 200f };

    public static int[] GunMinArmor = { 10, 20, 30, 40 };
    public static int[] GunMaxArmor = { 100, 120, 140, 160 };

    public static int[] GunMinDamage = { 5, 7, 10, 14 };
    public static int[] GunMaxDamage = { 50, 70, 100, 140 };

    public static int[] gunPurchasePriceType = { 1, 2, 1, 2 };
}
