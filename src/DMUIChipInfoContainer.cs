/*
 * Shows the player's chip balance in a box scaled to the screen and animates changes to it. Start
 * sizes every part from the screen width and caches the transforms and labels that Show, AddAmount
 * and the coroutines use, so those calls need Start to have run first. AddAmount runs two
 * coroutines side by side. One floats a signed amount label in, pulses it and slides it out. The
 * other waits half a second, then counts the main label up to the stored balance. Hide stops all
 * three coroutines by name, which works because each is started with its string name.
 */
using UnityEngine;
using System.Collections;

public class DMUIChipInfoContainer : MonoBehaviour {
	
	/// <summary>
	/// Parent of the post sprite and the info group, and the transform that EnuLackAmountAni
	/// scales.
	/// </summary>
	private Transform pivotTrans;
	private Transform amountTrans;
	private UILabel amountLabel;
	/// <summary>
	/// Balance currently shown in the label, which lags the stored balance while the count-up runs.
	/// </summary>
	private int amountNum;
	private Transform addTrans;
	private UILabel addLabel;

	/// <summary>
	/// Local x where the add label starts; it slides right to addDisappearPosX before it fades.
	/// </summary>
	private float addAppearPosX;
	private float addDisappearPosX;
	
	// Use this for initialization
	private void Start () {
		
		// Starts invisible; Show fades the container in.
		GetComponent<UIWidget>().alpha = 0;
		
		pivotTrans = transform.Find("Pivot");
		
		Transform postTrans = pivotTrans.Find("Post");
		UISprite postSprite = postTrans.GetComponent<UISprite>();
		UISpriteData data = postSprite.GetAtlasSprite();
		
		Transform infoTrans = pivotTrans.Find("Info");
		Transform iconTrans = infoTrans.Find("Icon Chip");
		amountTrans = infoTrans.Find("Amount");
		amountLabel = amountTrans.GetComponent<UILabel>();
		addTrans = infoTrans.Find("Amount Add");
		addLabel = addTrans.GetComponent<UILabel>();
		
		// The box is 30% of the screen width, and its height keeps the post sprite's aspect ratio:
		// a 1000-wide screen gives 300, and a 200x100 sprite then gives a height of 150.
		int totalWidth = (int)(Screen.width * 0.3f);
		int totalHeight = (int)((float)(totalWidth * data.height) / (float)data.width);
		
		// The other sizes come from totalWidth; with 300 the icon is 60, the add offset 12, the
		// font 54, and amountWidth is 240 - 60 - 24 = 156.
		int iconSize = (int)(totalWidth * 0.2f);
		int addAppearPosSize = (int)(iconSize * 0.2f);
		int fontHeight = (int)(iconSize * 0.9f);
		
		int amountWidth = (int)(totalWidth * 0.8f - iconSize - addAppearPosSize * 2);
		
		// The icon sits at the left of the amount area, and the label centre is shifted right by
		// half the icon plus label width. With the numbers above, the icon is at x -78, the label
		// at -78 + 108 = 30, and addDisappearPosX is 42.
		float amountFromX = -amountWidth * 0.5f;
		float amountCenterX = amountFromX + (iconSize + amountWidth) * 0.5f;
		
		addAppearPosX = amountCenterX;
		addDisappearPosX = addAppearPosX + addAppearPosSize;
		
		// Root
		Vector3 vec3Pos = Vector3.zero;
		// The left edge lands 2 units in from the screen's left edge. Vertically the box is raised
		// above the bottom by the play button row, the general item row and two paddings.
		vec3Pos.x = -((Screen.width - totalWidth) * 0.5f - 2);
		vec3Pos.y = -((Screen.height - totalHeight) * 0.5f - DMUIManager.HomePlayBtnHeight - DMUIManager.GeneralItemBtnHeight - DMUIManager.DefaultPadding * 2);
		transform.localPosition = vec3Pos;
		
		vec3Pos.x = 0;
		vec3Pos.y = -totalHeight * 0.5f;
		pivotTrans.localPosition = vec3Pos;
		
		postSprite.width = totalWidth;
		postSprite.height = totalHeight;
		
		vec3Pos.x = 0;
		// The info row sits 70% of the box height above the pivot.
		vec3Pos.y = totalHeight * 0.7f;
		infoTrans.localPosition = vec3Pos;
		
		vec3Pos.x = amountFromX;
		vec3Pos.y = 0;
		iconTrans.localPosition = vec3Pos;
		
		DMGlobalFunctions.SetSpriteSize(iconTrans.GetComponent<UISprite>(), iconSize);
		
		vec3Pos.x = amountCenterX;
		vec3Pos.y = 0;
		amountTrans.localPosition = vec3Pos;
		amountLabel = amountTrans.GetComponent<UILabel>();
		amountLabel.trueTypeFont = DMUIManager.Instance.customFont;
		amountLabel.fontSize = amountLabel.height = fontHeight;
		amountLabel.width = amountWidth;
		// First read of the stored balance; Show and the count-up coroutine read it again later.
		amountNum = DMDataManager.Instance.GetCurrentChipAmountNum();
		amountLabel.text = DMGlobalFunctions.GetModifiedNumberText(amountNum);
		
		vec3Pos.x = addAppearPosX;
		// The add label sits one font height below the amount at 70% of its font size, and stays
		// hidden until AddAmount.
		vec3Pos.y = -fontHeight;
		addTrans.localPosition = vec3Pos;
		addLabel = addTrans.GetComponent<UILabel>();
		addLabel.trueTypeFont = DMUIManager.Instance.customFont;
		addLabel.fontSize = addLabel.height = (int)(fontHeight * 0.7f);
		addLabel.width = amountWidth;
		
		addLabel.alpha = 0;
	}
	
