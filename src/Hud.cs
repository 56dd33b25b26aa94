using UnityEngine;

/// <summary>
/// Level HUD: counts the level's moves on its TextMesh and pauses the game from its pause button.
/// </summary>
public class Hud : MonoBehaviour
{
    public static bool IsPaused = false;

    public TextMesh movesText;
    public GameObject pausePanel;

    private static Hud instance;
    private static int moves;

    void Awake()
    {
        instance = this;
        moves = 0;
        IsPaused = false;
    }

    public static void IncrementMoveCounter()
    {
        moves++;
        instance.movesText.text = moves.ToString();
    }

    /// <summary>
    /// Pause button handler: input and trains stop until Methods.resumeGame.
    /// </summary>
    void OnPause()
    {
        IsPaused = true;
        Time.timeScale = 0f;
        pausePanel.SetActive(true);
    }
}
