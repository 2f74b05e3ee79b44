/*
 * When the object named "Ball" enters this trigger, BallController's crystal count goes up by one
 * and the pickup destroys itself.
 */
using UnityEngine;

public class CollectCrystal : MonoBehaviour {

	public GameObject Ball;
	public BallController BC;

	void Awake () {
		Ball = GameObject.Find("Ball");
		BC = GameObject.Find("Controller").GetComponent<BallController>();
	}

	/// <summary>
	/// Destroying the pickup right away stops it from counting twice.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject == Ball){
			BC.Crystals++;
			Destroy (gameObject);
		}
	}
}
