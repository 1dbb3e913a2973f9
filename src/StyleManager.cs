/*
 * Holds Inspector-edited lists of image, button and text styles that StyleMarker components match
 * by label. The instance property finds the GameObject named StyleManager, creating it with this
 * component if it is absent. On every access it also reparents that object under GeneralManager's
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class StyleManager : MonoBehaviour {
	private static StyleManager _instance;

	[Header("General")]
	[Space(7)]
	public List<ImageStyle> styles = new List<ImageStyle>();
	public List<ButtonStyle> buttonStyles = new List<ButtonStyle>();
	public List<TextStyle> textStyles = new List<TextStyle>();

	public static StyleManager instance
	{
		get
		{
			GameObject o = GameObject.Find("StyleManager");
			if(o == null){
				o = new GameObject("StyleManager");
				_instance = o.AddComponent<StyleManager>();
			}

			// Fills the cached instance from the found object only when nothing is cached yet.
			if (_instance == null)
			{
				_instance = o.GetComponent<StyleManager>();
			}

			GeneralManager.instance.AddToList(o);
			return _instance;
		}

	}
}

/// <summary>
/// Serializable so its fields show inside StyleManager's Inspector list.
/// </summary>
[System.Serializable]
public class ButtonStyle
{
	public string styleLabel = string.Empty;
	
	public Color buttonImageColor = Color.white;
	public ColorBlock buttonColorBlock = new ColorBlock();
}

[System.Serializable]
public class ImageStyle
{
	public Sprite styleImage;
	public string styleLabel = string.Empty;
	
	public Color styleColor = Color.white;
}

[System.Serializable]
public class TextStyle
{
	public Font styleFont;
	public string styleLabel = string.Empty;
	
	public Color styleColor = Color.white;
}
