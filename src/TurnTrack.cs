using UnityEngine;

/// <summary>
/// Holds no logic, since Start and Update are empty.
/// </summary>
public class TurnTrack : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
}
