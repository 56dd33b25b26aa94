using UnityEngine;



public class AimScript : MonoBehaviour
{
    public float moveSpeed;
    bool isMouseDown = false;
    Vector3 curPos;
    Vector3 prevPos;
    Vector3 differenceVect;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            isMouseDown = true;
            // Seeded on press so the first drag frame gives a zero difference instead of a jump.
            curPos = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0)) isMouseDown = false;

        if (isMouseDown)
        {
            prevPos = curPos;
            curPos = Input.mousePosition;


            // Previous minus current, so dragging right gives a negative x.
            differenceVect = prevPos - curPos; // amount mouse moved

            Vector3 currentRotation = transform.eulerAngles;

            // Screen x is added to pitch and screen y to yaw, one degree per pixel; moveSpeed is
            // not applied and roll is always reset to zero.
            transform.eulerAngles = new Vector3(currentRotation.x + differenceVect.x,
           currentRotation.y + differenceVect.y, 0);
        }
    }
}
