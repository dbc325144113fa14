/*
 * Fades the main camera's clear color between randomly picked colors, pausing between fades. Start
 * sizes the object from the camera, picks a first color, strips the mesh components so only the
 * clear color is seen, and starts EnuUpdate, which lerps startColor toward targetColor and calls
 * ResetTargetColor after each pause; the palette depends on whether DMPlayHero.Instance reports
 * being chased.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DMBackground : MonoBehaviour
{
    #region Singleton pattern
	protected static DMBackground instance = null;

	public static DMBackground Instance
	{
		get{
			return instance;
		}
	}

    void Awake(){
		if(instance != null && instance != this){
			Destroy(this.gameObject);
			return;
		}
		instance = this;
	}

    void OnApplicationQuit()
    {
		instance = null;
    }
    #endregion

    #region initialize
    Material mat;
    private Color startColor;
    Color targetColor = Color.white;
    float ColorChangeDuration = 1f; /// 초
    float TargetColorChangeDelay = 5;   /// 초

    float timeSum = 0;
    float timePercent = 0;

    void Start()
    {
        mat = GetComponent<Renderer>().material;

        transform.localScale = new Vector3(DMGameManager.MainCamOrthoWidth * 0.1f, 1, DMGameManager.MainCamOrthoHeight * 0.1f);


        ResetTargetColor();

        Destroy(GetComponent<MeshRenderer>());
        Destroy(GetComponent<MeshFilter>());

        Camera.main.clearFlags = CameraClearFlags.Color;
        // Start and target are equal here, so the first fade shows no change and, with the
        // defaults, the first visible change begins after about 1 s of fade plus the 5 s wait.
        Camera.main.backgroundColor = startColor = targetColor;

        StartCoroutine("EnuUpdate");
    }

    public void ResetTargetColor()
    {
        // Resetting timeSum means a call from outside during a fade restarts it from startColor
        // toward the new color.
        timeSum = 0;

        if (DMPlayHero.Instance.isChased)
        {
            float dark = 0.25f;
            float bright = 0.4f;
            targetColor = new Color(Random.Range(0, 2) == 0 ? dark : bright, Random.Range(0, 2) == 0 ? dark : bright, Random.Range(0, 2) == 0 ? dark : bright, 1);
            // While chased each channel is 0.25 or 0.4, and the all-0.4 grey becomes the all-0.25
            // grey.
            if (targetColor.r == bright && targetColor.g == bright && targetColor.b == bright)
            {
                targetColor.r = targetColor.g = targetColor.b = dark;
            }
        }
        else
        {
            int r = Random.Range(0, 2);
            int g = Random.Range(0, 2);
            int b = Random.Range(0, 2);
            float bright = 1;
            float dark = 0.75f;
            if (r + g + b >= 2)
            {
                if (Random.Range(0, 2) == 0)
                {
                    dark = 0.5f;
                }
            }
            // These two branches leave exactly one or two bright channels, so the color is never
            // white or a flat grey; for example r=1, g=1, b=0 with the coin choosing 0.5 gives (1,
            // 1, 0.5).
            if (r + g + b == 0)
            {
                int sel = Random.Range(0, 3);
                switch (sel)
                {
                    case 0: r = 1; break;
                    case 1: g = 1; break;
                    case 2: b = 1; break;
                }
            }
            else if (r + g + b == 3)
            {
                int sel = Random.Range(0, 3);
                switch (sel)
                {
                    case 0: r = 0; break;
                    case 1: g = 0; break;
                    case 2: b = 0; break;
                }
            }
            targetColor = new Color(r == 0 ? dark : bright, g == 0 ? dark : bright, b == 0 ? dark : bright, 1);
        }
    }
    #endregion

    #region update
    IEnumerator EnuUpdate()
    {
        timeSum = 0f;
        
		while (true)
		{
			timePercent = timeSum / ColorChangeDuration;
            
			Camera.main.backgroundColor = Color.Lerp(startColor, targetColor, timePercent);

            timeSum += Time.deltaTime;

			// Once timeSum passes the duration, startColor takes the target so the next fade
			// starts there; the camera keeps its last lerped color through the wait.
			if(timeSum > ColorChangeDuration)
			{
				timeSum = 0f;
				startColor = targetColor;

				yield return new WaitForSeconds(TargetColorChangeDelay);
				
				ResetTargetColor();
			}
			
			yield return null;
		}
    }
    #endregion
}
