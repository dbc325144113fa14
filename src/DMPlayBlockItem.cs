/*
 * Keeps one pickup that appears on path blocks at score thresholds. The row builder polls
 * NeedShowNow, and once the score reaches nextShowIndex it picks Path or Chip, counts that type's
 * animation frames in the sprite dictionary and starts a looping frame coroutine. The block
 * holding it moves and fades it through SetProp, and UseThisItem applies its effect when the hero
 * steps on it. Init hides it by zeroing alpha and stopping the animation.
 */
using System.Text;
using System.Collections;
using UnityEngine;

public enum DMBlockItemType
{
    Path,
    Chip
}

public class DMPlayBlockItem : MonoBehaviour
{
    protected static DMPlayBlockItem instance = null;
    public static DMPlayBlockItem Instance { get { return instance; } }

    private Transform transform;
    private SpriteRenderer renderer;
    private DMBlockItemType itemType;
    private int spriteAniCount;
    private int spriteAniIndex;

    private Color renderColor = Color.white;
    private Vector3 vec3Pos = Vector3.zero;
    private Vector3 vec3PropPos;

    private int nextShowIndex;
    private int NextShowRandRangeMin = 30;
    private int NextShowRandRangeMax = 50;

    private StringBuilder sb;

    void Awake()
    {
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
        sb = new StringBuilder();
        transform = base.transform;
        renderer = base.GetComponent<Renderer>() as SpriteRenderer;
        transform.localScale = new Vector3(DMGameManager.CharacterStandardScale, DMGameManager.CharacterStandardScale, 1f);
        Init();
    }

    public void Init()
    {
        StopCoroutine("EnuSpriteAniUpdate");
        spriteAniIndex = 0;
        renderColor.a = 0f;
        renderer.color = renderColor;
    }

    public void StartPlayMode()
    {
        // Random.Range excludes its maximum, so the first threshold is 13 plus half of 30 to 49, a
        // score of 28 to 37.
        nextShowIndex = 13 + Random.Range(NextShowRandRangeMin, NextShowRandRangeMax) / 2;
    }

    public bool NeedShowNow()
    {
        if (DMDataManager.Instance.GetCurrScoreNum() >= nextShowIndex)
        {
            // Each later gap of 43 to 62 is added to the threshold rather than to the score, so
            // one large score jump triggers only one item per call.
            nextShowIndex += 13 + Random.Range(NextShowRandRangeMin, NextShowRandRangeMax);
            Show();
            return true;
        }
        return false;
    }
    private void Show()
    {
        // 0 or 1, chosen as Path or Chip.
        itemType = (DMBlockItemType)Random.Range(0, 2);
        spriteAniCount = 0;
        // Counts consecutive frames named by type and index until a name is missing; that count
        // sets where the animation wraps.
        while (true)
        {
            sb.Length = 0;
            sb.AppendFormat("item-{0}_0{1}", itemType.ToString().ToLower(), spriteAniCount);
            if (DMRenderManager.Instance.dicCommonSprite.ContainsKey(sb.ToString()))
                spriteAniCount++;
            else
                break;
        }
        
        sb.Length = 0;
        sb.AppendFormat("item-{0}_00", itemType.ToString().ToLower());
        // Needs at least the _00 frame to exist, or the dictionary lookup throws.
        renderer.sprite = DMRenderManager.Instance.dicCommonSprite[sb.ToString()];
        StartCoroutine("EnuSpriteAniUpdate");
    }

    private IEnumerator EnuSpriteAniUpdate()
    {
        while (true)
        {
            sb.Length = 0;
            sb.AppendFormat("item-{0}_0{1}", itemType.ToString().ToLower(), spriteAniIndex);
            renderer.sprite = DMRenderManager.Instance.dicCommonSprite[sb.ToString()];

            spriteAniIndex++;
            if (spriteAniIndex >= spriteAniCount)
                spriteAniIndex = 0;

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Takes the owning block's position and alpha, so the item sits on that block and is hidden
    /// with it.
    /// </summary>
    public void SetProp(Vector3 _vec3PropPos, float alpha)
    {
        this.vec3PropPos = _vec3PropPos;
        vec3Pos = vec3PropPos;
        transform.localPosition = vec3Pos;
        renderColor.a = alpha;
        renderer.color = renderColor;
    }

    /// <summary>
    /// The result becomes the block's item flag. Path reveals the path, hides the item and returns
    /// false; Chip adds the reward, stops the animation on a fixed "get" sprite and returns true.
    /// </summary>
    public bool UseThisItem()
    {
        DMAchievementManager.Instance.SubmitAchievementItemStep(itemType);
        switch (itemType)
        {
            case DMBlockItemType.Path:
                NGUITools.PlaySound(DMSoundManager.Instance.itemPathAudioClip);
                DMPlayBlockContainer.Instance.ItemShowPath();
                Init();
                DMPlayContainer.Instance.PlayBlockItemParticle(Color.red, DMPlayHero.Instance.transform.localPosition);
                break;
            case DMBlockItemType.Chip:
                NGUITools.PlaySound(DMSoundManager.Instance.addChipsAudioClip);
                DMDataManager.Instance.AddPlayItemChipRewardAmount();
                StopCoroutine("EnuSpriteAniUpdate");
                renderer.sprite = DMRenderManager.Instance.dicCommonSprite["item-chip_get"];
                DMPlayContainer.Instance.PlayBlockItemParticle(Color.black, DMPlayHero.Instance.transform.localPosition);
                return true;
        }
        return false;
    }
}
