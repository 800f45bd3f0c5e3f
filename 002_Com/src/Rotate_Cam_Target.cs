/*
 * Orbits, pans and zooms the attached camera around target with the mouse, and can snap it to face
 * target once via the static kanbool flag.
 */
using UnityEngine;

public class Rotate_Cam_Target : MonoBehaviour
{
	public Transform target;  //目标物体  
	public float speed = 20;  //旋转速度  
	public static  bool kanbool=false;

	void LateUpdate()
	{

		// kanbool is a one-shot request, and any code can set it; the look-at happens even when
		// the pointer is over UI, because it runs before that check.
		if (kanbool) {
			transform.LookAt(target);
			kanbool = false;
		}
		// While the pointer is over a UI element, rotating, panning and zooming are all skipped.
		if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
		{
			return;
		}

		if (Input.GetMouseButton(1))
		{
			camerarotate();
		}
		camerazoom();
	}

	/// <summary>  
	/// 摄像机旋转  
	/// </summary>  
	void camerarotate()
	{
		float X = Input.GetAxis("Mouse X");
		float Y = -Input.GetAxis("Mouse Y");
		// camerarotate runs only while the right button is held, so panning needs both buttons
		// held together.
		if (Input.GetKey(KeyCode.Mouse0))
		{

			transform.Translate(Vector3.left * X * 15 * Time.deltaTime);
			transform.Translate(Vector3.up * Y * 15 * Time.deltaTime);

		}
		if (Input.GetKey(KeyCode.Mouse1))
		{
			// Yaw turns X*5 degrees around world up, while pitch uses the camera's own right axis
			// so it follows the current heading.
			transform.RotateAround(target.transform.position, Vector3.up, X * 5);
			transform.RotateAround(target.transform.position, transform.right, Y * 5);
		}
	}//摄像机旋转结束  

	/// <summary>  
	/// 摄像机拉近拉远  
	/// </summary>  
	void camerazoom()
	{

		// Each frame of scrolling moves a fixed 0.5 units, however strong the scroll input.
		if (Input.GetAxis("Mouse ScrollWheel") > 0)
		{
			transform.Translate(Vector3.forward * 0.5f);
		}
		if (Input.GetAxis("Mouse ScrollWheel") < 0)
		{
			transform.Translate(Vector3.forward * (-0.5f));
		}
	}//摄像机近远拉伸结束  

	/// <summary>  
	/// 简单做个Y方向的角度转向控制  
	/// </summary>  
	/// <param name="angle"></param>  
	/// <param name="min"></param>  
	/// <param name="max"></param>  
	/// <returns></returns>  
	static float ClampAngle(float angle, float min, float max)
	{
		// Unwraps the angle by at most one turn before clamping: -370 becomes -10, which then
		// clamps to min if min exceeds -10.
		if (angle < -360f)
			angle += 360f;
		if (angle > 360f)
			angle -= 360f;
		return Mathf.Clamp(angle, min, max);
	}
}
