/*
 * Runs a single chaser sprite that, once StartChase runs, steps toward the hero on a coroutine
 * timer. It climbs while the hero is more than CatchDist above it, and catches the hero when it is
 * also within CatchDist horizontally. FallOneStep pushes it back down, AddSpeed shortens its step
 * delay, and ItemIce pauses the chase for a fixed time before restarting it. Every move edits
 * vec3Pos and then writes it to localPosition. SetStageType sets MinFallPosY, which StartPlayMode
 * uses to reset the position, so it needs to run first.
 */
using System.Collections;
using UnityEngine;

public class DMChaser : MonoBehaviour
{
    protected static DMChaser instance = null;
    public static DMChaser Instance { get { return instance; } }

    public Transform transform { get; set; }
    /// <summary>
    /// Set true when EnuChase starts and false in FinishPlayMode; an ice pause stops EnuChase but
    /// leaves this true.
    /// </summary>
    public bool isChasing { get; private set; }

    private GameObject gameObject;
    private SpriteRenderer chaserRenderer;
    private SpriteRenderer itemIceRenderer;
    /// <summary>
    /// Counts the extra ticks that still show the turn sprite after a turn starts.
    /// </summary>
    private int turnAniCount = 0;
    private int aniSpriteIndex = 0;
    private float MinFallPosY;
    private float ThresholdFallDist;
    private float FallDistFast;
    private float FallDistSlow;
    private float CatchDist;
    private float MoveDist;
    private float normalChaseAniDelay;
    private float fastChaseAniDelay;
    private float MinNormalChaseDelay = 0.15f;
    private float MinFastChaseDelay = 0.1f;
    private float MaxChaseDelay = 0.4f;
    private float ReduceChaseDelay = 0.01f;
    private float heroPosX;
    private float FinishCatchDelay = 0.2f;
    private float ItemIceDuration = 5f;

    private Vector3 vec3Pos = Vector3.zero;

    void Awake()
    {
        // A second copy destroys its own GameObject, so Instance keeps pointing at the first one.
        if (instance != null && instance != this)
        {
            Destroy(base.gameObject);
            return;
        }

        instance = this;
    }

    void OnApplicationQuit()
    {
        instance = null;
    }

    void Start()
    {
        gameObject = base.gameObject;
        transform = base.transform;
        chaserRenderer = base.GetComponent<Renderer>() as SpriteRenderer;
        chaserRenderer.sprite = null;
        chaserRenderer.enabled = false;

        // All distances are fractions of a block; with BlockSize 1 that is fast fall 0.5, slow
        // fall 0.25, catch distance 0.5 and a step of 0.25.
        FallDistFast = DMGameManager.BlockSize * 0.5f;
        FallDistSlow = FallDistFast * 0.5f;
        CatchDist = DMGameManager.BlockSize * 0.5f;
        MoveDist = DMGameManager.BlockSize / 4f;
        vec3Pos = Vector3.zero;
        
        // The ice overlay is a child sprite; whether it is enabled is the flag the other methods
        // read as "frozen".
        Transform itemIceTrans = transform.Find("Item Ice");
        itemIceRenderer = itemIceTrans.GetComponent<Renderer>() as SpriteRenderer;
        itemIceRenderer.enabled = false;
    }

    public void StartHomeMode()
    {
        StopAllCoroutines();
    }
    public void StartPlayMode()
    {
        turnAniCount = 0;
        aniSpriteIndex = 0;
        // Both delays start equal and nonzero, so the first AddSpeed call sets fastChaseAniDelay
        // to 0.
        normalChaseAniDelay = MaxChaseDelay;
        fastChaseAniDelay = normalChaseAniDelay;
        vec3Pos.x = 0f;
        vec3Pos.y = MinFallPosY;
        transform.localPosition = vec3Pos;
        chaserRenderer.enabled = false;

        itemIceRenderer.enabled = false;
    }
    public void FinishPlayMode()
    {
        isChasing = false;
        StopCoroutine("EnuChase");
        StopCoroutine("EnuItemIce");

        // An end animation plays only if the chase had started (sprite visible) and the chaser is
        // not frozen.
        if (chaserRenderer.enabled && !itemIceRenderer.enabled)
        {
            if (DMPlayHero.Instance.isCatched)
                StartCoroutine("EnuFinishCatchAni");
            else
                StartCoroutine("EnuFinishMissAni");
        }
    }