	private void OnClick()
	{
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickNormalAudioClip);
		
		DMUIShopContainer.Instance.Show();
		// Opening the shop also hides the home, credit, general item and home-scene containers.
		DMUIHomeContainer.Instance.Hide();
		DMUICreditContainer.Instance.Hide();
		DMUIGeneralItemContainer.Instance.Hide();
		DMHomeContainer.Instance.Hide();
	}
	
	public void Show()
	{
		// Clears any leftover add label and shows the stored balance without counting up.
		addLabel.alpha = 0;
		amountNum = DMDataManager.Instance.GetCurrentChipAmountNum();
		amountLabel.text = DMGlobalFunctions.GetModifiedNumberText(amountNum);
		TweenAlpha.Begin(this.gameObject, DMUIManager.UIFadeAniDurationNormal, 1);
	}
	
	public void Hide()
	{
		StopCoroutine("EnuLackAmountAni");
		StopCoroutine("EnuChipsAddAni");
		StopCoroutine("EnuAmountNumTextAni");
		TweenAlpha.Begin(this.gameObject, DMUIManager.UIFadeAniDurationNormal, 0);
	}
	
	public void AddAmount(int amount)
	{
		// A zero change plays no sound and no animation.
		if(amount == 0) return;
		
		NGUITools.PlaySound(DMSoundManager.Instance.addChipsAudioClip);
		
		if(amount > 0)
			// chips added above zero
			addLabel.text = '+' + " " + DMGlobalFunctions.GetModifiedNumberText(amount);
		else
			addLabel.text = '-' + " " + DMGlobalFunctions.GetModifiedNumberText(-amount);
		
		// Both coroutines start together; the count-up waits 0.5 s, so the floating label appears
		// first.
		StartCoroutine("EnuChipsAddAni");
		
		StartCoroutine("EnuAmountNumTextAni");
	}
	
	/// <summary>
	/// Runs in phases: fade in while growing from 0.5 toward 2, snap to scale 1, pulse up to 2 and
	/// back down to 1, slide right, then keep sliding while fading out.
	/// </summary>
	IEnumerator EnuChipsAddAni()
	{
		Vector3 vec3Pos = addTrans.localPosition;
		vec3Pos.x = addAppearPosX;
		addTrans.localPosition = vec3Pos;
		
		// Scale Setting
		float maxScale = 2;
		float minScale = .5f;
		float scale = minScale;
		Vector3 vec3Scale= new Vector3(minScale, minScale, 1);
		addTrans.localScale = vec3Scale;
		
		// The slide covers the distance from the appear point to the disappear point in 2 seconds;
		// with the numbers above that is 12 units at 6 per second.
		float posSpeed = (addDisappearPosX - vec3Pos.x) / 2;
		float alphaSpeed = 1f / DMUIManager.UIFadeAniDurationNormal;
		// Per fade duration the scale rises by half of the 0.5-to-2 range, so the fade ends near
		// 1.25 and usually never reaches the cap.
		float scaleSpeed = (maxScale - minScale) * 0.5f / DMUIManager.UIFadeAniDurationNormal;
		
		addLabel.alpha = 0;
		while(addLabel.alpha < 1)
		{
			addLabel.alpha += alphaSpeed * Time.smoothDeltaTime;
			
			scale += scaleSpeed * Time.smoothDeltaTime;
			if(scale > maxScale) scale = maxScale;
			vec3Scale.x = vec3Scale.y = scale;
			addTrans.localScale = vec3Scale;
			
			yield return null;
		}
		addLabel.alpha = 1;
		
		// The shown scale snaps to 1 here, while the scale variable keeps its fade-phase value for
		// the pulse below.
		vec3Scale.x = vec3Scale.y = 1;
		addTrans.localScale = vec3Scale;
		
		// If the cap was reached during the fade, the pulse only shrinks; otherwise it first grows
		// to 2.
		bool isScaleDown = (scale == maxScale) ? true : false;
		while(true)
		{
			if(!isScaleDown)
			{
				scale += scaleSpeed * Time.smoothDeltaTime;
				
				if(scale > maxScale)
				{
					isScaleDown = true;
					scale = maxScale;
				}
			}
			else
			{
				scale -= scaleSpeed * Time.smoothDeltaTime;
				
				if(scale < 1)
				{
					scale = 1;
					vec3Scale.x = vec3Scale.y = scale;
					addTrans.localScale = vec3Scale;
					break;
				}
			}
			vec3Scale.x = vec3Scale.y = scale;
			addTrans.localScale = vec3Scale;
			yield return null;
		}
		
		// Moves until the disappear x is reached; the next loop keeps moving at the same speed
		// while the alpha falls to 0.
		while(vec3Pos.x < addDisappearPosX)
		{
			vec3Pos.x += posSpeed * Time.smoothDeltaTime;
			addTrans.localPosition = vec3Pos;
			yield return null;
		}
		
		while(addLabel.alpha > 0)
		{
			vec3Pos.x += posSpeed * Time.smoothDeltaTime;
			addTrans.localPosition = vec3Pos;
			
			addLabel.alpha -= alphaSpeed * Time.smoothDeltaTime;
			
			yield return null;
		}
		addLabel.alpha = 0;
	}
	
	IEnumerator EnuAmountNumTextAni()
	{
		yield return new WaitForSeconds(0.5f);
		
		// Counts from the shown value to the stored balance, which is read after the delay.
		int lastAmountNum = amountNum;
		int targetAmountNum = DMDataManager.Instance.GetCurrentChipAmountNum();
		
		if(targetAmountNum > lastAmountNum)
		{
			int diff = targetAmountNum - lastAmountNum;
			
			// The duration grows with the difference, capped at 1 second. A difference of 500
			// gives 0.2 + 0.4 = 0.6 s, and each step then adds 500 * delay / 0.6, at least 1.
			float duration = (diff > 1000) ? 1 : 0.2f + 0.8f * diff / 1000;
			float delay = DMUIManager.UINumberCountAniDelay;
			int addValue = (int)(diff * delay / duration);
			if(addValue < 1) addValue = 1;
			
			while(amountNum < targetAmountNum)
			{
				amountNum += addValue;
				
				amountLabel.text = DMGlobalFunctions.GetModifiedNumberText(amountNum);
				// Steps can overshoot the target, so the lines after the loop set the exact stored
				// value.
				if(amountNum >= targetAmountNum)
				{
					break;
				}
				
				yield return new WaitForSeconds(delay);
			}
		}
		
		// Also covers decreases and no change, which skip the count and jump straight to the
		// stored balance.
		amountNum = DMDataManager.Instance.GetCurrentChipAmountNum();
		amountLabel.text = DMGlobalFunctions.GetModifiedNumberText(amountNum);
	}
	
	public void LackOfChips()
	{
		NGUITools.PlaySound(DMSoundManager.Instance.uiClickWarningAudioClip);
		StartCoroutine("EnuLackAmountAni");
	}
	
	IEnumerator EnuLackAmountAni()
	{
		int repeatCount = 0;
		
		// Pulses the pivot scale up to 1.1 and back to 1, five times. At 1.1/3 per second one
		// cycle takes about 0.55 s, so the whole pulse lasts about 2.7 s.
		Vector3 vec3Scale = pivotTrans.localScale;
		float MaxScale = 1.1f;
		float speed = (MaxScale / 3);
		
		bool isScalePlus = true;
		
		while(repeatCount < 5)
		{
			if(isScalePlus)
			{
				vec3Scale.x += speed * Time.deltaTime;
				
				if(vec3Scale.x > MaxScale)
				{
					vec3Scale.x = MaxScale;
					isScalePlus = false;
				}
			}
			else
			{
				vec3Scale.x -= speed * Time.deltaTime;
				if(vec3Scale.x < 1)
				{
					vec3Scale.x = 1;
					isScalePlus = true;
					// A cycle counts once the scale is back at 1.
					repeatCount++;
				}
			}
			vec3Scale.y = vec3Scale.x;
			pivotTrans.localScale = vec3Scale;
			
			yield return null;
		}
	}
}
