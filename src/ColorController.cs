/*
 * Drifts the camera background toward a randomly chosen palette color and paints every listed
 * label and button state with the current background color.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorController : MonoBehaviour {

	public Color [] ColorBackground;
	public List<UILabel> Labels;
	public List<UIButton> Buttons;
	private Color CW;
	private Color CBg;
	private Color CB;
	private int indexCBg;

	private float StartTime;
	private float Period = 5;
	
	void Awake () {
		// Picks a random starting color and applies it at once, so the first frame has no blend.
		indexCBg = Random.Range(0,ColorBackground.Length);
		Camera.main.backgroundColor = ColorBackground[indexCBg];
	}
	
	void FixedUpdate () {
		// Awake left the background equal to the target, so the first FixedUpdate always picks a
		// new target. After that, a new one is picked when the color reaches its target or when 5
		// seconds pass, whichever comes first.
		if (Camera.main.backgroundColor == ColorBackground[indexCBg] || Time.time>(StartTime+Period)) {
			StartTime = Time.time;
			indexCBg = Random.Range(0,ColorBackground.Length);
		}
		// Moves 0.08 × fixedDeltaTime of the remaining distance each step. With a 0.02 s step that
		// is 0.16% per step, so the target is rarely reached before the 5-second period runs out.
		Camera.main.backgroundColor = Color.Lerp(Camera.main.backgroundColor,ColorBackground[indexCBg], Time.fixedDeltaTime*0.08f);
		foreach (UILabel item in Labels){
			item.color = Camera.main.backgroundColor;
		}
		foreach (UIButton item in Buttons){
			item.defaultColor = Camera.main.backgroundColor;
			item.pressed = Camera.main.backgroundColor;
			item.disabledColor = Camera.main.backgroundColor;
		}
	}
}
