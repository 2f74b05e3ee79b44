/*
 * Plays a timed intro: text fades in at 1 s, the cube pieces slide together and fade in at 2 s,
 * both fade out at 4 s, and scene 1 loads at 5 s. The Invoke calls drive the flags, and
 * FixedUpdate animates toward the current state of those flags.
 */
using UnityEngine;

public class ObbeVio : MonoBehaviour
{
	public UIPanel Text;
	public UIPanel Cube;
	public UISprite C1;
	public UISprite C2;
	public UISprite C3;
	private bool showcube = false;
	private bool showtext = false;

	private void Awake ()
	{
		// The panels are scaled to screen width divided by 1500; a 1080-pixel-wide screen gives
		// 0.72.
		Text.transform.localScale = new Vector3 (Screen.width / 1000f / 1.5f, Screen.width / 1000f / 1.5f, 1);
		Cube.transform.localScale = new Vector3 (Screen.width / 1000f / 1.5f, Screen.width / 1000f / 1.5f, 1);
		
		// Invoke delays use scaled time, so they depend on Time.timeScale.
		Invoke ("ShowText", 1);
		Invoke ("ShowCube", 2);
		Invoke ("HideAll", 4);
		Invoke ("ToGame", 5);
	}
	
	private void ShowText ()
	{
		showtext = true;
	}
	
	private void ShowCube ()
	{
		showcube = true;
	}
	
	private void HideAll ()
	{
		showtext = false;
		showcube = false;
	}
	
	private void ToGame ()
	{
		Application.LoadLevel (1);
	}
	
	private void FixedUpdate ()
	{
		if (showcube) {
			// Each piece moves 4·fixedDeltaTime of its remaining offset toward the panel center
			// every step.
			C1.transform.localPosition = Vector3.Lerp (C1.transform.localPosition, new Vector3 (0, 0, 0), Time.fixedDeltaTime * 4);
			C2.transform.localPosition = Vector3.Lerp (C2.transform.localPosition, new Vector3 (0, 0, 0), Time.fixedDeltaTime * 4);
			C3.transform.localPosition = Vector3.Lerp (C3.transform.localPosition, new Vector3 (0, 0, 0), Time.fixedDeltaTime * 4);
			// Alpha changes by a fixed 0.03 per physics step, not per second, so the fade speed
			// depends on the fixed timestep.
			Cube.alpha += 0.03f;
		} else
			Cube.alpha -= 0.03f;
		if (showtext) {
			Text.alpha += 0.03f;
		} else
			Text.alpha -= 0.03f;
	}
}
