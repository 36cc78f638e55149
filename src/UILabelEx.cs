/*
 * Extends the NGUI label with its own text-processing pass and with helpers for inline face codes
 * and colored equipment names. ProcessText fills NGUIText's shared static state from the draw
 * region, overflow mode and font. It then wraps and measures the text, shrinking the font step by
 * step when the mode is ShrinkContent. ChangeLabel and FindFacePosition find '#e' codes in text.
 * The equipment helpers strip the six color tags and rebuild the string with EquipName wrapped in
 * a tag picked from EquipQuality.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/UI/NGUI LabelEx")]
[ExecuteInEditMode]
public class UILabelEx : UILabel
{
    /// <summary>
    /// True wraps with NGUIText.WrapText. False wraps with NGUIText.WrapTextEx.
    /// </summary>
    public bool isNewLineByWord = false;
    public override void ProcessText()
    {
        ProcessText(false, true);
    }

    private void ProcessText(bool legacyMode, bool full)
    {
        if (!isValid) return;

        mChanged = true;
        shouldBeProcessed = false;

        // Continue processing this label
        float pixels = mDrawRegion.z - mDrawRegion.x;
        float height = mDrawRegion.w - mDrawRegion.y;

        // pixels and height are the fractions of the widget covered by the draw region. Example: a
        // draw region of (0.25, 0, 0.75, 1) gives pixels 0.5, so a 200-wide label gets regionWidth
        // 100. A full region of 1 leaves the region equal to the rect.
        NGUIText.rectWidth = legacyMode ? (mMaxLineWidth != 0 ? mMaxLineWidth : 1000000) : width;
        NGUIText.rectHeight = legacyMode ? (mMaxLineHeight != 0 ? mMaxLineHeight : 1000000) : this.height;
        NGUIText.regionWidth = (pixels != 1f) ? Mathf.RoundToInt(NGUIText.rectWidth * pixels) : NGUIText.rectWidth;
        NGUIText.regionHeight = (height != 1f) ? Mathf.RoundToInt(NGUIText.rectHeight * height) : NGUIText.rectHeight;
        // In legacy mode the font size is taken from the transform's x scale, otherwise from
        // defaultFontSize.
        mFinalFontSize = Mathf.Abs(legacyMode ? Mathf.RoundToInt(cachedTransform.localScale.x) : defaultFontSize);
        mScale = 1f;

        // If there is no usable width, the result is an empty processed string.
        if (NGUIText.regionWidth < 1 || NGUIText.regionHeight < 0)
        {
            mProcessedText = "";
            return;
        }

        bool isTrueTypeFont = (trueTypeFont != null);

        if (isTrueTypeFont && keepCrisp)
        {
            UIRoot rt = root;
            // Crisp TrueType text follows the root's pixel size adjustment. Every other case uses
            // a density of 1.
            if (rt != null) mDensity = (rt != null) ? rt.pixelSizeAdjustment : 1f;
        }
        else mDensity = 1f;

        // UpdateNGUIText loads this label's font settings into NGUIText's statics. When full is
        // true they are cleared again at the end.
        if (full) UpdateNGUIText();

        // We want to enforce all of these options
        if (mOverflow == Overflow.ResizeFreely)
        {
            // 1000000 acts as an unbounded width, capped by mOverflowWidth when that is positive.
            NGUIText.rectWidth = 1000000;
            NGUIText.regionWidth = 1000000;

            if (mOverflowWidth > 0)
            {
                NGUIText.rectWidth = Mathf.Min(NGUIText.rectWidth, mOverflowWidth);
                NGUIText.regionWidth = Mathf.Min(NGUIText.regionWidth, mOverflowWidth);
            }
        }

        if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
        {
            NGUIText.rectHeight = 1000000;
            NGUIText.regionHeight = 1000000;
        }

        if (mFinalFontSize > 0)
        {
            bool smartCrisp = keepCrisp;

            // Font sizes are tried from the current size downward. With keepCrisp the real font
            // size changes. Otherwise only the scale changes, e.g. a base of 20 and fs 15 give
            // mScale 0.75.
            for (int fs = mFinalFontSize; fs > 0; --fs)
            {
                if (smartCrisp)
                {
                    mFinalFontSize = fs;
                    NGUIText.fontSize = mFinalFontSize;
                }
                else
                {
                    mScale = (float)fs / mFinalFontSize;
                    NGUIText.fontScale = isTrueTypeFont ? mScale : (float)mFontSize / mFont.defaultSize * mScale;
                }

                NGUIText.Update(false);


                bool fitsWidth;
                if (isNewLineByWord)
                {
                    fitsWidth = NGUIText.WrapText(mText, out mProcessedText, true, false, mOverflowEllipsis && mOverflow == Overflow.ClampContent);
                }
                else
                {
                    fitsWidth = NGUIText.WrapTextEx(mText, out mProcessedText, true, false, mOverflowEllipsis && mOverflow == Overflow.ClampContent);
                }
                


                // Under ShrinkContent a failed wrap moves on to a smaller size.
                if (mOverflow == Overflow.ShrinkContent && !fitsWidth)
                {
                    if (--fs > 1) continue;
                    else break;
                }

                if (mOverflow == Overflow.ResizeFreely)
                {
                    mCalculatedSize = NGUIText.CalculatePrintedSize(mProcessedText);

                    // The printed size is converted back into widget units through the region
                    // fraction.
                    mWidth = Mathf.Max(minWidth, Mathf.RoundToInt(mCalculatedSize.x));
                    if (pixels != 1f) mWidth = Mathf.RoundToInt(mWidth / pixels);
                    mHeight = Mathf.Max(minHeight, Mathf.RoundToInt(mCalculatedSize.y));
                    if (height != 1f) mHeight = Mathf.RoundToInt(mHeight / height);

                    // Odd sizes are rounded up to even, e.g. 37 becomes 38.
                    if ((mWidth & 1) == 1) ++mWidth;
                    if ((mHeight & 1) == 1) ++mHeight;
                }
                else if (mOverflow == Overflow.ResizeHeight)
                {
                    mCalculatedSize = NGUIText.CalculatePrintedSize(mProcessedText);
                    mHeight = Mathf.Max(minHeight, Mathf.RoundToInt(mCalculatedSize.y));
                    if (height != 1f) mHeight = Mathf.RoundToInt(mHeight / height);
                    if ((mHeight & 1) == 1) ++mHeight;
                }
                else mCalculatedSize = NGUIText.CalculatePrintedSize(mProcessedText);

                // Legacy mode writes the measured size into the widget and resets the scale.
                if (legacyMode)
                {
                    width = Mathf.RoundToInt(mCalculatedSize.x);
                    height = Mathf.RoundToInt(mCalculatedSize.y);
                    cachedTransform.localScale = Vector3.one;
                }
                // The first size that is kept ends the loop.
                break;
            }
        }
        else
        {
            // A zero font size clears the text and resets the scale.
            cachedTransform.localScale = Vector3.one;
            mProcessedText = "";
            mScale = 1f;
        }

        if (full)
        {
            NGUIText.bitmapFont = null;
            NGUIText.dynamicFont = null;
        }
    }
     
    public bool isShowEquip = false;
    public int EquipQuality = 0;
    public string EquipText = string.Empty;
    public string EquipName = string.Empty;
    
    /// <summary>
    /// Every rebuild strips these tags first, so repeated calls do not stack tags.
    /// </summary>
    string NormalColor = "[453722]";
    string Quality1 = "[FFFFFB]";
    string Quality2 = "[1D953F]";
    string Quality3 = "[2468A2]";
    string Quality4 = "[8552A1]";
    string Quality5 = "[F36C21]"; 

    int MAX_FACE_INDEX = 109;
    /// <summary>
    /// Replaces each '#e' code followed by three digits with five spaces. It returns one Vector3
    /// per code: the x and y of the code's place, offset by fixed amounts, and the face number in
    /// z.
    /// </summary>
    public override Vector3[] ChangeLabel()
    {
        string conv = "     ";
        List<Vector3> pos = new List<Vector3>();
        List<int> convIndex = new List<int>();
        List<int> convId = new List<int>();
        // Text shorter than five characters returns null, not an empty array.
        if (text.Length < 5) return null;
        for (int i = 0; i < text.Length; ++i)
        {
            if (i + 1 >= text.Length)
                break;
            // The check i + 4 < length makes sure all three digit characters exist.
            if (text[i] == '#' && text[i + 1] == 'e' && i + 4 < text.Length)
            {
                string index = text.Substring(i + 2, 3);

                int int_index = 0;
                // Codes whose three characters don't parse, or that parse above MAX_FACE_INDEX,
                // are left in the text.
                if (int.TryParse(index, out int_index))
                {
                    if (int_index > MAX_FACE_INDEX)
                    {
                        continue;
                    }
                    // Five characters are swapped for five spaces, so the length doesn't change
                    // and every recorded index stays valid. Example: "hi#e012!" becomes "hi
                    // !", with index 2 and face 12 recorded.
                    text = text.Remove(i, 5);
                    text = text.Insert(i, conv);
                    convIndex.Add(i);
                    convId.Add(int_index);
                }
            }
        }
        for (int i = 0; i < convIndex.Count; ++i)
        {
            Vector2 single = CalculateSinglePosition(text, convIndex[i]);
            Vector3 picPos = new Vector3(single.x + 10f, single.y + 4f, convId[i]);
            pos.Add(picPos);
            // Logs each y position.
            print(single.y);
        }
        return pos.ToArray();
    }

    public Vector2 CalculateTheLastPosition()
    {
        return CalculateSinglePosition(text, text.Length - 1);
    }
    /// <summary>
    /// Matches '#e' followed by any four characters without checking the digits, so it can report
    /// codes that ChangeLabel leaves in place.
    /// </summary>
    public override int[] FindFacePosition()
    {
        List<int> exp = new List<int>();
        for (int i = 0; i < text.Length; ++i)
        { 
            if (i + 4 < text.Length && text[i] == '#' && text[i + 1] == 'e')
            {
                exp.Add(i);
            }
        }
        return exp.ToArray();
    }


    /// <summary>
    /// Strips the color tags, then replaces the first EquipName with EquipText. Example: "Got Sword
    /// now" with EquipText "[Sword]" becomes "Got [Sword] now". If the name is not found, it
    /// returns the stripped content unchanged.
    /// </summary>
    public override string HandleEquip(string content)
    {
        content = content.Replace(NormalColor, string.Empty);
        content = content.Replace(Quality1, string.Empty);
        content = content.Replace(Quality2, string.Empty);
        content = content.Replace(Quality3, string.Empty);
        content = content.Replace(Quality4, string.Empty);
        content = content.Replace(Quality5, string.Empty); 
        string tempContent_1 = string.Empty;
        string tempContent_2 = string.Empty;
        int index = content.IndexOf(EquipName);
        int endIndex = index + EquipName.Length;
		if (index < 0)
		{
			return content;
		}
        if (index != 0)
        {
            tempContent_1 = content.Substring(0, index);
        }

        if (endIndex < content.Length)
        {
            tempContent_2 = content.Substring(endIndex, content.Length - endIndex); 
        }

        return tempContent_1 + EquipText + tempContent_2;
    }

    public bool CheckEquipName(string content)
    {
        if (content.Contains(EquipName))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Strips the tags and colors only EquipName with the quality tag, putting NormalColor before
    /// any text on either side. The four branches just leave out tags for empty sides. Example:
    /// "Got Sword" at quality 3 becomes NormalColor + "Got " + Quality3 + "Sword". The result is
    /// also assigned to text.
    /// </summary>
    public string HandleShowText(string content)
    {
        content = content.Replace(NormalColor, string.Empty);
        content = content.Replace(Quality1, string.Empty);
        content = content.Replace(Quality2, string.Empty);
        content = content.Replace(Quality3, string.Empty);
        content = content.Replace(Quality4, string.Empty);
        content = content.Replace(Quality5, string.Empty); 
        string tempContent_1 = string.Empty;
        string tempContent_2 = string.Empty;
        int index = content.IndexOf(EquipName);
        int endIndex = index + EquipName.Length;
        if (index != 0)
        {
            tempContent_1 = content.Substring(0, index);
        }

        if (endIndex < content.Length)
        {
            tempContent_2 = content.Substring(endIndex, content.Length - endIndex);
        }
        string cQuality = Quality1;
        // Qualities outside 1 to 5 fall back to Quality1.
        switch (EquipQuality)
        {
            case 1:
                cQuality = Quality1;
                break;
            case 2:
                cQuality = Quality2;
                break;
            case 3:
                cQuality = Quality3;
                break;
            case 4:
                cQuality = Quality4;
                break;
            case 5:
                cQuality = Quality5;
                break;
            default:
                cQuality = Quality1;
                break;
        }
        if (tempContent_1 == string.Empty && tempContent_2 != string.Empty)
            content = cQuality + EquipName + NormalColor + tempContent_2;
        else if (tempContent_1 != string.Empty && tempContent_2 == string.Empty)
            content = NormalColor + tempContent_1 + cQuality + EquipName;
        else if (tempContent_1 == string.Empty && tempContent_2 == string.Empty)
            content = cQuality + EquipName;
        else
            content = NormalColor + tempContent_1 + cQuality + EquipName + NormalColor + tempContent_2;
        text = content;
        return content;
    }

    /// <summary>
    /// Strips the tags and prefixes the whole string with NormalColor.
    /// </summary>
    public string HandleNormalText(string content)
    {
        content = content.Replace(NormalColor, string.Empty);
        content = content.Replace(Quality1, string.Empty);
        content = content.Replace(Quality2, string.Empty);
        content = content.Replace(Quality3, string.Empty);
        content = content.Replace(Quality4, string.Empty);
        content = content.Replace(Quality5, string.Empty); 
        return NormalColor + content;
    }

    public string ClearColor(string content)
    {
        content = content.Replace(NormalColor, string.Empty);
        content = content.Replace(Quality1, string.Empty);
        content = content.Replace(Quality2, string.Empty);
        content = content.Replace(Quality3, string.Empty);
        content = content.Replace(Quality4, string.Empty);
        content = content.Replace(Quality5, string.Empty); 
        return content;
    }
}
