/*
 * Cycles the inherited highlighter through a color spectrum each frame. A counter grows by speed
 * per second and wraps at 1530, and it picks red, green and blue from one wave shifted by 1020, 0
 * and 510.
 */
using UnityEngine;
using HighlightingSystem;

public class SpectrumController : HighlighterController 
{
	public float speed = 200.0f;
	
	private readonly int period = 1530;
	
	private float counter;
	
	
	void Update ()
	{
		base.Update();
		
		int ic = (int)counter;
		
		Color c = new Color(GetColorValue(1020, ic),GetColorValue(0, ic),GetColorValue(510, ic), 1.0f);
		
		h.ConstantOnImmediate(c);
		
		counter += Time.deltaTime * speed;
		
		counter %= period;
	}
	
	private float GetColorValue (int offset, int x)
	{
		int c = 0;
		x = (x-offset)%period;
		
		if (x < 0)
			x+=period;
		
		// The wave ramps from 0 to 255, holds at 255 for 510 steps, ramps back down, and then
		// stays at 0. For example, x = 900 gives 120/255.
		if (x < 255 )
			c = x;
		
		if (x >= 255 && x < 765 )
			c = 255;
			
		if (x >= 765 && x < 1020 )
			c = 1020-x;
		
		return c/255.0f;
	}
}
