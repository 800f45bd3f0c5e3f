/*
 * Oscillates the object about the position it had in Awake. Each enabled axis is offset by its
 * amplitude times the sine of a counter that grows by speed per second. Disabled axes stay at
 * their starting coordinate.
 */
using UnityEngine;

public class MovementController : MonoBehaviour
{
	public float speed = 1.2f;
	
	public Vector3 amplitude = Vector3.one;
	
	public bool moveX;
	
	public bool moveY;
	
	public bool moveZ;
	
	private Transform tr;
	
	private float counter;
	
	private Vector3 initialOffsets;
	

	
	void Awake ()
	{
		tr = GetComponent<Transform>();
		initialOffsets = tr.position;
		counter = 0;
	}
	
	void Update ()
	{
		counter += Time.deltaTime * speed;
		
		Vector3 pos = new Vector3(
			moveX ? initialOffsets.x + amplitude.x * Mathf.Sin(counter) : initialOffsets.x,
			moveY ? initialOffsets.y + amplitude.y * Mathf.Sin(counter) : initialOffsets.y,
			moveZ ? initialOffsets.z + amplitude.z * Mathf.Sin(counter) : initialOffsets.z);
		
		tr.position = pos;
	}
}
