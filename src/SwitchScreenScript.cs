/*
 * Loading screen. On start it marks the current scene as LOADING and begins loading the scene
 * named by Target in the background. Meanwhile it cycles a one-to-three dot "Loading" text once
 * per second, until the loaded scene replaces this one and ends the coroutine.
 */
using System.Collections;
using UnityEngine;

public class SwitchScreenScript : MonoBehaviour
{
    public TextMesh loading;

    /// <summary>
    /// Read once in Start, so a new destination must be assigned before this scene starts.
    /// </summary>
    public static string Target = "Menu 1";

    private void Start()
    {
        Constants.Current_Scene = Constants.Android_Scene.LOADING;
        Application.LoadLevelAsync(SwitchScreenScript.Target);
        base.StartCoroutine(this.LoadingAnim());
    }

    private IEnumerator LoadingAnim()
    {
        while (true)
        {
            this.loading.text = "Loading.";
            yield return new WaitForSeconds(1f);
            this.loading.text = "Loading..";
            yield return new WaitForSeconds(1f);
            this.loading.text = "Loading...";
            yield return new WaitForSeconds(1f);
        }
    }
}
