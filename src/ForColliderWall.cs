/*
 * Ends a run when the ball touches this wall trigger: the score screen is shown and BallController
 * destroys the ball.
 */
using UnityEngine;

public class ForColliderWall : MonoBehaviour {

	public BallController Controller;
	public GameObject Ball;
	private bool Dead = false;

	void Awake () {
		Controller = GameObject.Find ("Controller").GetComponent<BallController>();
		Ball = GameObject.Find ("Ball");
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		// Dead makes each wall instance react only once, even if the ball triggers it again before
		// it is removed.
		if (col.gameObject ==Ball && !Dead){
			Dead = true;
			GameObject.Find ("Controller").GetComponent<SaveController>().Invoke("ShowScoreAfterPlay",0);
			Controller.Invoke("DestroyBall",0);
		}
	}
}
