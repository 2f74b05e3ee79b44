/*
 * Keeps game count, best height, sound setting and crystal total in PlayerPrefs, loading them in
 * Awake and saving each one when it changes. Its private methods are reached by name, as
 * NGUIController's Invoke does, and they rebuild the score labels from the fields.
 */
using UnityEngine;

public class SaveController : MonoBehaviour {

	public int GameCount;
	public float MaxHeight;
	public int Sound;
	public int Crystals;
	public UILabel ScoreMeinMenu;
	public UILabel ScoreAfterPlay;
	public UILabel ScoreShop;
    public float Height;

	// Use this for initialization
	void Awake () {
		// When a key is missing, the field keeps its Inspector value.
		if (PlayerPrefs.HasKey("GameCount")){
			GameCount = PlayerPrefs.GetInt("GameCount");
		}
		if (PlayerPrefs.HasKey("MaxHeight")){
			MaxHeight = PlayerPrefs.GetFloat("MaxHeight");
		}
		if (PlayerPrefs.HasKey("Sound")){
			Sound = PlayerPrefs.GetInt("Sound");
		}
		if (PlayerPrefs.HasKey("Crystal")){
			Crystals = PlayerPrefs.GetInt("Crystal");
		}
	}
	
	private void ShowScoreMainMenu(){
		ScoreMeinMenu.text = "MaxHeight: " + MaxHeight+"m\n"+
			"Games played: "+GameCount+"\n"+
			"        x "+Crystals;
		ScoreShop.text = "        x "+Crystals;
	}
	
	private void UpdateScore(){
		PlayerPrefs.SetInt("Crystal", Crystals);
		ScoreShop.text = "        x "+Crystals;
		ScoreMeinMenu.text = "MaxHeight: " + MaxHeight+"m\n"+
			"Games played: "+GameCount+"\n"+
			"        x "+Crystals;
	}
	
	private void ShowScoreAfterPlay(){
        // The height is divided by 10, truncated, then divided by 10 again: 1234 becomes 123, then
        // 12.3.
        Height = (int)(Camera.main.GetComponent<MainCameraMove>().Height / 10) / 10.0f;
		if (Height > MaxHeight){
			MaxHeight = Height;
			PlayerPrefs.SetFloat("MaxHeight", MaxHeight);
		}
		GameCount++;
		PlayerPrefs.SetInt("GameCount",GameCount);
		
		// The run's crystals from BallController are added to the stored total, which is saved
		// under the key "Crystal".
		Crystals += GetComponent<BallController>().Crystals;
		PlayerPrefs.SetInt("Crystal", Crystals);
		
		ScoreAfterPlay.text = "Height: "+Height + "m\n"+
			"Candies: "+GetComponent<BallController>().Crystals;
	}
	
	private void SaveSound(){
		if (GetComponent<ButtonController>().sound) Sound = 1;
		else Sound = 0;
		PlayerPrefs.SetInt("Sound", Sound);
	}
}
