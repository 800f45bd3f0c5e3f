/*
 * Spins the object each frame about its own X, Y and Z axes at the given degrees per second.
 */
using UnityEngine;

public class RotationController : MonoBehaviour
{
	public float speedX = 20;
	
	public float speedY = 40;
	
	public float speedZ = 80;
	
	private Transform tr;
	
	
	void Awake ()
	{
		tr = GetComponent<Transform>();
	}
	
	void Update ()
	{
		tr.Rotate(speedX * Time.deltaTime, speedY * Time.deltaTime, speedZ * Time.deltaTime);
	}
}
