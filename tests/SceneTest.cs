using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, empty PlayerPrefs in a file of the tests' own, and the
/// game's shared values as a fresh start has them.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests", "PlayerPrefs.json");
        Host.Reset();
        Application.platform = RuntimePlatform.WindowsEditor;
        Hud.IsPaused = false;
        TutorialScript.tutorialStarted = false;
        MultiOperateTutorialScript.tutorialStarted = false;
        Constants.reset();
        Constants.selectedEpisode = Constants.selectedLevel = Constants.Selected_Level = 1;
        Constants.LevelSwitchFromMenu = true;
        Constants.IAPEventFlowString = string.Empty;
        Constants.InApp_PriceList.Clear();
        SwitchScreenScript.Target = "Menu 1";
    }

    /// <summary>A new object, under the parent when one is given.</summary>
    protected static GameObject Make(string name, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>A camera tagged MainCamera high above the origin, looking straight down.</summary>
    protected static Camera MainCamera()
    {
        GameObject g = Make("Main Camera");
        g.tag = "MainCamera";
        g.transform.position = new Vector3(0f, 100f, 0f);
        g.transform.eulerAngles = new Vector3(90f, 0f, 0f);
        return g.AddComponent<Camera>();
    }

    protected static bool Logged(string text) => Debug.messages.Any(m => m.Contains(text));
}
