	/*
	 * Draws a centred box on each GUI pass and picks its label by whether cubePos projects inside
	 * it.
	 */
	using UnityEngine;

public class RectScript : MonoBehaviour {
 
 private Rect aimRect ;
 public float width;
 public float height;
 void Start()
 {
 aimRect = new Rect (Screen.width/2 - width/2, Screen.height/2 - height/2,  width, height);
 }
 void OnGUI()
 {
 Vector3 screenPos = Camera.main.WorldToScreenPoint(cubePos.transform.position);
 // WorldToScreenPoint measures y from the bottom, while GUI rectangles measure it from the top.
 screenPos.y = Screen.height - screenPos.y;
 if(aimRect.Contains(screenPos))
 {
 GUI.Box (aimRect, "Box In Rect");
 }
else {
  GUI.Box (aimRect, "This is a title");
 }
 }
public GameObject cubePos;
  public Vector3 newPos;
}
