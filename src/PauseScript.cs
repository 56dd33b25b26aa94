using UnityEngine;

/// <summary>
/// The pause panel: continue the level, go home to the menu or open the store.
/// </summary>
public class PauseScript : MonoBehaviour {

	public GameObject storePanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnHome()
	{
		Methods.resumeGame();
		FindObjectOfType<SoundManager>().stopTrainMoveSound();
		SwitchScreenScript.Target = "Menu 1";
		Application.LoadLevel("LoadingScene");
	}
	public void OnStore()
	{
		storePanel.SetActive(true);
	}
	public void OnContinue()
	{
		Methods.resumeGame();
		gameObject.SetActive(false);
	}
}
