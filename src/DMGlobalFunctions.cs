/*
 * Static helpers that scale a UI sprite to fit a square bound and format integers with thousands
 * commas.
 */
using UnityEngine;


public class DMGlobalFunctions : MonoBehaviour
{
	public static void SetSpriteSize(UISprite iconSprite, int iconSize)
	{
		UISpriteData iconSpriteData = iconSprite.GetAtlasSprite();
		iconSpriteData.paddingLeft = iconSpriteData.paddingRight = iconSpriteData.paddingTop = iconSpriteData.paddingBottom = 0;
		if (iconSpriteData.width > iconSpriteData.height)
		{
			iconSprite.width = iconSize;
			// The longer side gets iconSize and the other keeps the atlas aspect ratio using
			// integer division: a 200x100 sprite at size 64 becomes 64x32.
			iconSprite.height = iconSize * iconSpriteData.height / iconSpriteData.width;
		}
		else
		{
			iconSprite.height = iconSize;
			iconSprite.width = iconSize * iconSpriteData.width / iconSpriteData.height;
		}
	}
	
	public static string GetModifiedNumberText(int num)
	{
		// Negative numbers take this branch and print without commas.
		if (num < 1000)
		{
			return num.ToString();
		}
		else if (num < 1000000)
		{
			return (num / 1000).ToString() + "," + (num % 1000).ToString("000");
		}
		else
		{
			return GetModifiedNumberText(num / 1000000) + "," + (num % 1000000 / 1000).ToString("000") + "," + (num % 1000).ToString("000");
		}
	}
}
