/*
 * Flies the object's transform as a free camera. Key presses build a move vector in local space,
 * which is scaled by speed, doubled while Left Shift is held, and multiplied by the real time
 * elapsed. Holding the right mouse button turns the view relative to the orientation it had at the
 * press.
 */
using UnityEngine;

public class CameraFlyController : MonoBehaviour
{
	private Transform tr;
	
	private Vector3 mpStart;
	
	private Vector3 originalRotation;
	
	private float t;
	
	private float speed = 4.0f;
	
	
	void Awake ()
	{
		tr = GetComponent<Transform>();
		// Seeding t here makes the first frame's delta the time since Awake, rather than the whole
		// time since startup.
		t = Time.realtimeSinceStartup;
	}
	
	void Update ()
	{
		float f = 0;
		if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
		{
			f++;
		} 
		if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
		{
			f--;
		}
		
		float r = 0;
		if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
		{
			r++;
		} 
		if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
		{
			r--;
		}
		
		float u = 0;
		if (Input.GetKey(KeyCode.E) || Input.GetKey(KeyCode.Space))
		{
			u++;
		} 
		if (Input.GetKey(KeyCode.Q) || Input.GetKey(KeyCode.C))
		{
			u--;
		}
		
		// Real time is used instead of Time.deltaTime, so flying still works when Time.timeScale
		// is zero.
		float delta = Time.realtimeSinceStartup - t;
		t = Time.realtimeSinceStartup;
		
		tr.position += tr.TransformDirection(new Vector3(r,u,f) * speed *(Input.GetKey(KeyCode.LeftShift) ? 2.0f : 1.0f)*delta);
		
		Vector3 mp = Input.mousePosition;
		
		if (Input.GetMouseButtonDown(1))
		{
			originalRotation = tr.localEulerAngles;
			mpStart = mp;
		}
		
		if (Input.GetMouseButton(1))
		{
			// The mouse offset from the press point is taken as a fraction of the screen, so
			// dragging one full screen width turns 360 degrees of yaw.
			Vector2 d = new Vector2((mp.x-mpStart.x)/Screen.width,(mpStart.y-mp.y)/Screen.height);
			tr.localEulerAngles = originalRotation + new Vector3(d.y * 360.0f, d.x * 360.0f, 0);
		}
	}
}
