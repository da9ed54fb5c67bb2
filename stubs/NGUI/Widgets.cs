// Stand-in for NGUI's widgets and panels: components that hold what the scripts set (text, texture, sprite, colour,
// alpha, size, button state, slider and scroll bar values). Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha { get => color.a; set => color.a = value; }
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

/// <summary>The normal-state sprite also shows on the button's own UI2DSprite, as NGUI swaps it in.</summary>
public class UIButton : MonoBehaviour
{
    Sprite normal;
    public Sprite normalSprite2D
    {
        get => normal;
        set
        {
            normal = value;
            UI2DSprite sprite = GetComponent<UI2DSprite>();
            if (sprite != null) sprite.sprite2D = value;
        }
    }
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIScrollBar : MonoBehaviour
{
    public float value;
}

public class UIScrollView : MonoBehaviour { }
