using UnityEngine;

/// <summary>
/// Draws a minimap that places tagged objects around a center object, rotated by the camera's
/// heading.
/// </summary>
public class Radar : MonoBehaviour {
	
	#region Enums
	
	public enum RadarLocations{
		TopLeft,
		TopCenter,
		TopRight,
		BottomLeft,
		BottomCenter,
		BottomRight,
		Left,
		Center,
		Right,
		Custom,
		CustomRatios,
	}

	public enum RadarTypes{
		Textured,
		Round,
		Transparent,
	}
	
	#endregion
	
	#region enumVariables
	
	public RadarLocations radarLocation = RadarLocations.BottomCenter;
	public RadarTypes radarType = RadarTypes.Round;
	
	// set color for background when using RadarTypes.Round
	public Color radarBackgroundA = new Color(255,255,0);
	public Color radarBackgroundB = new Color(0,255,255);

	#endregion

	#region vars
	
	// The main vars for the Radar script
	// Radar size
	// Vector value for custom locations
	public Vector2 radarLocationCustom;
	// Size of the radar
	public float radarSize = 0.2f;
	// Zoom value (to see a bigger area set to lower values 
	// to see a restricted area set hgher values)
	public float radarZoom = 0.6f;
	public Texture2D radarTexture;
	
	// Set fixed object at Center
	public bool radarCenterActive = false;
	// Set a custom color, a texture is created at runtime
	public Color radarCenterColor = new Color(255,255,255);
	
	// Set active objects per Gameobject tag
	public Texture2D radarCentreTexture;
	public string radarCenterTag;
	public bool radarBlip1Active = false;
	public Color radarBlip1Color = new Color(0,0,255);
	public string radarBlip1Tag;
	public bool radarBlip2Active = false;
	public Color radarBlip2Color = new Color(0,255,0);
	public string radarBlip2Tag;
	public bool radarBlip3Active = false;
	public Color radarBlip3Color = new Color(255,0,0);
	public string radarBlip3Tag;
	public bool radarBlip4Active = false;
	public Color radarBlip4Color = new Color(255,0,255);
	public string radarBlip4Tag;
	
	#endregion

	#region localVars
	private GameObject _centerObject;

	private int _radarWidth;
	private int _radarHeight;
	private Vector2 _radarCenter;

