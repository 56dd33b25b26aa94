using UnityEngine;

/// <summary>
/// The button handlers are empty, so these buttons do nothing.
/// </summary>
public class PauseScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnHome()
	{
	}
	public void OnStore()
	{
	}
	public void OnContinue()
	{
	}
}
