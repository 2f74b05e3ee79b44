/*
 * Lays out every menu, play, game-over, info and shop widget once at start from a unit of one
 * sixth of the screen width. After that, each physics step fades five panels in or out according
 * to public Show flags. Other code switches screens by setting those flags, and the panels follow
 * gradually. Start ends by asking the SaveController on the same object to show the saved scores.
 */
using UnityEngine;

public class NGUIController : MonoBehaviour {

    public UIPanel MainMenuPanel;
    public UIPanel InformationPanel;
    public UIPanel GameOverPanel;
    public UIPanel PlayPanel;
    public UIPanel ShopPanel;
    public UIButton SoundOff;
    public UIButton SoundOn;
    public UIButton Rating;
    public UIButton Info;
    public UIButton Shop;
    public UISprite Crystal;
    public UILabel LabelInformation;
    public UILabel LabelTitle;
    public UIButton TapToPlay;
    public UILabel Score;
    public UIButton TapPlay;
    public UISprite WindLeft;
    public UISprite WindRight;
    public GameObject Prediction;
    public UIButton Retry;
    public UIButton Rate;
    public UIButton Share;
    public UILabel Result;
    public UIButton Back;
    public UILabel HelpLabel;
    public UIButton BackShop;
    public UILabel ScoreShop;
    public UISprite CrystalShop;
    public UIScrollBar ScrollBar;
    public UIPanel ScrollView;
    public UIGrid Grid;
    public GameObject[] Items;
	
	/// <summary>
	/// Each flag sets only the direction of its panel's fade, and several can be true at once, so
	/// panels crossfade rather than switch.
	/// </summary>
	public bool ShowMenu = true;
	public bool ShowPlay = false;
	public bool ShowGameOver = false;
	public bool ShowInfo = false;
	public bool ShowShop = false;

    /// <summary>
    /// This is the alpha change per FixedUpdate; at Unity's default 0.02 s step, a fade from 0 to 1
    /// takes 15 steps, about 0.3 s.
    /// </summary>
    private const float delta = 0.07f;

