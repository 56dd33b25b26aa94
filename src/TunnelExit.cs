using UnityEngine;

public class TunnelExit : MonoBehaviour
{
	public Tunnel TunnelEnterTrigger;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	/// <summary>
	/// Re-enables the paired entrance; TrainEndTrigger calls this when the train's end reaches the
	/// exit.
	/// </summary>
	public void openTunnel ()
	{
		TunnelEnterTrigger.gameObject.SetActive (true);
	}
}
