// Small working replacement of NGUI's UILabel and NGUIText (library not present), with the game's additions.
// Text is measured with a fixed-width font: every printed character is (fontSize * fontScale) / 2 wide, a line is
// fontSize * fontScale high; NGUI markup ([RRGGBB], [RRGGBBAA], [-], [b], [i], [u], [s], [c], [sub], [sup], [url=..], [/..]) has no width.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// UILabel loads its font size, scale and rectangle into the shared static NGUIText fields with
/// UpdateNGUIText, then has NGUIText wrap and measure the text, and clears NGUIText's font
/// references afterwards. Any NGUIText call that depends on a label's settings has to follow that
/// label's UpdateNGUIText. ProcessText runs when the text is set and at start. For ShrinkContent it
/// retries with ever smaller scales until the wrapped text fits.
/// </summary>
public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    [SerializeField] protected string mText = "";
    [SerializeField] protected UIFont mFont;
    [SerializeField] protected Font mTrueTypeFont;
    [SerializeField] protected int mFontSize = 16;
    [SerializeField] protected Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] protected int mOverflowWidth = 0;
    [SerializeField] protected bool mOverflowEllipsis = false;
    [SerializeField] protected int mMaxLineWidth = 0;
    [SerializeField] protected int mMaxLineHeight = 0;
    protected int mFinalFontSize = 0;
    protected float mScale = 1f;
    protected float mDensity = 1f;
    protected string mProcessedText;
    protected Vector2 mCalculatedSize = Vector2.zero;
    bool mShouldBeProcessed = true;

    protected bool shouldBeProcessed
    {
        get { return mShouldBeProcessed; }
        set
        {
            mShouldBeProcessed = value;
            if (value)
            {
                mChanged = true;
            }
        }
    }

    protected bool isValid
    {
        get { return mFont != null || mTrueTypeFont != null; }
    }

    protected bool keepCrisp
    {
        // Here any label with a dynamic font counts as crisp. NGUI also consults the label's
        // keepCrispWhenShrunk setting.
        get { return mTrueTypeFont != null; }
    }

    public Font trueTypeFont
    {
        get { return mTrueTypeFont; }
        set { mTrueTypeFont = value; shouldBeProcessed = true; }
    }

    public int defaultFontSize
    {
        get { return mTrueTypeFont != null ? mFontSize : (mFont != null ? mFont.defaultSize : 16); }
    }

    // Setting the text processes it at once (wrapping, overflow resizing) when the label has a font.
    public string text
    {
        get { return mText; }
        set
        {
            if (value == null)
            {
                value = "";
            }
            if (mText == value)
            {
                return;
            }
            mText = value;
            shouldBeProcessed = true;
            MarkAsChanged();
            ProcessText();
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        if (shouldBeProcessed)
        {
            ProcessText();
        }
    }

    // Loads this label's settings into NGUIText.
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mFinalFontSize;
        NGUIText.fontScale = (mTrueTypeFont != null || mFont == null) ? mScale : (float)mFontSize / mFont.defaultSize * mScale;
        NGUIText.rectWidth = mWidth;
        NGUIText.rectHeight = mHeight;
        NGUIText.regionWidth = Mathf.RoundToInt(mWidth * (mDrawRegion.z - mDrawRegion.x));
        NGUIText.regionHeight = Mathf.RoundToInt(mHeight * (mDrawRegion.w - mDrawRegion.y));
        NGUIText.bitmapFont = mFont;
        NGUIText.dynamicFont = mTrueTypeFont;
        // The request argument is ignored in this stub. NGUI uses it to have the dynamic font
        // render the needed characters into its texture.
        NGUIText.Update(false);
    }

    // Wraps mText into mProcessedText and measures it; ShrinkContent scales the font down until the text fits,
    // ResizeFreely / ResizeHeight resize the widget to the printed size.
    public virtual void ProcessText()
    {
        if (!isValid)
        {
            return;
        }
        mChanged = true;
        shouldBeProcessed = false;
        mFinalFontSize = Mathf.Abs(defaultFontSize);
        mScale = 1f;
        mDensity = 1f;
        UpdateNGUIText();
        float baseScale = NGUIText.fontScale;
        if (mOverflow == Overflow.ResizeFreely)
        {
            NGUIText.rectWidth = NGUIText.regionWidth = mOverflowWidth > 0 ? mOverflowWidth : 1000000;
        }
        if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
        {
            NGUIText.rectHeight = NGUIText.regionHeight = 1000000;
        }
        for (int fs = mFinalFontSize; fs > 0; --fs)
        {
            mScale = (float)fs / mFinalFontSize;
            NGUIText.fontScale = baseScale * mScale;
            NGUIText.Update(false);
            bool fits = NGUIText.WrapText(mText, out mProcessedText, true, false, mOverflowEllipsis && mOverflow == Overflow.ClampContent);
            if (mOverflow == Overflow.ShrinkContent && !fits && fs > 1)
            {
                continue;
            }
            mCalculatedSize = NGUIText.CalculatePrintedSize(mProcessedText);
            if (mOverflow == Overflow.ResizeFreely)
            {
                mWidth = Mathf.Max(minWidth, Mathf.RoundToInt(mCalculatedSize.x));
            }
            if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
            {
                mHeight = Mathf.Max(minHeight, Mathf.RoundToInt(mCalculatedSize.y));
            }
            break;
        }
        if (mFinalFontSize == 0)
        {
            mProcessedText = "";
        }
        NGUIText.bitmapFont = null;
        NGUIText.dynamicFont = null;
    }

    // The game's additions; UILabelEx overrides them. Plain labels have no emoticons and no equipment links.
    public virtual Vector3[] ChangeLabel()
    {
        return null;
    }

    public virtual int[] FindFacePosition()
    {
        return new int[0];
    }

    public virtual string HandleEquip(string content)
    {
        return content;
    }

    // Position of the character at index in the label's local space (its top-left corner is at the widget's
    // top-left), laid out with this label's size and font, wrapping at any character.
    public Vector2 CalculateSinglePosition(string text, int index)
    {
        int saved = mFinalFontSize;
        if (mFinalFontSize <= 0)
        {
            mFinalFontSize = Mathf.Abs(defaultFontSize);
        }
        UpdateNGUIText();
        mFinalFontSize = saved;
        Vector2 p = NGUIText.CharPosition(text ?? "", index);
        NGUIText.bitmapFont = null;
        NGUIText.dynamicFont = null;
        Vector2 po = pivotOffset;
        return new Vector2(p.x - po.x * mWidth, p.y + (1f - po.y) * mHeight);
    }
}

