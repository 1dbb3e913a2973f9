/*
 * Applies a style from StyleManager to this object's Image, Button or Text, chosen by itemType and
 * matched by styleLabel. ExecuteInEditMode makes Update run in the editor too, so every frame it
 * makes sure a StyleManager exists and reapplies the style, letting Inspector edits show at once.
 * Components and the matched style are cached, and are looked up again only when missing or when
 * styleLabel changes.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class StyleMarker : MonoBehaviour {
	public enum ItemType{ChooseAnItemType = 0, Image = 1, Button = 2, Text = 3}
	public ItemType itemType;

	[Tooltip("Label must be equal the label in StyleManager")]
	public string styleLabel;
	
	Image image;
	Button button;
	Text text;
	
	StyleManager reference;
	int customState = 0;
	
	ImageStyle style;
	TextStyle textStyle;
	ButtonStyle buttonStyle;
	
	
	void LookForManager(){
		if (reference == null)
		{
			reference = GameObject.FindObjectOfType<StyleManager>();
			
			// When no manager is in the scene, StyleManager.instance creates one, and the search
			// is repeated to pick it up.
			if (reference == null)
			{
				reference = StyleManager.instance;
				reference = GameObject.FindObjectOfType<StyleManager>();
			}
		}
	}
	
	void Update(){
		LookForManager();
		ConfigItem();
	}
	
	public void SetState(int state){
		customState = state;
	}
	
	public void ConfigItem(){
		switch(itemType){
		case ItemType.ChooseAnItemType:
			break;
			
		case ItemType.Image:
			if (image == null)
				image = GetComponent<Image>();
			
			// If several styles share a label, the loop keeps the last one; if none matches, style
			// stays null and the Image is left unchanged.
			if (style == null || style.styleLabel != styleLabel)
			{
				style = null;
				foreach (ImageStyle item in StyleManager.instance.styles)
				{
					
					if (item.styleLabel == styleLabel)
						style = item;
				}
			}
			if (style != null)
			{
				image.color = style.styleColor;
				
				// A null sprite in the style keeps the Image's current sprite.
				if (style.styleImage != null)
					image.sprite = style.styleImage;
			}
			break;
			
		case ItemType.Button:
			if (image == null)
				image = GetComponent<Image>();
			
			if (button == null)
				button = GetComponent<Button>();
			
			if (buttonStyle == null || buttonStyle.styleLabel != styleLabel)
			{
				buttonStyle = null;
				foreach (ButtonStyle item in StyleManager.instance.buttonStyles)
				{
					if (item.styleLabel == styleLabel)
						buttonStyle = item;
				}
			}
			if (buttonStyle != null)
			{
				image.color = buttonStyle.buttonImageColor;
				button.colors = buttonStyle.buttonColorBlock;
			}
			
			
			break;
			
		case ItemType.Text:
			
			if (text == null)
				text = GetComponent<Text>();
			
			if (textStyle == null || textStyle.styleLabel != styleLabel)
			{
				textStyle = null;
				foreach (TextStyle item in StyleManager.instance.textStyles)
				{
					if (item.styleLabel == styleLabel)
						textStyle = item;
				}
			}
			
			if (textStyle != null)
			{
				
				text.color = textStyle.styleColor;
				
				if (textStyle.styleFont != null)
					text.font = textStyle.styleFont;
				
			}
			
			break;
		}
	}
}
