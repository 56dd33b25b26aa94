using UnityEngine;

/// <summary>
/// TouchHandler class is used manage touch configuration.
/// </summary>
public abstract class TouchHandler : MonoBehaviour
{
	/// <summary>
	/// TouchLong replaces TouchNormal once a hold qualifies, and ResetAllVarOnTouchEnd sets it back
	/// to TouchNormal.
	/// </summary>
	public enum ScreenTouchType
    {
        TouchNormal = 0, //one finger tocuh down is called   
        TouchLong = 1 //do not use it, it is made to used internally   
	}	
	
	bool touchStarted = false,
    touchIsMoving = false,
    touchEnded = false;
	public bool isTouchMovedConstantlyCalled = false;
	float touchStartTime = 0,
    duration = 0;
	
	[SerializeField] 
	protected Camera cam;
	/// <summary>
	/// Hold duration a touch must reach, within touchLongSensitivity, before OnTouchLong fires.
	/// </summary>
	[SerializeField] 
	protected float touchLongTriggTime;
	
	ScreenTouchType touchType = ScreenTouchType.TouchNormal;
	
	Vector3 	initialMousePos = Vector3.zero,
				currMousePos 	= Vector3.zero,
				prevMousePos 	= Vector3.zero,
				deltaMove 		= Vector3.zero;
    			
	/// <summary>
	/// Makes OnTouchLong fire at most once per touch until ResetAllVarOnTouchEnd clears it.
	/// </summary>
	bool touchLongIsDone = false;
	
	
	/// <summary>
	/// override this function to incorporate your logic when touch will begin
	/// </summary>
	protected abstract void OnTouchStart(Vector3 tapPositon, ScreenTouchType touchType);
	
	/// <summary>
	/// override this function to incorporate your logic when moving touch is done
	/// </summary>
	protected abstract void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove,float duration, ScreenTouchType touchType);
	
	/// <summary>
	/// override this function to incorporate your logic when touch will ends
	/// </summary>
	protected abstract void OnTouchEnd(Vector3 tapPosition,float duration, ScreenTouchType touchType);
	

	
	/// <summary>
	/// Largest distance a touch may drift from its start point and still count as a long touch.
	/// </summary>
	[SerializeField] 
	protected float touchLongSensitivity = 20f;
    // to zoom for orthographic camera
    // most probably for bird eye viw camerassss
    public float orthoZoomSpeed = 1.0f;        
    // The rate of change of the field of view in perspective mode.
    public float perspectiveZoomSpeed = 1.0f;      
	
	
	/// <summary>
	/// Follows the first touch, or the left mouse button where there is no touch: start, moves with
	/// their delta and duration, a long-touch check while held, and the end.
	/// </summary>
	protected virtual void Update()
	{
		bool isTouch = Input.touchCount > 0;
		Vector3 pos = isTouch ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
		bool began = isTouch ? Input.GetTouch(0).phase == TouchPhase.Began : Input.GetMouseButtonDown(0);
		bool ended = isTouch ? Input.GetTouch(0).phase == TouchPhase.Ended : Input.GetMouseButtonUp(0);
		if (began)
		{
			touchStarted = true;
			touchEnded = false;
			touchStartTime = Time.time;
			initialMousePos = prevMousePos = currMousePos = pos;
			OnTouchStart(pos, touchType);
			return;
		}
		if (!touchStarted)
		{
			return;
		}
		currMousePos = pos;
		deltaMove = currMousePos - prevMousePos;
		prevMousePos = currMousePos;
		duration = Time.time - touchStartTime;
		if (ended)
		{
			touchEnded = true;
			OnTouchEnd(pos, duration, touchType);
			ResetAllVarOnTouchEnd();
			return;
		}
		touchIsMoving = deltaMove != Vector3.zero;
		if (touchIsMoving || isTouchMovedConstantlyCalled)
		{
			OnTouchMoved(pos, deltaMove, duration, touchType);
		}
		SetTouchTypeAndTriggerEvent();
	}

	#region LongTouch methods
	
	/// <summary>
	/// override this function to incorporate your logic when user do touch on particular area for more time duration as defined in touchLongTriggTime
	/// </summary>
	protected virtual void OnTouchLong()
	{	
	}
	