public static class NGUIText
{
    public static UIFont bitmapFont;
    public static Font dynamicFont;
    public static int fontSize = 16;
    public static float fontScale = 1f;
    public static int rectWidth = 1000000;
    public static int rectHeight = 1000000;
    public static int regionWidth = 1000000;
    public static int regionHeight = 1000000;
    static float mCharWidth = 8f;
    static float mLineHeight = 16f;
    static readonly string[] mTags = { "-", "b", "/b", "i", "/i", "u", "/u", "s", "/s", "c", "/c", "sub", "/sub", "sup", "/sup", "/url" };

    public static void Update(bool request)
    {
        float size = fontSize * fontScale;
        mCharWidth = size * 0.5f;
        mLineHeight = size;
    }

    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return Vector2.zero;
        }
        string[] lines = text.Split('\n');
        float w = 0f;
        foreach (string line in lines)
        {
            w = Mathf.Max(w, Width(line));
        }
        return new Vector2(w, lines.Length * mLineHeight);
    }

    // Breaks lines at the last space that fits (a word longer than a line is broken at a character).
    public static bool WrapText(string text, out string finalText, bool keepCharCount, bool wrapLineColors, bool useEllipsis = false)
    {
        // keepCharCount and wrapLineColors are ignored in this stub. In NGUI, wrapLineColors
        // repeats the active color tag at the start of each wrapped line.
        return Wrap(text, out finalText, true, useEllipsis);
    }

    // The game's addition: breaks lines at any character (for text without spaces).
    public static bool WrapTextEx(string text, out string finalText, bool keepCharCount, bool wrapLineColors, bool useEllipsis)
    {
        return Wrap(text, out finalText, false, useEllipsis);
    }

    // Returns false (and keeps only the lines that fit, ending in "..." when asked) if the text needs more lines than regionHeight holds.
    static bool Wrap(string text, out string finalText, bool byWord, bool useEllipsis)
    {
        finalText = "";
        if (regionWidth < 1 || regionHeight < 1f || mLineHeight <= 0f)
        {
            return false;
        }
        if (string.IsNullOrEmpty(text))
        {
            return true;
        }
        int maxLines = regionHeight >= 1000000f ? int.MaxValue : Mathf.Max(1, Mathf.FloorToInt(regionHeight / mLineHeight));
        List<string> lines = new List<string>();
        StringBuilder cur = new StringBuilder();
        float x = 0f;
        int lastSpace = -1;
        for (int i = 0; i < text.Length; ++i)
        {
            char c = text[i];
            if (c == '\n')
            {
                lines.Add(cur.ToString());
                cur.Clear();
                x = 0f;
                lastSpace = -1;
                continue;
            }
            int tag = TagLength(text, i);
            if (tag > 0)
            {
                cur.Append(text, i, tag);
                i += tag - 1;
                continue;
            }
            if (x > 0f && x + mCharWidth > regionWidth)
            {
                if (byWord && lastSpace >= 0)
                {
                    string rest = cur.ToString(lastSpace + 1, cur.Length - lastSpace - 1);
                    lines.Add(cur.ToString(0, lastSpace));
                    cur.Clear().Append(rest);
                    x = Width(rest);
                }
                else
                {
                    lines.Add(cur.ToString());
                    cur.Clear();
                    x = 0f;
                }
                lastSpace = -1;
                if (c == ' ' && x == 0f)
                {
                    continue;
                }
            }
            if (c == ' ')
            {
                lastSpace = cur.Length;
            }
            cur.Append(c);
            x += mCharWidth;
        }
        lines.Add(cur.ToString());
        bool fits = lines.Count <= maxLines;
        if (!fits)
        {
            lines.RemoveRange(maxLines, lines.Count - maxLines);
            if (useEllipsis)
            {
                string last = lines[maxLines - 1];
                while (last.Length > 0 && Width(last) + 3f * mCharWidth > regionWidth)
                {
                    last = last.Substring(0, last.Length - 1);
                }
                lines[maxLines - 1] = last + "...";
            }
        }
        finalText = string.Join("\n", lines);
        return fits;
    }

    // Where the character at index is printed, wrapping at any character: x from the line start, y downwards (negative).
    internal static Vector2 CharPosition(string text, int index)
    {
        float x = 0f;
        int line = 0;
        for (int i = 0; i < text.Length && i <= index; ++i)
        {
            if (text[i] == '\n')
            {
                ++line;
                x = 0f;
                continue;
            }
            int tag = TagLength(text, i);
            if (tag > 0)
            {
                i += tag - 1;
                continue;
            }
            if (x > 0f && x + mCharWidth > regionWidth)
            {
                ++line;
                x = 0f;
            }
            if (i == index)
            {
                break;
            }
            x += mCharWidth;
        }
        return new Vector2(x, -line * mLineHeight);
    }

    static float Width(string s)
    {
        int n = 0;
        for (int i = 0; i < s.Length; ++i)
        {
            int tag = TagLength(s, i);
            if (tag > 0)
            {
                i += tag - 1;
            }
            else
            {
                ++n;
            }
        }
        return n * mCharWidth;
    }

    static int TagLength(string s, int i)
    {
        if (s[i] != '[')
        {
            return 0;
        }
        int end = s.IndexOf(']', i + 1);
        if (end < 0)
        {
            return 0;
        }
        string t = s.Substring(i + 1, end - i - 1);
        bool hex = t.Length == 6 || t.Length == 8;
        foreach (char c in t)
        {
            hex &= System.Uri.IsHexDigit(c);
        }
        return hex || System.Array.IndexOf(mTags, t) >= 0 || t.StartsWith("url=") ? end - i + 1 : 0;
    }
}
