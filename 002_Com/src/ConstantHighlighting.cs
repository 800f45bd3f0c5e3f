/*
 * After the base Start runs, lights the inherited highlighter constantly in the chosen color.
 */
using UnityEngine;
using HighlightingSystem;

public class ConstantHighlighting : HighlighterController 
{
	public Color color = Color.cyan;

	protected override void Start ()
	{
		base.Start();
		
		h.ConstantOnImmediate(color);
	}
}
