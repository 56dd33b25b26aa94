/*
 * Spins a rigidbody about the world y axis: a constant idle torque every frame, plus torque from
 * horizontal drag while a touch that began on this object's own collider is held.
 */
using UnityEngine;

public class TouchDragRotate : TouchHandler 
{
	public Rigidbody targetRigidBody;
	
	protected Vector3 orignalPosition;
	private float idleRotation =-8;
	
	protected bool isClicked = false;
	
	//apply idle animation
	protected override void Update () 
	{
		base.Update();
		targetRigidBody.AddTorque(0f, idleRotation * Time.deltaTime, 0f, ForceMode.Force); 
	}
	
	protected override void OnTouchStart(Vector3 tapPositon,ScreenTouchType touchType)
	{
		Ray ray = cam.ScreenPointToRay(tapPositon);
		RaycastHit hit;
		
		//pick cube and save its every initial property
		if (collider.Raycast(ray, out hit, 100000000)) 
		{
			orignalPosition = transform.position;
			isClicked = true;
			// The collider stays off until OnTouchEnd turns it back on.
			collider.enabled = false;
		}
	}
	
	protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration,ScreenTouchType touchType)
	{
		if(isClicked == false)
			return;
		
		// Dragging right gives negative torque, so deltaMove.x of 5 adds a torque of -5.
		targetRigidBody.AddTorque(0f, deltaMove.x * -1, 0f, ForceMode.Force);
	}
	
	protected override void OnTouchEnd(Vector3 tapPosition, float duration,ScreenTouchType touchType)
	{
		if(isClicked)
		{
			isClicked = false;
			collider.enabled = true;
		}
	}
}
