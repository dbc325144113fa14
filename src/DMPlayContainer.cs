/*
 * Sits as the single root of the play area, passing mode changes on to the block, chaser, hero,
 * NPC and item singletons and playing the block-item particle burst. StartHomeMode deactivates its
 * GameObject, and StartPlayMode reactivates it, moves it back to the origin and resets the others,
 * starting with the block container.
 */
using UnityEngine;

public class DMPlayContainer : MonoBehaviour
{
    protected static DMPlayContainer instance = null;
    public static DMPlayContainer Instance { get { return instance; } }

    private GameObject gameObject;
    private Transform blockItemPSTrans;
    private ParticleSystem blockItemPS;
    private Vector3 vec3Pos;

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
        gameObject = base.gameObject;

        blockItemPSTrans = base.transform.Find("PS Block Item");
        blockItemPS = blockItemPSTrans.GetComponent<ParticleSystem>();
        // A sorting order of 9999 draws the particles above sprites that use lower orders.
        blockItemPS.GetComponent<Renderer>().sortingOrder = 9999;
    }

    public void StartHomeMode()
    {
        gameObject.SetActive(false);

        DMChaser.Instance.StartHomeMode();
        DMPlayBlockContainer.Instance.StartHomeMode();
        DMPlayNPCContainer.Instance.StartHomeMode();
    }

    public void StartPlayMode()
    {
        gameObject.SetActive(true);

        base.transform.localPosition = Vector3.zero;

        DMPlayBlockContainer.Instance.StartPlayMode();
        DMChaser.Instance.StartPlayMode();
        DMPlayHero.Instance.StartPlayMode();
        DMPlayNPCContainer.Instance.StartPlayMode();

        DMPlayBlockItem.Instance.StartPlayMode();
    }

    public void FinishPlayMode()
    {
        DMPlayHero.Instance.FinishPlayMode();
        DMChaser.Instance.FinishPlayMode();
    }
    
    public void StartResultMode()
    {
        DMPlayHero.Instance.StartResultMode();
    }

    /// <summary>
    /// Callers pass the hero's local position, so the burst appears where the item was taken,
    /// tinted by startColor.
    /// </summary>
    public void PlayBlockItemParticle(Color startColor, Vector3 vec3Pos)
    {
        blockItemPSTrans.localPosition = vec3Pos;
        blockItemPS.startColor = startColor;
        blockItemPS.Play();
    }
}