	private Texture2D _radarCenterTexture;
	private Texture2D _radarBlip1Texture;
	private Texture2D _radarBlip2Texture;
	private Texture2D _radarBlip3Texture;
	private Texture2D _radarBlip4Texture;
	#endregion


public GameObject PlayerCamera;
public bool DEV_MODE = false;

void Start () {
	
	// set the sixe for the radar
	_radarWidth = (int)(Screen.width * radarSize);
	// The radar is square, so a 1080 px wide screen at size 0.2 gives 216 x 216.
	_radarHeight = _radarWidth;
	
	// Needs the width and height set first, because the anchor positions subtract half the radar
	// size.
	setRadarLocation();

	// blips are textures (I use colors to identify different objects)
	_radarCenterTexture = new Texture2D(3, 3, TextureFormat.RGB24,false);
	// Each blip is a 3x3 texture, which matches the 9 colors written in CreateBlipTexture.
	_radarBlip1Texture = new Texture2D(3, 3, TextureFormat.RGB24,false);
	_radarBlip2Texture = new Texture2D(3, 3, TextureFormat.RGB24,false);
	_radarBlip3Texture = new Texture2D(3, 3, TextureFormat.RGB24,false);
	_radarBlip4Texture = new Texture2D(3, 3, TextureFormat.RGB24,false);
	CreateBlipTexture(_radarCenterTexture, radarCenterColor);
	CreateBlipTexture(_radarBlip1Texture, radarBlip1Color);
	CreateBlipTexture(_radarBlip2Texture, radarBlip2Color);
	CreateBlipTexture(_radarBlip3Texture, radarBlip3Color);
	CreateBlipTexture(_radarBlip4Texture, radarBlip4Color);
	
	// unless radar Type = RadarTypes.Textured create Texture 
	if(radarType != RadarTypes.Textured){
	// The Textured type keeps the assigned texture; other types replace it with generated rings.
	radarTexture = new Texture2D(_radarWidth,_radarHeight, TextureFormat.RGB24,false);
	CreateRoundTexture(radarTexture, radarBackgroundA, radarBackgroundB);
	}
		
	// get player to center on radar
	GameObject[] go = GameObject.FindGameObjectsWithTag(radarCenterTag);
	// At least one object must carry the center tag, or indexing the empty array throws.
	_centerObject = go[0];
}


void Update () {
	// just for testing see inspector fpr explanation
	if(DEV_MODE) {setRadarLocation();}
	
}


void OnGUI () {

	// Transparent draws only the blips, with no background.
	if(radarType != RadarTypes.Transparent){
	// render Radar
	Rect dim = new Rect(
	_radarCenter.x - (_radarWidth / 2),
	_radarCenter.y - (_radarHeight / 2),
	_radarWidth , _radarHeight);
	GUI.DrawTexture(dim, radarTexture);
	}

	
	// render Blips for active objects
	if(radarBlip1Active){
		// Tag lookups run on every GUI event, so blips follow objects spawned or destroyed at
		// runtime.
		GameObject[] objs = GameObject.FindGameObjectsWithTag(radarBlip1Tag);
		foreach (GameObject go in objs) { drawBlip (go,_radarBlip1Texture); }
	}
	if(radarBlip2Active){
		GameObject[] objs = GameObject.FindGameObjectsWithTag(radarBlip2Tag);
		foreach (GameObject go in objs) { drawBlip (go,_radarBlip2Texture); }
	}
	if(radarBlip3Active){
		GameObject[] objs = GameObject.FindGameObjectsWithTag(radarBlip3Tag);
		foreach (GameObject go in objs) { drawBlip (go,_radarBlip3Texture); }
	}
	if(radarBlip4Active){
		GameObject[] objs = GameObject.FindGameObjectsWithTag(radarBlip4Tag);
		foreach (GameObject go in objs) { drawBlip (go,_radarBlip4Texture); }
	}
	
	
	// render center object (usually the player)
	if(radarCenterActive){
		Rect dimMiddle = new Rect(
		_radarCenter.x - 1.5f,
		_radarCenter.y - 1.5f,
		3 , 3);
		
		Rect dimMiddlebar = new Rect(
			_radarCenter.x - 25,
			_radarCenter.y - 65,
			50 , 70);
		
		GUI.DrawTexture(dimMiddle, _radarCenterTexture);
		// The center marker bar is drawn offset upward from the radar center.
		GUI.DrawTexture(dimMiddlebar,radarCentreTexture);
	}
}


// render blips
void drawBlip(GameObject go, Texture2D blipTexture){
	
	// is the center object set ?  (usually the player)
	if(_centerObject){
		
		// move everything so the center object appears in the center of the radar
		Vector3 cPos = _centerObject.transform.position;
		Vector3 bPos = go.transform.position;
		
		// calculate distance between object and player
		float dist = Vector3.Distance(cPos,bPos);
		
		// calculate the angle we need to rotate the GUI
		float distX = cPos.x - bPos.x;
		float distZ = cPos.z - bPos.z;
		
		// adjust for zoom
		distX = distX * radarZoom;
		distZ = distZ * radarZoom;
		
		// rotate Objects position around the Y axis 
		// the center object is the point of origin
		float posX = distX;
		float posZ = distZ;
		// Rotates the offset by the camera yaw so the radar turns with the camera view.
		distX =  posX * Mathf.Cos(Mathf.Deg2Rad*PlayerCamera.transform.eulerAngles.y) -
				 posZ  * Mathf.Sin(Mathf.Deg2Rad*PlayerCamera.transform.eulerAngles.y);
		distZ = posX * Mathf.Sin(Mathf.Deg2Rad*PlayerCamera.transform.eulerAngles.y) +
				posZ * Mathf.Cos(Mathf.Deg2Rad*PlayerCamera.transform.eulerAngles.y);
				
		// just display objects within a certain range
		// otherwise the could appear outside the radar rectangle
		if(dist <= ((_radarWidth-2)*0.5)/radarZoom){
			
			// render
			
			Rect dim = new Rect(
			_radarCenter.x - distX - 1.5f,
			_radarCenter.y + distZ - 1.5f,
			5 , 5);
			
			GUI.DrawTexture(dim, blipTexture);
		}
	}
}
// create textures for blip objects
void CreateBlipTexture(Texture2D tex, Color c){
	Color[] col = new Color[9]{
	c,c,c,
	c,c,c,
	c,c,c};
	tex.SetPixels( col, 0);
	tex.Apply();
}

// create texture for Radar type Round
void CreateRoundTexture(Texture2D tex, Color a, Color b){
	
	Color cBlack = new Color(0,0,0);
	
	// Gives four ring steps: width 216 makes part 27 and radii 108, 81, 54 and 27.
	int part = _radarWidth / 2 / 4;
	
	// clear background
	for(int x=0; x < _radarWidth; x++){
		for(int y=0; y < _radarWidth; y++){
			tex.SetPixel(x,y,cBlack);
		}
	}
	
	// draw circles
	for(int i = 4; i > 0; i--){
		if(i%2 == 0){
		cBlack = a;
		}else{
		cBlack = b;
		}
		DrawFilledCircle(tex,_radarWidth/2,_radarHeight/2,(i*part),cBlack);
	}
	tex.Apply();
}

void DrawFilledCircle( Texture2D tex, int cx, int cy, int r, Color c){

	// Uses half-open ranges, so the circle spans from -r to r-1 and stays inside the texture when
	// r is half the width.
	for (int x=-r; x<r; x++)
    {
        // Gives the half-height of the chord at column x.
        int height = (int)Mathf.Sqrt(r * r - x * x);
 
        for (int y=-height; y<height; y++)
            tex.SetPixel(x + cx, y + cy, c);
    }
}


void setRadarLocation() {
	
	// where to draw the radar rectangle on the screen ?
	// you could add more location types
	switch(radarLocation){
	case RadarLocations.TopLeft:
		_radarCenter = new Vector2(_radarWidth / 2, _radarHeight/2);
	break;
	
	case RadarLocations.TopCenter:
		_radarCenter = new Vector2(Screen.width/2, _radarHeight/2);
	break;
	
	case RadarLocations.TopRight:
		_radarCenter = new Vector2(Screen.width - _radarWidth / 2, _radarHeight/2);
	break;
	
	case RadarLocations.Left:
		_radarCenter = new Vector2(_radarWidth / 2, Screen.height/2);
	break;
	
	case RadarLocations.Center:
		_radarCenter = new Vector2(Screen.width/2, Screen.height/2);
	break;
	
	case RadarLocations.Right:
		_radarCenter = new Vector2(Screen.width - _radarWidth/2, Screen.height/2);
	break;
	
	case RadarLocations.BottomLeft:
		_radarCenter = new Vector2(_radarWidth / 2, Screen.height - _radarHeight/2);
	break;
	
	case RadarLocations.BottomCenter:
		_radarCenter = new Vector2(Screen.width/2, Screen.height - _radarHeight/2);
	break;
	
	case RadarLocations.BottomRight:
		_radarCenter = new Vector2(Screen.width - _radarWidth / 2, Screen.height - _radarHeight/2);
	break;
		
	case RadarLocations.Custom:
		_radarCenter = radarLocationCustom;
	break;
		
	case RadarLocations.CustomRatios:
		// The custom values are fractions of the screen, so (0.5, 0.5) is the screen center.
		_radarCenter = new Vector2(Screen.width*radarLocationCustom.x, Screen.height*radarLocationCustom.y);
	break;
	}	
	
}

}
