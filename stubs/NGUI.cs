// Stand-in for NGUI: a small working replacement with only the widget members the game's scripts use.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color;
	public int width = 100;
	public int height = 100;
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
}

public class UISprite : UIWidget { }

public class UIPanel : MonoBehaviour
{
	float a = 1;
	// Stays within 0..1, as a fade relies on.
	public float alpha { get => a; set => a = Math.Clamp(value, 0, 1); }
	public Vector4 baseClipRegion;
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor, pressed, disabledColor;
}

public class UIPlaySound : MonoBehaviour
{
	public float volume = 1;
}

public class UIScrollBar : MonoBehaviour
{
	public UIWidget foregroundWidget;
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth, cellHeight;
}
