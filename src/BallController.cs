/*
 * Drives a one-tap ball game with escalating hazards. Each Jump resets the ball's velocity, kicks
 * it up and sideways, and counts the tap. The tap count schedules hazards: crystals, an earthquake
 * that drops an ice block, and wind. FixedUpdate runs the camera shake and the wind push until
 * each hazard's three-second timer runs out. Each finished earthquake or gust speeds up
 * Time.timeScale. DestroyBall swaps in the crash prefab, shows game over two seconds later, and
 * may show an interstitial ad.
 */
using UnityEngine;

public class BallController : MonoBehaviour 
{
	public GameObject Ball;
	public GameObject CrashBall;
	public GameObject[] IceBlocks;
	public UISprite[] WindDirection;
	public GameObject Snow;
	public GameObject Crystal;
	public int Force = 500;
	public int ForceUp = 750;
	public float StartTimeScale = 2.0f;
	public bool ZoneJump = true;
	public int ClickCount;
	private bool Quake = false;
	private bool Wind = false;
	private float StartTime;
	private float WindStartTime;
	private float timer = 3.0f;
	private int crystalPeriod = 5;
	private int windIndex = 0;
	private int IceBlockPosX;
	private ButtonController ButtC;
	public GameObject Prediction;
	public int WindCount;
	public int EarthQuakeCount;
	public bool CanJump = true;
	public int Crystals;
	private GoogleMobileAds.Api.InterstitialAd InterstitialBanner_HitTheBall;
	
	private void Awake()
	{
		InterstitialBanner_HitTheBall = new GoogleMobileAds.Api.InterstitialAd ("YOUR_AD_UNIT_ID");
		GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
		InterstitialBanner_HitTheBall.LoadAd(request);
		WindCount = 0;
		EarthQuakeCount = 0;
	}

	private void Start()
	{
		ButtC = GetComponent<ButtonController>();
	}

	private void Jump()
	{
		if(Ball)
		{
			Ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
			Ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(Force,ForceUp));
			// The horizontal force changes sign after every jump, so the kicks alternate right and
			// left, while the upward force stays the same.
			Force = Force * (-1);
			ClickCount++;
			
			if(ClickCount % crystalPeriod == 0)
			{
				// Random.Range(0,11) returns 0 to 10, so crystals spawn at x from -5 to 5, 50
				// units above the ball.
				GameObject crystal = Instantiate(Crystal, new Vector3(5 - UnityEngine.Random.Range(0,11),Ball.transform.localPosition.y + 50,0),Quaternion.Euler(0,0,0));
				Destroy(crystal, 10.0f); 
			}

			if(ClickCount % 20 == 0)
			{
				Quake = true;
				StartTime = Time.time;
				// Random.Range(0,21) gives an x from -10 to 10. The same value places the
				// prediction marker now and the ice block when the shake ends.
				IceBlockPosX = 10 - UnityEngine.Random.Range(0,21);

				if(ButtC.CurrBall == 4)
				{
					Prediction.transform.localPosition = new Vector3(IceBlockPosX, Prediction.transform.localPosition.y, Prediction.transform.localPosition.z);
					Prediction.SetActive(true);
				}
			}
			if(ClickCount % 50 == 0)
			{
				WindStartTime = Time.time;
				WindDirection[windIndex].enabled = true;
				// WindStartTime is set at the tap and the gust starts 2 s later, so with timer at 3 s
				// the wind blows for about 1 s.
				Invoke("WindOK", 2.0f);
			}

			// Every 90 taps the crystal interval shrinks by one, and it never drops below 1. From
			// the starting value of 5, it falls to 4 at tap 90.
			if(ClickCount % 90 == 0)
			{
				if(crystalPeriod != 1)
					crystalPeriod--;
			}
		}
	}
	
	private void DestroyBall()
	{
		Destroy(Ball);
		// Unity defers Destroy until the end of the frame, so Ball's transform can still be read
		// here.
		Instantiate(CrashBall, Ball.transform.position,Ball.transform.rotation);
		Invoke("ShowGameOver", 2.0f);

		// With GameCount at 3, 6, 9 and so on, an ad is shown. A count of zero is excluded.
		if(GetComponent<SaveController>().GameCount % 3 == 0 && GetComponent<SaveController>().GameCount != 0)
			Invoke("ShowAdv", 0.0f);
	}

	private void ShowAdv()
	{
		if (InterstitialBanner_HitTheBall.IsLoaded())
			InterstitialBanner_HitTheBall.Show ();
	}

	private void ShowGameOver()
	{
		NGUIController ngui =  GetComponent<NGUIController>();
		ngui.ShowPlay = false;
		ngui.ShowGameOver = true;
	}

	private void Earthquake()
	{
		GameObject iceBlock = Instantiate(IceBlocks[UnityEngine.Random.Range(0, IceBlocks.Length)], Camera.main.transform.localPosition + new Vector3(IceBlockPosX, 45, 10),Quaternion.Euler(0,0,0));

		// For balls 8 and 9, the ForColliderWall component is removed from the spawned ice block.
		if(ButtC.CurrBall == 9 || ButtC.CurrBall == 8)
			Destroy(iceBlock.GetComponent<ForColliderWall>());

		Destroy(iceBlock, 5.0f);
		Invoke("AfterEarthquake", 5.0f);
	}

	private void AfterEarthquake()
	{
		// The quake counts as survived only if the ball still exists five seconds after the block
		// spawns.
		if(Ball)
			EarthQuakeCount++;
		Prediction.SetActive(false);
	}

	private void FixedUpdate()
	{
		if(Quake)
		{		
			Camera.main.transform.localRotation = Quaternion.Euler(0,0,2 - UnityEngine.Random.Range(0,3));
			if(Time.time >= StartTime + timer)
			{
				Quake = false;
				Earthquake();	
				Time.timeScale = Time.timeScale + 0.07f;
			}
		}

		if(Wind)
		{
			if(Ball)
			{
				// Balls 7 and 9 are pushed with half the wind force. Wind index 0 pushes left and
				// index 1 pushes right.
				if(ButtC.CurrBall == 7 || ButtC.CurrBall == 9)
				{
					if(windIndex==0)
						Ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(-6,0));
					else
						Ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(6,0));
				}
				else
				{
					if(windIndex==0)
						Ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(-12,0));
					else
						Ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(12,0));
				}
			}
			
			if(Time.time >= WindStartTime + timer)
			{
				Wind = false;
				WindDirection[windIndex].enabled = false;
				// The wind direction alternates between gusts.
				windIndex = (windIndex + 1) % 2;
				Time.timeScale = Time.timeScale + 0.07f;
				if(Ball)
					WindCount++;
			}
		}
		// The target tilt is 90 + (-1)^(windIndex+1)·60. Index 0 gives 30° and index 1 gives 150°.
		// Without wind, the snow eases back to 90°.
		if(WindDirection[windIndex].enabled)
			Snow.transform.localRotation = Quaternion.Euler(0,0,Mathf.Lerp(Snow.transform.localRotation.eulerAngles.z, 90 + Mathf.Pow(-1,windIndex + 1 ) * 60, Time.deltaTime * 3));
		else
			Snow.transform.localRotation = Quaternion.Euler(0,0,Mathf.Lerp(Snow.transform.localRotation.eulerAngles.z, 90, Time.deltaTime * 3));
	}
	
	private void WindOK()
	{
		Wind = true;
	}
}
