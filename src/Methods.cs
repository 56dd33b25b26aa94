using UnityEngine;

public class Methods
{
    /// <summary>
    /// Ends the pause that the HUD's pause button started.
    /// </summary>
    public static void resumeGame()
    {
        Hud.IsPaused = false;
        Time.timeScale = 1f;
    }
}
