using UnityEngine;

public class CameraFollow : MonoBehaviour {
    public GameObject target;
    private Vector3 previousPosition;
 
    void Start()
    {
        // Keep track of the previous position so we can work out how much the target has moved this frame.
        previousPosition = target.transform.position;
    }
 
    /// <summary>
    /// Only x and z movement is copied, so the height and the start offset hold. If the target
    /// moves 2 along x, the camera also moves 2.
    /// </summary>
    void Update()
    {
        // Work out how much the target has moved in each direction, and apply that to the camera’s current position.
        camera.transform.position = new Vector3(
            camera.transform.position.x + (target.transform.position.x - previousPosition.x),
            camera.transform.position.y,
            camera.transform.position.z + (target.transform.position.z - previousPosition.z)
        );
 
        // Keep track of the previous target position, so we know which direction it’s travelling.
        previousPosition = target.transform.position;
    }
}