	// Use this for initialization
	void Start () {

        // On a 1080-pixel-wide screen Width is 180 and scale is 180/512, about 0.35, so widget
        // size follows screen width, not height.
        float Width = Screen.width / 6f;
        float scale = Width / 512;

        SoundOff.transform.localScale = new Vector3(scale, scale, 1);
        SoundOn.transform.localScale = new Vector3(scale, scale, 1);
        Rating.transform.localScale = new Vector3(scale, scale, 1);
        Info.transform.localScale = new Vector3(scale, scale, 1);
        Shop.transform.localScale = new Vector3(scale, scale, 1);

        LabelInformation.fontSize = (int)(Width / 2);
        LabelTitle.fontSize = (int)(Width * 0.7f);

        // TapToPlay's scale is the screen width over 512, six times the common scale.
        TapToPlay.transform.localScale = new Vector3((float)Screen.width / 512, (float)Screen.width / 512, 1);
        Crystal.transform.localScale = new Vector3(scale, scale, 1);

        SoundOff.transform.localPosition = SoundOn.transform.localPosition = new Vector2(1.5f * Width, 1.5f * Width);
        Rating.transform.localPosition = new Vector2(0, Width * 2.5f);
        Info.transform.localPosition = new Vector2(-1.5f * Width, 1.5f * Width);
        Shop.transform.localPosition = new Vector2(0, 1.5f * Width);
        Crystal.transform.localPosition = new Vector2(1.4f * Width, -2.05f * Width);
		LabelInformation.transform.localPosition = new Vector2(Width,-0.8f*Width);
        LabelTitle.transform.localPosition = new Vector2(0, -0.7f * Width);
        TapToPlay.transform.localPosition = new Vector2(0, 1 * Width);

        Score.fontSize = (int)(Width * 0.4f);
        // TapPlay uses height for its y scale, so it alone stretches with the screen's aspect
        // ratio.
        TapPlay.transform.localScale = new Vector3((float)Screen.width / 512 , (float)Screen.height / 512, 1);
        // Wind sprites scale by width/2.5/512, so a 1080-pixel-wide screen gives about 0.84.
        WindLeft.transform.localScale = new Vector3((float)Screen.width / 2.5f / 512, (float)Screen.width / 2.5f / 512, 1);
        WindRight.transform.localScale = new Vector3((float)Screen.width / 2.5f / 512, (float)Screen.width / 2.5f / 512, 1);

        Score.transform.localPosition = new Vector2(0, -1 * Width);
        WindLeft.transform.localPosition = new Vector2(0, Width * 1);
        WindRight.transform.localPosition = new Vector2(0, Width * 1);

        Retry.transform.localScale = new Vector3(scale * 2, scale * 2, 1);
        Rate.transform.localScale = new Vector3(scale, scale, 1);
        Share.transform.localScale = new Vector3(scale, scale, 1);

        Result.fontSize = (int)(Width * 0.45f);

        Retry.transform.localPosition = new Vector2(0, -0.5f * Width);
        Rate.transform.localPosition = new Vector2(0.5f * Width, -1.5f * Width);
        Share.transform.localPosition = new Vector2(-0.5f * Width, -1.5f * Width);
        Result.transform.localPosition = new Vector2(0, 1 * Width);

        Back.transform.localScale = new Vector3(scale, scale, 1);
        HelpLabel.fontSize = (int)(Width * 0.35f);

        Back.transform.localPosition = new Vector2(0, 1.5f * Width);
        HelpLabel.transform.localPosition = new Vector2(0, -0.7f * Width);
		
		BackShop.transform.localScale = new Vector3(scale, scale, 1);
		ScoreShop.fontSize = (int)(Width / 2);
        CrystalShop.transform.localScale = new Vector3(scale, scale, 1);
		
		// The bar spans the screen width minus one unit, 900 pixels on a 1080-wide screen, and is
		// an eighth of the width tall.
		ScrollBar.foregroundWidget.width = (int)(Screen.width-Width);
		ScrollBar.foregroundWidget.height = (int)(Screen.width/8);
		
		// Both clip regions are centred on the panel, one unit narrower than the screen and as
		// tall as the screen is wide.
		ScrollView.baseClipRegion = new Vector4(0, 0, Screen.width - Width, Screen.width);
		Grid.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, Screen.width - Width, Screen.width);
		// Cells are 0.55 of the screen width, just over the items, which scale so that 200 units
		// cover half the screen width.
		Grid.cellWidth=Grid.cellHeight= Screen.width * 0.55f;
		Grid.GetComponent<UIGrid>().enabled = true;
		foreach (GameObject item in Items){
			item.transform.localScale = new Vector3(Screen.width * 0.5f / 200, Screen.width * 0.5f / 200, 1);
		}
		
		BackShop.transform.localPosition = new Vector2(0, 1.5f * Width);
		ScoreShop.transform.localPosition = new Vector2(0, -0.7f * Width);
		CrystalShop.transform.localPosition = new Vector2(-0.55f * Width, -1 * Width);
		ScrollBar.transform.localPosition = new Vector2(0, -2 * Width);
		ScrollView.transform.localPosition = new Vector2(0, 1 * Width);
		
		// Invoke by name reaches SaveController's private method, so renaming it breaks this call
		// without a compile error. SaveController's Awake has already loaded the values shown.
		GetComponent<SaveController>().Invoke("ShowScoreMainMenu",0);
	}
	
	/// <summary>
	/// Each physics step moves every panel's alpha one delta toward shown or hidden, so a flag
	/// flipped mid-fade reverses from the current alpha.
	/// </summary>
	void FixedUpdate(){
		if (ShowMenu)
            MainMenuPanel.alpha += delta;
        else
            MainMenuPanel.alpha -= delta;
        if (ShowPlay)
            PlayPanel.alpha += delta;
        else
            PlayPanel.alpha -= delta;
        if (ShowGameOver)
            GameOverPanel.alpha += delta;
        else
            GameOverPanel.alpha -= delta;
        if (ShowInfo)
            InformationPanel.alpha += delta;
        else
            InformationPanel.alpha -= delta;
		if (ShowShop)
            ShopPanel.alpha += delta;
        else
            ShopPanel.alpha -= delta;
	}
	
}
