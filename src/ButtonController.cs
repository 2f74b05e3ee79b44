/*
 * Applies the saved sound setting, restores purchased balls and equips the chosen ball, then
 * handles the menu, shop, sharing and rating actions. Awake works from saved data alone, because
 * it runs before Start has cached the controllers and found the Ball object. Each Set method
 * changes the Ball's physics and appearance, the global time scale and BallController's settings,
 * then saves its number as "CurrentBall". Each Buy method spends Crystals on SaveController, saves
 * an item key and calls the matching Set method. The next Awake reads that key to show the ball's
 * button again.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour {

	public UIButton SoundOn;
	/// <summary>
	/// Template ball objects; Set n copies the sprite and collider radius from Balls[n-1].
	/// </summary>
	public GameObject[] Balls;
	/// <summary>
	/// Crash objects, indexed like Balls; Set n hands CBalls[n-1] to BallController.CrashBall.
	/// </summary>
	public GameObject[] CBalls;
	/// <summary>
	/// Index k (1 to 8) is shown once ball k+1 is owned, and the box button at the same index in
	/// BoxButtons is hidden.
	/// </summary>
	public GameObject[] BallButtons;
	public GameObject[] BoxButtons;
	public int CurrBall;

	/// <summary>
	/// Null until Start runs, so no method that uses these fields can work during Awake.
	/// </summary>
	private NGUIController NGUIC;
	private BallController BallC;
	private SaveController SaveC;
	private GameObject Ball;
	/// <summary>
	/// Mirrors the sound state so that Sound() knows which way to toggle.
	/// </summary>
	public bool sound;

	/// <summary>
	/// Uses GetComponent directly because the cached SaveC is not assigned until Start.
	/// </summary>
	void Awake () {
		// A saved value of 0 means muted; any other value turns sound on.
		if (GetComponent<SaveController>().Sound == 0) {
			sound = false;
			SoundOn.gameObject.SetActive(false);
			// FindObjectsOfType only returns active objects, so UIPlaySound components that are
			// inactive at this point keep their old volume.
			foreach (UIPlaySound playSound in FindObjectsOfType<UIPlaySound>()) 
			{
				playSound.volume = 0;
			}
		}
		else {
			sound = true;
			SoundOn.gameObject.SetActive(true);
			foreach (UIPlaySound playSound in FindObjectsOfType<UIPlaySound>()) 
			{
				playSound.volume = 1;
			}
		}
		// Each key is the one saved by the matching Buy method. If the key exists, the ball's
		// select button replaces its locked box button.
		if(PlayerPrefs.HasKey("item2")){
			BallButtons[1].SetActive(true);
			BoxButtons[1].SetActive(false);
		}
		if(PlayerPrefs.HasKey("item7")){
			BallButtons[2].SetActive(true);
			BoxButtons[2].SetActive(false);
		}
		if(PlayerPrefs.HasKey("item14")){
			BallButtons[3].SetActive(true);
			BoxButtons[3].SetActive(false);
		}
		if(PlayerPrefs.HasKey("item23")){
			BallButtons[4].SetActive(true);
			BoxButtons[4].SetActive(false);
		}
		if(PlayerPrefs.HasKey("item34")){
			BallButtons[5].SetActive(true);
			BoxButtons[5].SetActive(false);
		}
		if(PlayerPrefs.HasKey("item47")){
			BallButtons[6].SetActive(true);
			BoxButtons[6].SetActive(false);
		}
		if(PlayerPrefs.HasKey("item62")){
			BallButtons[7].SetActive(true);
			BoxButtons[7].SetActive(false);
		}
		if(PlayerPrefs.HasKey("item79")){
			BallButtons[8].SetActive(true);
			BoxButtons[8].SetActive(false);
		}
	}

	/// <summary>
	/// Ball and the controllers must be cached before any Set method runs, because every Set method
	/// dereferences them.
	/// </summary>
	void Start () {
		NGUIC = GetComponent<NGUIController>();
		BallC = GetComponent<BallController>();
		SaveC = GetComponent<SaveController>();
		Ball = GameObject.Find("Ball");
		// On a first run there is no saved choice, so ball 1 is equipped and saved.
		if(!PlayerPrefs.HasKey ("CurrentBall")){
			Set1();
		}
		else{
			CurrBall = PlayerPrefs.GetInt("CurrentBall");
			// A saved value outside 1–9 matches no case, so no Set runs and the Ball keeps its
			// scene settings while CurrBall still holds that value.
			switch (CurrBall){
				case 1:{
					Set1();
				break;
					}
				case 2:{
					Set2();
				break;
					}
				case 3:{
					Set3();
				break;
					}
				case 4:{
					Set4();
				break;
					}
				case 5:{
					Set5();
				break;
					}
				case 6:{
					Set6();
				break;
					}
				case 7:{
					Set7();
				break;
					}
				case 8:{
					Set8();
				break;
					}
				case 9:{
					Set9();
				break;
					}
			}
		}
	}

	/// <summary>
	/// None of these private screen methods is called from inside this class.
	/// </summary>
	private void Play(){
		NGUIC.ShowMenu = false;
		NGUIC.ShowPlay = true;
		GetComponent<BallController>().enabled = true;
		// MainCameraMove only follows the ball and updates the height label while Watching is
		// true.
		Camera.main.GetComponent<MainCameraMove>().Watching = true;
	}

	private void ToHelp(){
		NGUIC.ShowMenu = false;
		NGUIC.ShowInfo = true;
	}

	private void ToMenu(){
		NGUIC.ShowMenu = true;
		NGUIC.ShowInfo = false;
	}

	private void HideShop(){
		NGUIC.ShowMenu = true;
		NGUIC.ShowShop = false;
	}

	private void ToShop(){
		NGUIC.ShowMenu = false;
		NGUIC.ShowShop = true;
	}

	/// <summary>
	/// Flips the sound state. The indicator, the volume of every active UIPlaySound and the flag
	/// all change together, and SaveController is asked to store the setting.
	/// </summary>
	private void Sound(){
		if (sound){
			SoundOn.gameObject.SetActive(false);
			foreach (UIPlaySound playSound in FindObjectsOfType<UIPlaySound>()) 
			{
				playSound.volume = 0;
			}
			GetComponent<SaveController>().Invoke("SaveSound",0);
			sound = false;
		}
		else {
			SoundOn.gameObject.SetActive(true);
			foreach (UIPlaySound playSound in FindObjectsOfType<UIPlaySound>()) 
			{
				playSound.volume = 1;
			}
			GetComponent<SaveController>().Invoke("SaveSound",0);
			sound = true;
		}
	}

	/// <summary>
	/// Works only on Android, because it builds a Java ACTION_SEND intent through the JNI bridge.
	/// </summary>
	private void Share(){
		string ShareSubject = "IceClimb";
		// MaxHeight is appended as it is stored, so the shared text shows the same value as
		// SaveController.
		string ShareMessage = "Play #IceClimb! My highscore - " + GetComponent<SaveController>().MaxHeight +"m. https://play.google.com/store/apps/details?id=com.ObbeVio.HitTheBall";

		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), ShareSubject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), ShareMessage);
		// startActivity needs a context, so the intent is launched from the activity that hosts
		// the player.
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
}

	private void Rate(){
		// The market: scheme opens the store page in the store app instead of a browser.
		Application.OpenURL("market://details?id=com.ObbeVio.HitTheBall");
	}

	private void Rating(){
		// Calls the private ShowLeaderboard by name through Invoke, after looking up
		// GooglePlayObject by name.
		GameObject.Find("GooglePlayObject").GetComponent<ForGooglePlayConsole>().Invoke("ShowLeaderboard",0);
	}

	private void Retry(){
		// Reloading the scene rebuilds every object. Awake and Start then reapply the saved sound
		// and ball.
		Application.LoadLevel("Main");
	}

	private void Update () {
		// On Android the back button arrives as KeyCode.Escape, so back quits the app from any
		// screen.
		if (Input.GetKeyDown(KeyCode.Escape)) { 
			Application.Quit();
		}
	}

	private void Buy2(){
		// The check is strict. With exactly 200 Crystals nothing happens; with 201 the balance
		// drops to 1, the score label is refreshed, the unlock is saved and ball 2 is equipped.
		// Buy3–Buy9 follow the same steps with prices 200, 500, 500, 1000, 1000, 1000 and 1500.
		if(SaveC.Crystals>200){
			SaveC.Crystals-=200;
			SaveC.Invoke("UpdateScore",0);
			PlayerPrefs.SetInt("item2",1);
			Set2();
			BallButtons[1].SetActive(true);
			BoxButtons[1].SetActive(false);
		}
	}

	private void Buy3(){
		if(SaveC.Crystals>200){
			SaveC.Crystals-=200;
			SaveC.Invoke("UpdateScore",0);
			PlayerPrefs.SetInt("item7",1);
			Set3();
			BallButtons[2].SetActive(true);
			BoxButtons[2].SetActive(false);
		}
	}

	private void Buy4(){
		if(SaveC.Crystals>500){
			SaveC.Crystals-=500;
			SaveC.Invoke("UpdateScore",0);
			PlayerPrefs.SetInt("item14",1);
			Set4();
			BallButtons[3].SetActive(true);
			BoxButtons[3].SetActive(false);
		}
	}

	private void Buy5(){
		if(SaveC.Crystals>500){
			SaveC.Crystals-=500;
			SaveC.Invoke("UpdateScore",0);
			PlayerPrefs.SetInt("item23",1);
			Set5();
			BallButtons[4].SetActive(true);
			BoxButtons[4].SetActive(false);
		}
	}

	private void Buy6(){
		if(SaveC.Crystals>1000){
			SaveC.Crystals-=1000;
			SaveC.Invoke("UpdateScore",0);
			PlayerPrefs.SetInt("item34",1);
			Set6();
			BallButtons[5].SetActive(true);
			BoxButtons[5].SetActive(false);
		}
	}

	private void Buy7(){
		if(SaveC.Crystals>1000){
			SaveC.Crystals-=1000;
			SaveC.Invoke("UpdateScore",0);
			PlayerPrefs.SetInt("item47",1);
			Set7();
			BallButtons[6].SetActive(true);
			BoxButtons[6].SetActive(false);
		}
	}

	private void Buy8(){
		if(SaveC.Crystals>1000){
			SaveC.Crystals-=1000;
			SaveC.Invoke("UpdateScore",0);
			PlayerPrefs.SetInt("item62",1);
			Set8();
			BallButtons[7].SetActive(true);
			BoxButtons[7].SetActive(false);
		}
	}

	private void Buy9(){
		if(SaveC.Crystals>1500){
			SaveC.Crystals-=1500;
			SaveC.Invoke("UpdateScore",0);
			PlayerPrefs.SetInt("item79",1);
			Set9();
			BallButtons[8].SetActive(true);
			BoxButtons[8].SetActive(false);
		}
	}

	/// <summary>
	/// Baseline ball: gravity 1, mass 1, time scale 2, ForceUp 750. Set4, Set6, Set7 and Set8
	/// differ from it only in which template and crash object they use.
	/// </summary>
	private void Set1(){
		// Only the sprite and radius are copied from the template; the Ball object itself stays in
		// place.
		Ball.GetComponent<SpriteRenderer>().sprite = Balls[0].GetComponent<SpriteRenderer>().sprite;
		Ball.GetComponent<Rigidbody2D>().gravityScale = 1;
		Ball.GetComponent<Rigidbody2D>().mass = 1;
		Ball.GetComponent<CircleCollider2D>().radius = Balls[0].GetComponent<CircleCollider2D>().radius;
		// Time.timeScale is global, so it also speeds up physics, scaled timers and Invoke delays
		// elsewhere.
		Time.timeScale = 2;
		BallC.ForceUp = 750;
		BallC.CrashBall = CBalls[0];
		CurrBall = 1;
		// Saved at once, so the next Start re-equips this ball.
		PlayerPrefs.SetInt("CurrentBall",CurrBall);
	}

	/// <summary>
	/// A lower time scale (1.8) with a stronger ForceUp (1000).
	/// </summary>
	private void Set2(){
		Ball.GetComponent<SpriteRenderer>().sprite = Balls[1].GetComponent<SpriteRenderer>().sprite;
		Ball.GetComponent<Rigidbody2D>().gravityScale = 1;
		Ball.GetComponent<Rigidbody2D>().mass = 1;
		Ball.GetComponent<CircleCollider2D>().radius = Balls[1].GetComponent<CircleCollider2D>().radius;
		Time.timeScale = 1.8f;
		BallC.ForceUp = 1000;
		BallC.CrashBall = CBalls[1];
		CurrBall = 2;
		PlayerPrefs.SetInt("CurrentBall",CurrBall);
	}

	private void Set3(){
		Ball.GetComponent<SpriteRenderer>().sprite = Balls[2].GetComponent<SpriteRenderer>().sprite;
		// Gravity scale 0, so the ball does not fall under gravity while this ball is equipped.
		Ball.GetComponent<Rigidbody2D>().gravityScale = 0;
		Ball.GetComponent<Rigidbody2D>().mass = 1;
		Ball.GetComponent<CircleCollider2D>().radius = Balls[2].GetComponent<CircleCollider2D>().radius;
		Time.timeScale = 2;
		BallC.ForceUp = 750;
		BallC.CrashBall = CBalls[2];
		CurrBall = 3;
		PlayerPrefs.SetInt("CurrentBall",CurrBall);
	}

	private void Set4(){
		Ball.GetComponent<SpriteRenderer>().sprite = Balls[3].GetComponent<SpriteRenderer>().sprite;
		Ball.GetComponent<Rigidbody2D>().gravityScale = 1;
		Ball.GetComponent<Rigidbody2D>().mass = 1;
		Ball.GetComponent<CircleCollider2D>().radius = Balls[3].GetComponent<CircleCollider2D>().radius;
		Time.timeScale = 2;
		BallC.ForceUp = 750;
		BallC.CrashBall = CBalls[3];
		CurrBall = 4;
		PlayerPrefs.SetInt("CurrentBall",CurrBall);
	}

	/// <summary>
	/// Time scale 1.7 with ForceUp 1250.
	/// </summary>
	private void Set5(){
		Ball.GetComponent<SpriteRenderer>().sprite = Balls[4].GetComponent<SpriteRenderer>().sprite;
		Ball.GetComponent<Rigidbody2D>().gravityScale = 1;
		Ball.GetComponent<Rigidbody2D>().mass = 1;
		Ball.GetComponent<CircleCollider2D>().radius = Balls[4].GetComponent<CircleCollider2D>().radius;
		Time.timeScale = 1.7f;
		BallC.ForceUp = 1250;
		BallC.CrashBall = CBalls[4];
		CurrBall = 5;
		PlayerPrefs.SetInt("CurrentBall",CurrBall);
	}

	private void Set6(){
		Ball.GetComponent<SpriteRenderer>().sprite = Balls[5].GetComponent<SpriteRenderer>().sprite;
		Ball.GetComponent<Rigidbody2D>().gravityScale = 1;
		Ball.GetComponent<Rigidbody2D>().mass = 1;
		Ball.GetComponent<CircleCollider2D>().radius = Balls[5].GetComponent<CircleCollider2D>().radius;
		Time.timeScale = 2;
		BallC.ForceUp = 750;
		BallC.CrashBall = CBalls[5];
		CurrBall = 6;
		PlayerPrefs.SetInt("CurrentBall",CurrBall);
	}

	private void Set7(){
		Ball.GetComponent<SpriteRenderer>().sprite = Balls[6].GetComponent<SpriteRenderer>().sprite;
		Ball.GetComponent<Rigidbody2D>().gravityScale = 1;
		Ball.GetComponent<Rigidbody2D>().mass = 1;
		Ball.GetComponent<CircleCollider2D>().radius = Balls[6].GetComponent<CircleCollider2D>().radius;
		Time.timeScale = 2;
		BallC.ForceUp = 750;
		BallC.CrashBall = CBalls[6];
		CurrBall = 7;
		PlayerPrefs.SetInt("CurrentBall",CurrBall);
	}

	private void Set8(){
		Ball.GetComponent<SpriteRenderer>().sprite = Balls[7].GetComponent<SpriteRenderer>().sprite;
		Ball.GetComponent<Rigidbody2D>().gravityScale = 1;
		Ball.GetComponent<Rigidbody2D>().mass = 1;
		Ball.GetComponent<CircleCollider2D>().radius = Balls[7].GetComponent<CircleCollider2D>().radius;
		Time.timeScale = 2;
		BallC.ForceUp = 750;
		BallC.CrashBall = CBalls[7];
		CurrBall = 8;
		PlayerPrefs.SetInt("CurrentBall",CurrBall);
	}

	/// <summary>
	/// The heaviest setup: mass 1.7, time scale 2.2 and ForceUp 1350.
	/// </summary>
	private void Set9(){
		Ball.GetComponent<SpriteRenderer>().sprite = Balls[8].GetComponent<SpriteRenderer>().sprite;
		Ball.GetComponent<Rigidbody2D>().gravityScale = 1;
		Ball.GetComponent<Rigidbody2D>().mass = 1.7f;
		Ball.GetComponent<CircleCollider2D>().radius = Balls[8].GetComponent<CircleCollider2D>().radius;
		Time.timeScale = 2.2f;
		BallC.ForceUp = 1350;
		BallC.CrashBall = CBalls[8];
		CurrBall = 9;
		PlayerPrefs.SetInt("CurrentBall",CurrBall);
	}
}
