/*
 * Carries one text label's settings: string, size, font style, snap to its parent, colour and a
 * scale-to-fit mode. It also holds the label's TextMesh and transform once they are set.
 */
using UnityEngine;

public class UITextItem
{
	public ETextScaleType scaletoFit;
	
	string text;
	float size;
	EFontStyle fontStyle;
	EsnapType parentSnap;
	Color32 color;
	TextMesh textMesh;
	Transform textTransform;
	
	public UITextItem(string textString, float textSize, EFontStyle font, EsnapType snap, Color32 textColor = default(Color32), 
	                  Rect textRect = default(Rect), ETextScaleType scaleType = ETextScaleType.none)
	{
		text = textString;
		size = textSize;
		fontStyle = font;
		parentSnap = snap;
		// Left at default(Color32), the colour has alpha 0.
		color = textColor;
		scaletoFit = scaleType;
	}
	
	public string GetTextString()
	{
		return text;
	}
	
	public float GetSize()
	{
		return size;
	}
	
	public EFontStyle GetFontStyle()
	{
		return fontStyle;
	}
	
	public EsnapType GetParentSnap()
	{
		return parentSnap;
	}
	
	//alpha 0 = keep the font material's colour
	public Color32 GetColor()
	{
		return color;
	}
	
	public void SetTextMesh(TextMesh tm)
	{
		// The text mesh and the transform stay null until their setters run.
		textMesh = tm;
	}
	
	public TextMesh GetTextMesh()
	{
		return textMesh;
	}
	
	public void SetTransform(Transform t)
	{
		textTransform = t;
	}
	
	public Transform GetTransform()
	{
		return textTransform;
	}
}
