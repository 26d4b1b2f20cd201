/*
 * Holds text-style settings for GUI text: font size, font_size_koef, colour, style, alignment,
 * stretching and word wrap. The constructor assigns all eight fields.
 */
using UnityEngine;

public struct TextSettings
{
    public int font_size;
    public int font_size_koef;
    public Color textColor;
    public FontStyle font_style;
	
    public TextAnchor text_anchor;
    public bool stretchHeight, stretchWidth, wordWrap;
	
    public TextSettings(int size, int koef, Color color, FontStyle style, TextAnchor anchor, bool stretch_height, bool stretch_width, bool word_wrap)
    {
        font_size = size;
        font_size_koef = koef;
        textColor = color;
        font_style = style;
        text_anchor = anchor;
        stretchHeight = stretch_height;
        stretchWidth = stretch_width;
        wordWrap = word_wrap;
    }
}
