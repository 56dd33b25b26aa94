/*
 * Survives scene loads, initializes Upsight with the Android token and secret, and requests an app
 * open at start and on every resume.
 */
using UnityEngine;

public class UpsightAdmanager : MonoBehaviour {
	
	public string androidAppToken;
	public string androidAppSecret;
	public string iosAppToken;
	public string iosAppSecret;
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this.gameObject);
		Upsight.init(androidAppToken,androidAppSecret,null);
		Upsight.requestAppOpen();
	}
	
	public void SendContentRequest(string placement) {
		Upsight.sendContentRequest(placement, true, true, null);
		Debug.Log("+++++++++++++++++++++++++++++++++++++ showing UpSight Placement : " + placement);
	}

    void OnApplicationPause(bool pauseStatus) {
        // pauseStatus is false when the app returns to the foreground, so only resuming requests
        // an open.
        if (!pauseStatus) {
		    Upsight.requestAppOpen();
        }
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
