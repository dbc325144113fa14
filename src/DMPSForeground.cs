/*
 * Sets the particle emission rate from the game quality, then each frame lerps the particles'
 * start color toward a random half-transparent target over three seconds and picks the next target
 * at once, with no pause between fades.
 */
using UnityEngine;

public class DMPSForeground : MonoBehaviour
{
    #region initialize
    ParticleSystem particleSystem;
    float timeSum = 0;
    float timePercent = 0;

    Color targetColor = Color.white;
    Color startColor = Color.white;
    float ColorChangeDuration = 3; /// 초

	void Start ()
    {
        particleSystem = GetComponent<ParticleSystem>();

        switch (DMQualityManager.Instance.gameQuality)
        {
            case DMGameQuality.Lowest:
                // Lowest emits 5 particles per second, Low 10, and every other quality 15.
                particleSystem.emissionRate = 5;
                break;
            case DMGameQuality.Low:
                particleSystem.emissionRate = 10;
                break;
            default:
                particleSystem.emissionRate = 15;
                break;
        }

        ResetTargetColor();
	}

    void ResetTargetColor()
    {
        float dark = 0.25f;
        float bright = 1;
        targetColor = new Color(Random.Range(0, 2) == 0 ? dark : bright, Random.Range(0, 2) == 0 ? dark : bright, Random.Range(0, 2) == 0 ? dark : bright, 0.5f);
    }
    #endregion

    #region update
    void Update()
    {
        // Example: 1.5 s into a fade, 1.5 / 3 gives 0.5, halfway between the colors; the start
        // color only affects newly emitted particles.
        timePercent = timeSum / ColorChangeDuration;

        particleSystem.startColor = Color.Lerp(startColor, targetColor, timePercent);

        timeSum += Time.deltaTime;

        if (timeSum > ColorChangeDuration)
        {
            timeSum = 0f;
            startColor = targetColor;
            ResetTargetColor();
        }
    }
    #endregion
}
