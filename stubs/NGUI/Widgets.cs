// Stand-in for the NGUI toolkit written from the game's callers: widgets keep their state, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha = 1f;
    public int width = 100;
    public int height = 100;

    public Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }
}

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Outline
    }

    public int fontSize = 20;
    public int spacingX;
    public Color gradientTop = Color.white;
    public Color gradientBottom = Color.white;
    public Effect effectStyle;
    public Color effectColor = Color.black;
    string mText = "";

    public string text
    {
        get { return mText; }
        set
        {
            value = value ?? "";
            // A text set while hidden, even the same one, is printed when the label is shown again.
            hidden = !gameObject.activeInHierarchy;
            if (value == mText) return;
            mText = value;
            // The size follows the text: one fontSize square per character, one line per '\n'.
            string[] lines = value.Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                if (line.Length > longest) longest = line.Length;
            }
            width = longest * (fontSize + spacingX);
            height = lines.Length * fontSize;
            Engine.Label(this, value);
        }
    }

    // A text set while hidden is printed when the label comes into view (e.g. a reused toast).
    bool hidden;

    void OnEnable()
    {
        if (hidden)
        {
            hidden = false;
            Engine.Label(this, mText);
        }
    }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas { get; set; }
    public string spriteName = "";
    public float fillAmount = 1f;

    // Not stock NGUI: the game's NGUI carries the sprite's size as a Vector2.
    public Vector2 mSize
    {
        get { return new Vector2(width, height); }
        set
        {
            width = (int)value.x;
            height = (int)value.y;
        }
    }

    public void MakePixelPerfect()
    {
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
    public Material material { get; set; }
}

public class UIAtlas : MonoBehaviour
{
}