    public void SetStageType(DMStageType stageType)
    {
        chaserRenderer.sprite = DMRenderManager.Instance.arrChaserRunSprite[0];
        float spriteScale = DMGameManager.CharacterStandardScale;
        transform.localScale = new Vector3(spriteScale, spriteScale, 1f);
        // The floor is half of (camera ortho height plus sprite height in block units), negated;
        // e.g. ortho height 10, BlockSize 1 and a sprite as tall as CharacterStandardImgSize give
        // -5.5, and the slow zone ends two blocks higher at -3.5.
        MinFallPosY = -(DMGameManager.MainCamOrthoHeight + DMGameManager.BlockSize * chaserRenderer.sprite.rect.height / DMGameManager.CharacterStandardImgSize) * 0.5f;
        ThresholdFallDist = MinFallPosY + DMGameManager.BlockSize * 2f;
    }
    public void StartChase()
    {
        chaserRenderer.enabled = true;
        StartCoroutine("EnuChase");
    }

    public void FallOneStep()
    {
        if (!isChasing)
            return;

        // The check comes before the subtraction, so one last step can take the chaser below
        // MinFallPosY.
        if (vec3Pos.y < MinFallPosY)
            return;
        
        
        // Within two blocks of the floor it falls at the slow rate, but while frozen it always
        // falls the fast distance.
        if (!itemIceRenderer.enabled && vec3Pos.y <= ThresholdFallDist)
            vec3Pos.y -= FallDistSlow;
        else
            vec3Pos.y -= FallDistFast;

        transform.localPosition = vec3Pos;
    }

    /// <summary>
    /// Returns false if no chase is running; restarting EnuItemIce resets the freeze timer when ice
    /// is used again.
    /// </summary>
    public bool ItemIce()
    {
        if (!isChasing)
            return false;

        StopCoroutine("EnuChase");
        StopCoroutine("EnuItemIce");
        StartCoroutine("EnuItemIce");
        return true;
    }
    private IEnumerator EnuItemIce()
    {
        itemIceRenderer.enabled = true;
        Color iceColor = itemIceRenderer.color;
        iceColor.a = 1f;
        itemIceRenderer.color = iceColor;
        float alphaAniDuration = 0.5f;
        float alphaAniSpeed = 1f / alphaAniDuration;

        // The overlay stays opaque for 4.5 s, then fades at 2 alpha per second over about 0.5 s,
        // about 5 s in all.
        yield return new WaitForSeconds(ItemIceDuration - alphaAniDuration);

        while(iceColor.a > 0)
        {
            iceColor.a -= Time.deltaTime * alphaAniSpeed;
            itemIceRenderer.color = iceColor;
            yield return null;
        }

        itemIceRenderer.enabled = false;
        // Restarting EnuChase sets isChasing again and resumes stepping from the current position.
        StartCoroutine("EnuChase");
    }


    public float GetPosY()
    {
        return vec3Pos.y;
    }

    /// <summary>
    /// Ignored while frozen. Each call cuts the normal delay by 0.01 until it is no longer above
    /// 0.15, and flips the fast delay between 0 and half the normal delay (at least 0.1). After
    /// StartPlayMode the first call gives 0.39 and 0, the second 0.38 and 0.19.
    /// </summary>
    public void AddSpeed()
    {
        if (itemIceRenderer.enabled)
            return;

        if (normalChaseAniDelay > MinNormalChaseDelay)
            normalChaseAniDelay -= ReduceChaseDelay;

        if (fastChaseAniDelay == 0f)
        {
            fastChaseAniDelay = normalChaseAniDelay * 0.5f;
            if (fastChaseAniDelay < MinFastChaseDelay)
                fastChaseAniDelay = MinFastChaseDelay;
        }
        else
        {
            fastChaseAniDelay = 0f;
        }
    }

    public void AddPosX(float x)
    {
        vec3Pos.x += x;
        transform.localPosition = vec3Pos;
    }

