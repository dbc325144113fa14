// Replacement for the part of NGUI that the game calls: rects, widgets, sprites, labels,
// textures, panels, atlases, grids. Nothing is drawn; sizes, depths, colours and alphas are kept,
// and a widget's visible alpha is its own times that of the widgets and panels above it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    /// <summary>Own alpha times every widget's and panel's alpha above it.</summary>
    public float finalAlpha
    {
        get
        {
            float a = alpha;
            for (Transform t = transform.parent; t != null; t = t.parent)
                foreach (UIRect r in t.gameObject.GetComponents<UIRect>()) a *= r.alpha;
            return a;
        }
    }
}

public class UIWidget : UIRect
{
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    public int depth { get; set; }
    public Color color { get; set; } = Color.white;
    public override float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas { get; set; }
    public string spriteName { get; set; }
    public UISpriteData GetAtlasSprite() { return atlas == null ? null : atlas.GetSprite(spriteName); }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
    public int fontSize { get; set; } = 16;
    public int spacingY { get; set; }
    public Font trueTypeFont { get; set; }

    /// <summary>Estimated from the text: half a font size a character, one font size and spacing a line.</summary>
    public Vector2 printedSize
    {
        get
        {
            string[] lines = (text ?? "").Split('\n');
            float w = lines.Max(l => l.Length) * fontSize * 0.5f;
            if (width > 0 && w > width) w = width;
            return new Vector2(w, lines.Length * (fontSize + spacingY) - spacingY);
        }
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}

public class UIPanel : UIRect
{
    float panelAlpha = 1f;
    public override float alpha { get { return panelAlpha; } set { panelAlpha = value; } }
    public int depth { get; set; }
    public Vector2 clipSoftness { get; set; }
    public Rect rect { get; private set; }
    public void SetRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }
}

public class UISpriteData
{
    public string name;
    public int width, height;
    public int paddingLeft, paddingRight, paddingTop, paddingBottom;
}

/// <summary>A sprite list; with a replacement set, every look-up goes to the replacement.</summary>
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
    public UIAtlas replacement { get; set; }
    public UISpriteData GetSprite(string name)
    {
        if (replacement != null) return replacement.GetSprite(name);
        return spriteList.FirstOrDefault(s => s.name == name);
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    /// <summary>Lays the active children out in one row, a cell apart.</summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(cellWidth * i++, 0f, 0f);
    }
}

public class UICenterOnChild : MonoBehaviour { }
