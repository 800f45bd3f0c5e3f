/*
 * Turns the object's highlighter into an occluder on enable and keeps its see-through mode in step
 * with the public flag. Each frame it compares the flag with a cached copy, so the highlighter is
 * called only when the flag changes.
 */
using UnityEngine;
using HighlightingSystem;

public class HighlighterOccluder : MonoBehaviour
{
	public bool seeThrough = false;
	
	private bool _seeThrough;
	
	private Highlighter h;
	
	
	void Awake ()
	{
		h = GetComponent<Highlighter>();
		if (h==null)
		{
			h = gameObject.AddComponent<Highlighter>();
		}
	}
	
	void OnEnable ()
	{
		_seeThrough = seeThrough;
		h.OccluderOn();
		
		if (_seeThrough)
		{
			h.SeeThroughOn();
		} else
		{
			h.SeeThroughOff();
		}
	}
	
	void Update ()
	{
		if (_seeThrough != seeThrough)
		{
			_seeThrough = seeThrough;
			if (_seeThrough)
			{
				h.SeeThroughOn();
			} else
			{
				h.SeeThroughOff();
			}
		}
	}
}