    /// <summary>
    /// Each tick moves one MoveDist toward the hero's x, going left when level with or right of the
    /// hero. The catch test runs only when the chaser is not climbing, so a catch needs the hero to
    /// be both near in height and near horizontally.
    /// </summary>
    private IEnumerator EnuChase()
    {
        isChasing = true;
        while (true)
        {
            heroPosX = DMPlayHero.Instance.GetPosX();
            if (vec3Pos.x < heroPosX)
                vec3Pos.x += MoveDist;
            else
                vec3Pos.x -= MoveDist;
            
            // Climbs while the hero is more than CatchDist above, i.e. PosY minus the chaser's y
            // exceeds it.
            if (DMPlayHero.PosY - vec3Pos.y > CatchDist)
            {
                vec3Pos.y += MoveDist;
            }
            else if (Mathf.Abs(heroPosX - vec3Pos.x) < CatchDist)
            {
                DMPlayHero.Instance.Catched();
                // On the catch tick the loop breaks before writing the position, and the game
                // manager's FinishPlayMode runs.
                DMGameManager.Instance.FinishPlayMode();
                NGUITools.PlaySound(DMSoundManager.Instance.heroCatchedAudioClip);
                break;
            }
            transform.localPosition = vec3Pos;

            if (turnAniCount == 0)
            {
                // A 1 in 10 chance starts a turn; with turnAniCount 1 the turn sprite shows on
                // this tick and the next one.
                if (UnityEngine.Random.Range(0, 10) == 0)
                {
                    turnAniCount = 1;
                    chaserRenderer.sprite = DMRenderManager.Instance.arrChaserTurnSprite[aniSpriteIndex];
                }
                else
                {
                    chaserRenderer.sprite = DMRenderManager.Instance.arrChaserRunSprite[aniSpriteIndex];
                }
            }
            else
            {
                chaserRenderer.sprite = DMRenderManager.Instance.arrChaserTurnSprite[aniSpriteIndex];
                turnAniCount--;
            }

            aniSpriteIndex++;
            if (aniSpriteIndex >= 2)
                aniSpriteIndex = 0;


            // A fast delay of 0 means "use the normal delay", so AddSpeed's alternation decides
            // the speed of each tick.
            if (fastChaseAniDelay <= 0f)
                yield return new WaitForSeconds(normalChaseAniDelay);
            else
                yield return new WaitForSeconds(fastChaseAniDelay);
        }
    }





    /// <summary>
    /// Cycles the two catch frames every 0.2 s while the remaining FinishPlayDuration is not
    /// negative, then starts result mode and keeps cycling until it is stopped.
    /// </summary>
    private IEnumerator EnuFinishCatchAni()
    {
        aniSpriteIndex = 0;
        float time = DMGameManager.FinishPlayDuration;
        while (time >= 0f)
        {
            chaserRenderer.sprite = DMRenderManager.Instance.arrChaserCatchSprite[aniSpriteIndex];
            aniSpriteIndex++;
            if (aniSpriteIndex >= 2)
                aniSpriteIndex = 0;
            time -= FinishCatchDelay;
            yield return new WaitForSeconds(FinishCatchDelay);
        }
        DMGameManager.Instance.StartResultMode();

        while (true)
        {
            chaserRenderer.sprite = DMRenderManager.Instance.arrChaserCatchSprite[aniSpriteIndex];
            aniSpriteIndex++;
            if (aniSpriteIndex >= 2)
                aniSpriteIndex = 0;
            yield return new WaitForSeconds(FinishCatchDelay);
        }
    }

    /// <summary>
    /// Cycles the two turn frames at the slowest chase delay with no end; only a coroutine stop
    /// ends it.
    /// </summary>
    private IEnumerator EnuFinishMissAni()
    {
        aniSpriteIndex = 0;
        while (true)
        {
            chaserRenderer.sprite = DMRenderManager.Instance.arrChaserTurnSprite[aniSpriteIndex];
            aniSpriteIndex++;
            if (aniSpriteIndex >= 2)
                aniSpriteIndex = 0;

            yield return new WaitForSeconds(MaxChaseDelay);
        }
    }
}