#endregion

	#region properties
	public ScreenTouchType TouchType 
	{
		get { return touchType; }
		set {touchType = value;}
	}

	public Camera Cam
	{
		get { return cam; }
		set { cam = value; }
	}
	
	// Custom Property
	public bool IsTouchMovedConstantlyCalled{
		get { return isTouchMovedConstantlyCalled;}
		set{ isTouchMovedConstantlyCalled = value;}
	}
    #endregion


	#region utility function

	/// <summary>
	/// The z of tapPosition is the distance from the camera, so with z of 0 a perspective camera
	/// returns its own position.
	/// </summary>
	public Vector3 ConvertScreenToWorld(Vector3 tapPosition)
	{
		return cam.ScreenToWorldPoint(tapPosition);
	}
	
	
	/// <summary>
	/// Returns the object of the nearest collider on the tap ray, or null when cam is unassigned or
	/// nothing lies within twice the far clip distance.
	/// </summary>
	public GameObject GetTouchedGameObj(Vector3 tapPosition)
	{
		if(cam != null)
		{
			RaycastHit hit;
			if (Physics.Raycast(cam.ScreenPointToRay(tapPosition), out hit, cam.far*2))
			{	
				return hit.transform.gameObject;
			}
		}
		return null;
	}
	
	public GameObject[] GetTouchedGameObjs(Vector3 tapPosition)
	{
		if(cam != null)
		{
			// tapPosition is the ray origin as given and the ray points along world +Z, so callers
			// pass a world-space point here.
			RaycastHit[] hits = Physics.RaycastAll(tapPosition , Vector3.forward, cam.far*2);

			// With no hits this logs an error and returns null, not an empty array.
			if(hits.Length > 0)
			{
				GameObject[] gameObjs = new GameObject[hits.Length];
				for (int i = 0; i < hits.Length;i++)
				{
					gameObjs[i] = hits[i].transform.gameObject;
				}
				return gameObjs;
			}
			else
			{
				Debug.LogError("No gameObjs is under touch");	
			}
		}
		return null;
	}

	#endregion
	
		/// <summary>
	/// LateUpdate is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void LateUpdate()
	{
		// If there are two touches on the device...
		if (Input.touchCount == 2)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			// Zoom runs only with exactly two touches, so one or three fingers leave the camera
			// unchanged.
			Touch touchOne = Input.GetTouch(1);

			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			// A positive difference means the fingers moved together, which raises the zoom factor
			// or the field of view. For example, fingers going from 200 px apart to 180 px apart
			// give +20, times the zoom speed.
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			// If the camera is orthographic...
			if (cam.isOrthoGraphic)
			{
				// ... change the orthographic size based on the change in distance between the touches.
				cam.GetComponent<tk2dCamera>().ZoomFactor += deltaMagnitudeDiff * orthoZoomSpeed;
			}
			else
			{
				// Otherwise change the field of view based on the change in distance between the touches.
				cam.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

				// Clamp the field of view to make sure it's between 0 and 180.
				cam.fieldOfView = Mathf.Clamp(cam.fieldOfView, 0.1f, 179.9f);
			}
		}
    }
	
	/// <summary>
	/// Fires OnTouchLong once per touch when the touch stayed within touchLongSensitivity of its
	/// start and lasted at least touchLongTriggTime. With 20 and 1, a hold that drifted 15 units
	/// for 1.2 fires.
	/// </summary>
	void SetTouchTypeAndTriggerEvent()
	{
		float dif = Vector3.Distance(initialMousePos, currMousePos);
		
		//long touch
		if (
				touchLongIsDone==false 
				&& dif <= touchLongSensitivity 
				&& duration >= touchLongTriggTime) 
		{
			touchType = ScreenTouchType.TouchLong;
			OnTouchLong();
			touchLongIsDone = true;
		}
	}

	
	/// <summary>
	/// Clears the long-touch guard and type, so the next touch starts as TouchNormal and can fire
	/// OnTouchLong again.
	/// </summary>
	void ResetAllVarOnTouchEnd()
	{
		touchStarted = false;
		touchIsMoving = false;
		touchLongIsDone = false;
		touchType = ScreenTouchType.TouchNormal;

		prevMousePos = Vector3.zero;
		initialMousePos = Vector3.zero;
	}
	
}//class
