/*
 * Picks a quality tier by weighing the device's pixel fill rate against the screen's pixel count.
 * When the fill rate is unknown, it is estimated from shader level, CPU count and video memory.
 * Create stores the tier in gameQuality for other code to read.
 */
using UnityEngine;

public class DMQualityManager : MonoBehaviour
{
    protected static DMQualityManager instance = null;
    public static DMQualityManager Instance { get { return instance; } }
    void Awake()
    {
        if (instance != null &&
        instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
    }
    void OnApplicationQuit()
    {
        instance = null;
    }

    public DMGameQuality gameQuality { get; private set; }

    public void Create()
    {
        // Assigning instance here makes Instance usable even when DMGameManager calls Create
        // before this component's own Awake.
        instance = this;

        // Level indexes of 3 and above all map to High.
        switch (AutoChooseQualityLevel())
        {
            case 0:
                gameQuality = DMGameQuality.Lowest;
                break;
            case 1:
                gameQuality = DMGameQuality.Low;
                break;
            case 2:
                gameQuality = DMGameQuality.Med;
                break;
            default:
                gameQuality = DMGameQuality.High;
                break;
        }
    }

    /// <summary>Autodetects the quality level to choose.</summary>
    private int AutoChooseQualityLevel()
    {
        int shaderLevel = SystemInfo.graphicsShaderLevel;
        float fillrate = SystemInfo.graphicsPixelFillrate;
        int vram = SystemInfo.graphicsMemorySize;
        int cpus = SystemInfo.processorCount;

        // Fillrate unknown (negative); estimate by shader level
        if (fillrate < 0)
        {
            if (shaderLevel < 10)
                fillrate = 1000;
            else if (shaderLevel < 20)
                fillrate = 1300;
            else if (shaderLevel < 30)
                fillrate = 2000;
            else
                fillrate = 3000;

            // Example: shader level 30, four CPUs and 256 MB of video memory give 3000 * 2 = 6000,
            // with no memory adjustment.
            if (cpus >= 6) // overkill
                fillrate *= 3;
            else if (cpus >= 3) // very high
                fillrate *= 2;
            else if (cpus >= 2) // very high
                fillrate *= 1.5f;
            else // pretty shitty PC
                fillrate *= 0.4f;

            if (vram >= 512) // half a GB is overkill
                fillrate *= 2;
            else if (vram <= 128)
                fillrate /= 2;
        }

        int width = Screen.width;
        int height = Screen.height;
        // Example: a 1080x1920 screen gives (2,073,600 + 120,000) * 0.00003, about 65.8.
        float complexity = (width * height + 120000) * 0.00003f;

        float[] thresholds = new float[] { 5, 30, 80, 130, 200, 320 };

        int maxLevel = Mathf.Min(QualitySettings.names.Length, thresholds.Length) - 1;
        int chosenQuality = 0;
        // Continuing the example, 6000 beats 30 * 65.8 and 80 * 65.8 (about 5265) but not 130 *
        // 65.8 (about 8555), giving level 2. The level is capped by the number of project quality
        // levels and by the thresholds count.
        while (chosenQuality < maxLevel && fillrate > complexity * thresholds[chosenQuality + 1])
            ++chosenQuality;

        return chosenQuality;
    }
}
