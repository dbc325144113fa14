/*
 * Holds the sprites that play and home objects draw with, loaded once in Create and keyed by
 * sprite name, and passes mode changes on to the play container, home container and win particles.
 * Create must run before anything reads the sprite properties. Start must run before the mode
 * methods, which call into the children Start finds. Only one instance is kept.
 */
using UnityEngine;
using System.Collections.Generic;

public class DMRenderManager : MonoBehaviour
{
    protected static DMRenderManager instance = null;
    public static DMRenderManager Instance { get { return instance; } }
    void Awake()
    {
        if (instance != null &&
        instance != this)
        {
            // Destroy removes the whole object, taking every other component on it as well.
            Destroy(this.gameObject);
            return;
        }

        instance = this;
    }
    void OnApplicationQuit()
    {
        // Clearing the static reference means a later Awake in the same process does not find a
        // stale instance.
        instance = null;
    }

    public Dictionary<string, Sprite> dicCommonSprite { get; private set; }
    public Dictionary<DMNPCSkyType, int> dicNPCSkyTypeCount { get; private set; }

    public Sprite heroWaitSprite { get; private set; }
    public Sprite[] arrHeroRunSprite { get; private set; }
    public Sprite[] arrHeroTurnSprite { get; private set; }
    public Sprite[] arrHeroWalkSprite { get; private set; }
    public Sprite[] arrHeroLookSprite { get; private set; }
    public Sprite[] arrChaserRunSprite { get; private set; }
    public Sprite[] arrChaserTurnSprite { get; private set; }
    public Sprite[] arrChaserCatchSprite { get; private set; }

    public string[] arrAsphaltRoadNPCFixedPrefix { get; private set; }
    public string[] arrAsphaltLandNPCFixedPrefix { get; private set; }
    public string[] arrFieldNPCFixedPrefix { get; private set; }
    public string[] arrSandNPCFixedPrefix { get; private set; }
    public string[] arrSoilNPCFixedPrefix { get; private set; }

    /// <summary>
    /// Runs from DMGameManager.Awake, so every sprite is ready before any Start reads one. Sets
    /// instance again because this component's own Awake may not have run yet.
    /// </summary>
    public void Create()
    {
        instance = this;

        // A sprite whose name was already seen replaces the earlier entry, so the last one loaded
        // under Texture/2D with that name is kept.
        dicCommonSprite = new Dictionary<string, Sprite>();
        foreach (Sprite sprite in Resources.LoadAll<Sprite>("Texture/2D"))
            dicCommonSprite[sprite.name] = sprite;

        // The girl-versus-Jason stage is the only one; each animation has two frames.
        heroWaitSprite = dicCommonSprite["hero-girl_wait"];
        // GetFrames indexes the dictionary directly, so a missing frame throws
        // KeyNotFoundException here and ends Create early.
        arrHeroRunSprite = GetFrames("hero-girl_run");
        arrHeroTurnSprite = GetFrames("hero-girl_turn");
        arrHeroWalkSprite = GetFrames("hero-girl_walk");
        arrHeroLookSprite = GetFrames("hero-girl_look");
        arrChaserRunSprite = GetFrames("enemy-jason_run");
        arrChaserTurnSprite = GetFrames("enemy-jason_turn");
        arrChaserCatchSprite = GetFrames("enemy-jason_catch");

        // Counts the variants npc-{type}_00, _01 … whose first frame exists.
        dicNPCSkyTypeCount = new Dictionary<DMNPCSkyType, int>();
        // Walks every enum value from Cloud_big to Bird inclusive. Example: with npc-bird_00_00
        // and npc-bird_01_00 present but not npc-bird_02_00, Bird gets 2; a type with no first
        // variant gets 0.
        for (DMNPCSkyType skyType = DMNPCSkyType.Cloud_big; skyType <= DMNPCSkyType.Bird; skyType++)
        {
            int count = 0;
            while (dicCommonSprite.ContainsKey("npc-" + skyType.ToString().ToLower() + "_0" + count + "_00"))
                count++;
            dicNPCSkyTypeCount[skyType] = count;
        }

        // These prefixes are fixed lists, not read from the dictionary, and one prefix may serve
        // two grounds, as npc-rock_01 does for sand and soil.
        arrAsphaltRoadNPCFixedPrefix = new string[] { "npc-car_00", "npc-car_01", "npc-car_02" };
        arrAsphaltLandNPCFixedPrefix = new string[] { "npc-tree_00", "npc-tree_01" };
        arrFieldNPCFixedPrefix = new string[] { "npc-grass_00", "npc-grass_01", "npc-tree_02" };
        arrSandNPCFixedPrefix = new string[] { "npc-rock_00", "npc-rock_01" };
        arrSoilNPCFixedPrefix = new string[] { "npc-rock_01", "npc-grass_02" };
    }

    Sprite[] GetFrames(string prefix)
    {
        return new Sprite[] { dicCommonSprite[prefix + "_00"], dicCommonSprite[prefix + "_01"] };
    }

	DMPlayContainer playContainer;
	DMHomeContainer homeContainer;
    DMPSResultWin psResultWin;

	void Start ()
    {
        // Each name must match a child built under this object; if Find returns null, GetComponent
        // throws here, and the mode methods below use these fields without checks.
        playContainer = transform.Find("Play Container").GetComponent<DMPlayContainer>();
        homeContainer = transform.Find("Home Container").GetComponent<DMHomeContainer>();
        psResultWin = transform.Find("PS Result Win").GetComponent<DMPSResultWin>();
    }

    public void StartHomeMode()
    {
        homeContainer.StartHomeMode();
        psResultWin.StartHomeMode();
        playContainer.StartHomeMode();
    }

    public void StartPlayMode()
    {
        playContainer.StartPlayMode();
        homeContainer.StartPlayMode();
    }

    public void FinishPlayMode()
    {
        playContainer.FinishPlayMode();
    }

    /// <summary>
    /// Result mode also resets the background's target color through the DMBackground singleton,
    /// which must exist by then.
    /// </summary>
    public void StartResultMode()
    {
        playContainer.StartResultMode();
        DMBackground.Instance.ResetTargetColor();
    }
}
