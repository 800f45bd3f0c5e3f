/*
 * Shows one of three snow effects, chosen with IMGUI buttons, and the Close button hides all
 * three.
 */
using UnityEngine;

public class Snow : MonoBehaviour 
{
	public GameObject Blizzard;
	public GameObject FastSnow;
	public GameObject FluffySnow;

	void Start () 
	{
        // Blizzard keeps whatever state the scene gave it at start.
        FluffySnow.SetActiveRecursively(true);
        FastSnow.SetActiveRecursively(true);
    }
	
	void OnGUI()
	{
		// Each effect button turns its own object on and the other two off, so exactly one effect
		// shows after such a click.
		if(GUILayout.Button("Blizzard"))
		{
			Blizzard.SetActiveRecursively(true);
			FastSnow.SetActiveRecursively(false);
			FluffySnow.SetActiveRecursively(false);
		}

		if(GUILayout.Button("FastSnow"))
		{
			FastSnow.SetActiveRecursively(true);
			Blizzard.SetActiveRecursively(false);
			FluffySnow.SetActiveRecursively(false);
		}

		if(GUILayout.Button("FluffySnow"))
		{
			FluffySnow.SetActiveRecursively(true);
			Blizzard.SetActiveRecursively(false);
			FastSnow.SetActiveRecursively(false);
		}

		if(GUILayout.Button("Close"))
		{
			Blizzard.SetActiveRecursively(false);
			FastSnow.SetActiveRecursively(false);
			FluffySnow.SetActiveRecursively(false);
		}
	}
}
