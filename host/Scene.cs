/*
 * Builds, in code, the scene objects and registered resources that the game scripts look up, in
 * one pass started by Build. Build registers the atlases first, then the prefabs, then the
 * manager, board and home objects, and finally the UI through BuildUI. Every helper goes through
 * Node, which stamps the static depth onto each widget it adds. The builders set that field before
 * each group, so a group's widgets share one depth. Session.Click reads those widget depths,
 * together with panel depths, to decide whether a tagged blocker covers a button.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the game's one scene and its prefabs would hold for these scripts, built in code: the
/// camera, the manager object, the play board and home scenery, the UI panels with the children
/// the scripts find, and the prefabs and atlases registered under the paths the scripts load.
/// </summary>
public static class Scene
{
    /// <summary>Colliders with this tag cover what lies under them while they are visible.</summary>
    public const string Blocker = "blocker";

    /// <summary>
    /// Widget depth that Node gives each UIWidget it adds. It carries across calls, so each group
    /// sets it before building. BlockerNode lowers it by one only for its own sprite.
    /// </summary>
    static int depth;

    public static void Build()
    {
        // Atlases go first: Sprite loads the atlas registered at Texture/UI/ui, and
        // RegisterPrefabs already builds sprites, so swapping these two calls would load the atlas
        // before it is registered.
        RegisterAtlases();
        RegisterPrefabs();

        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        // Scripts that read Camera.main get this camera.
        Camera.main = camera;

        // Every manager component sits on this one root object, so DMRenderManager's
        // transform.Find calls search for their children under it.
        GameObject manager = Node(null, "Game Manager", typeof(DMGameManager), typeof(DMQualityManager), typeof(DMDataManager),
            typeof(DMUIManager), typeof(DMRenderManager), typeof(DMLevelManager), typeof(DMSoundManager), typeof(AudioSource),
            typeof(DMIAPManager), typeof(DMLeaderboardManager), typeof(DMAchievementManager));
        manager.GetComponent<DMUIManager>().customFont = new Font { name = "Custom" };
        Node(manager, "AD", typeof(DMADRewardVideoManager), typeof(DMADRewardListManager));

        // Play Container, Home Container and PS Result Win are direct children of the manager,
        // under the exact names DMRenderManager.Start finds.
        GameObject play = Node(manager, "Play Container", typeof(DMPlayContainer));
        Node(play, "PS Block Item", typeof(ParticleSystem), typeof(Renderer));
        Node(play, "Block Container", typeof(DMPlayBlockContainer), typeof(DMPlayBlockThemeHelper));
        Node(play, "Block Item", typeof(DMPlayBlockItem), typeof(SpriteRenderer));
        Node(play, "Hero", typeof(DMPlayHero), typeof(SpriteRenderer));
        // The inner Node call returns the chaser object, which becomes the parent of the Item Ice
        // sprite.
        Node(Node(play, "Chaser", typeof(DMChaser), typeof(SpriteRenderer)), "Item Ice", typeof(SpriteRenderer));
        GameObject npcs = Node(play, "NPC Container", typeof(DMPlayNPCContainer));
        Node(npcs, "NPC Fixed On Block Container", typeof(DMPlayNPCFixedOnBlockContainer));
        Node(npcs, "NPC Sky Container", typeof(DMPlayNPCSkyContainer));
        Node(Node(manager, "Home Container", typeof(DMHomeContainer)), "Hero", typeof(DMHomeHero), typeof(SpriteRenderer));
        Node(manager, "PS Result Win", typeof(DMPSResultWin), typeof(ParticleSystem));
        // Background and Foreground get no parent, so they stand at the scene root beside the
        // manager.
        Node(null, "Background", typeof(DMBackground), typeof(MeshRenderer), typeof(MeshFilter));
        Node(null, "Foreground", typeof(DMPSForeground), typeof(ParticleSystem));

        BuildUI();
    }

    /// <summary>
    /// Builds the UI under one root panel. Root-panel groups are layered by widget depth: 0 for
    /// Top, Home, Items and Play, 40 for Result, 50 for Shop and 60 for Credit. The overlays from
    /// Tutorial to Loading are ranked by their own panel depths, 10 to 50, which Session.Above
    /// compares before widget depth, so their widgets go back to depth 0.
    /// </summary>
    static void BuildUI()
    {
        GameObject root = Node(null, "UI Root", typeof(UIPanel));
        // Reset needed because RegisterPrefabs ran first and left depth at 65.
        depth = 0;

        GameObject top = Node(root, "Top", typeof(DMUIGeneralTopContainer), typeof(UIWidget));
        // Both info slots get the same children. The type picks the name, and only the player's
        // own slot gets the best indicator.
        foreach (Type slotType in new[] { typeof(DMUIMyInfoContainer), typeof(DMUIOpponentInfoContainer) })
        {
            GameObject slot = Node(top, slotType == typeof(DMUIMyInfoContainer) ? "My Info" : "Opponent Info", slotType, typeof(UIWidget));
            Node(slot, "Photo", typeof(UITexture));
            Label(slot, "Name", "");
            Label(slot, "Score Type", "Score");
            Label(slot, "Score Num", "");
            if (slotType == typeof(DMUIMyInfoContainer)) Sprite(slot, "Best Indicator", "best");
        }
        Sprite(top, "VS", "vs");
        Sprite(top, "Bottom Line", "button");

        GameObject home = Node(root, "Home", typeof(DMUIHomeContainer), typeof(UIWidget));
        Sprite(home, "Play Btn Scroll Background", "button");
        GameObject grid = Node(Node(home, "Play Btn Scroll View", typeof(DMUIPlayBtnScrollView), typeof(UIPanel)), "Grid", typeof(UIGrid), typeof(UICenterOnChild));
        Label(Button(grid, "SinglePlay Btn", typeof(DMUIPlayBtn)), "Title", "Play");
        GameObject chipInfo = Node(home, "Chip Info Container", typeof(DMUIChipInfoContainer), typeof(UIWidget), typeof(BoxCollider));
        GameObject pivot = Node(chipInfo, "Pivot");
        Sprite(pivot, "Post", "post");
        GameObject info = Node(pivot, "Info");
        Sprite(info, "Icon Chip", "chip");
        Label(info, "Amount", "");
        Label(info, "Amount Add", "");
        GameObject menu = Node(home, "Menu", typeof(DMUIHomeMenuContainer));
        // Rate Btn and Share Btn recur under the Result container. Session.PathOf includes
        // parents, so Menu/Rate Btn and Btn Container/Rate Btn tell them apart when both are
        // clickable.
        Button(menu, "Leaderboard Btn", typeof(DMUILeaderboardBtn));
        Button(menu, "Achievement Btn", typeof(DMUIAchievementBtn));
        Button(menu, "Share Btn", typeof(DMUIShareBtn));
        Button(menu, "Rate Btn", typeof(DMUIRateBtn));
        Button(menu, "Credit Btn", typeof(DMUICreditBtn));
        Button(menu, "Tuto Btn", typeof(DMUITutoBtn));

        GameObject items = Node(root, "Items", typeof(DMUIGeneralItemContainer), typeof(UIWidget));
        // Ice and Fill share one button layout; the icon name is the lowercased item, for example
        // item_ice.
        foreach (string item in new[] { "Ice", "Fill" })
        {
            GameObject btn = Node(items, "Item " + item + " Btn", typeof(DMUIItem), typeof(UIWidget));
            Button(btn, "Background", typeof(DMUIItemBackgroundBtn));
            Sprite(btn, "Chip Icon", "chip");
            Label(btn, "Price", "");
            Sprite(btn, "Item Icon", "item_" + item.ToLower());
            Label(btn, "Amount", "");
        }
        GameObject buyChip = Node(items, "IAP Chip Btn", typeof(DMUIBuyChipBtn), typeof(UIWidget), typeof(BoxCollider));
        // Only the buy button carries a shop type; both buttons then get the same four children
        // below.
        buyChip.GetComponent<DMUIBuyChipBtn>().shopType = DMShopType.Buy_1;
        GameObject freeChip = Node(items, "Free Chip Btn", typeof(DMUIGetFreeChipBtn), typeof(UIWidget), typeof(BoxCollider));
        foreach (GameObject btn in new[] { buyChip, freeChip })
        {
            Sprite(btn, "Background", "button");
            Label(btn, "Title", "");
            Sprite(btn, "Chip Icon", "chip");
            Label(btn, "Amount", "");
        }

        GameObject playUI = Node(root, "Play", typeof(DMUIPlayContainer), typeof(UIWidget));
        foreach (string side in new[] { "Left", "Right" })
        {
            GameObject tap = Node(playUI, "Tap " + side + " Btn", typeof(DMUIPlayTapBtn), typeof(UIWidget), typeof(BoxCollider));
            // isLeft is true only for the button built from "Left".
            tap.GetComponent<DMUIPlayTapBtn>().isLeft = side == "Left";
            Sprite(tap, "Background", "button");
        }
        GameObject tapInfo = Node(playUI, "Tap Info Container", typeof(DMUIPlayTapInfoContainer), typeof(UIWidget));
        Sprite(tapInfo, "Arrow Left", "arrow");
        Sprite(tapInfo, "Arrow Right", "arrow");
        Label(tapInfo, "Tap Left Label", "Tap left");
        Label(tapInfo, "Tap Right Label", "Tap right");
        Sprite(playUI, "Start", "start");
        Sprite(playUI, "Effect Fill", "button");

        // Result widgets draw above the depth-0 groups and under the shop and credit blockers
        // built next.
        depth = 40;
        GameObject result = Node(root, "Result", typeof(DMUIResultContainer), typeof(UIWidget));
        Label(result, "Title", "");
        Sprite(result, "Background", "button");
        GameObject resultBtns = Node(result, "Btn Container");
        Button(resultBtns, "Rate Btn", typeof(DMUIRateBtn));
        Button(resultBtns, "Share Btn", typeof(DMUIShareBtn));
        Button(resultBtns, "Close Btn", typeof(DMUIResultCloseBtn));
        GameObject prize = Node(result, "Prize Container", typeof(UIWidget));
        Sprite(prize, "Icon", "chip");
        Label(prize, "Amount", "");
        Label(prize, "Label", "");
        GameObject process = Node(result, "Process Container", typeof(UIWidget));
        Label(process, "Score Text", "Score");
        Label(process, "Score Value", "");

        depth = 50;
        GameObject shop = Node(root, "Shop", typeof(DMUIShopContainer), typeof(UIWidget));
        // BlockerNode builds this at depth 49. While the shop is visible it covers the Result
        // container at 40 and the depth-0 groups, yet it stays under the shop's own close button
        // at 50.
        BlockerNode(shop, "Background Btn");
        Button(shop, "Close Btn", typeof(DMUIShopCloseBtn));
        Label(shop, "Title", "Shop");
        Node(shop, "Scroll Drag", typeof(UIWidget));
        // Session.Above compares this panel depth of 1 before widget depth, so anything under this
        // view is ranked against the shop's blocker by panel, not by widget depth.
        Node(shop, "Scroll View", typeof(DMUIShopScrollView), typeof(UIPanel)).GetComponent<UIPanel>().depth = 1;

        // Credit outranks the shop: its blocker at 59 lies over every shop widget at 50.
        depth = 60;
        GameObject credit = Node(root, "Credit", typeof(DMUICreditContainer), typeof(UIWidget));
        BlockerNode(credit, "Background Btn");
        Button(credit, "Close Btn", typeof(DMUICreditCloseBtn));
        Label(credit, "Developed By", "Developed by");
        Label(credit, "ZALNOVEX", "Studio");
        Button(credit, "ZALNOVEX URL Btn", typeof(DMUIDMONGSURLBtn));
        Button(credit, "ZALNOVEX FB Btn", typeof(DMUIDMONGSFBBtn));
        Button(credit, "ZALNOVEX TW Btn", typeof(DMUIDMONGSTWBtn));
        Node(credit, "Scroll Drag", typeof(UIWidget));
        GameObject creditView = Node(credit, "Scroll View", typeof(DMUICreditScrollView), typeof(UIPanel));
        creditView.GetComponent<UIPanel>().depth = 1;
        GameObject members = Node(creditView, "Members", typeof(DMUICreditMembers));
        Label(members, "Code", "Code");
        Label(members, "Coder Name", "Coder");
        Label(members, "Art", "Art");
        Label(members, "Artist Name", "Artist");
        Label(members, "Music", "Music");
        Label(members, "Songwriter", "Songwriter");
        // AddComponent returns the new script, whose gameObject is the label. The label itself
        // therefore gains both the script and the BoxCollider that makes it clickable.
        Label(members, "Sont Title", "Songs from incompetech.com").AddComponent<DMUICreditMusicUrlBtn>().gameObject.AddComponent<BoxCollider>();
        Label(members, "License", "Licensed under Creative Commons: By Attribution 3.0").AddComponent<DMUICreditMusicLicenseBtn>().gameObject.AddComponent<BoxCollider>();
        Label(Node(creditView, "Games", typeof(DMUICreditGames)), "Our Games", "Our games");

        // The overlay panels below are ordered by panel depth alone, so their widgets return to
        // depth 0. Each of their blockers lands at -1, under its own panel's buttons.
        depth = 0;
        // Panel depths rise from Tutorial at 10 to Loading at 50, so when two overlays are
        // visible, the later one's blocker covers the earlier one's buttons.
        GameObject tutorial = Panel(root, "Tutorial", 10, typeof(DMUITutorialHomePanel));
        BlockerNode(tutorial, "Background");
        GameObject tutoGrid = Node(Node(tutorial, "Play Type Scroll View", typeof(DMUITutoPlayTypeScrollView), typeof(UIPanel)), "Grid", typeof(UIGrid), typeof(UICenterOnChild));
        GameObject single = Node(tutoGrid, "Single Play", typeof(DMUITutoSinglePlayContainer), typeof(UIWidget));
        Label(single, "Main Desc", "Tap the left or right half of the screen to step that way. Stay on the blocks and keep ahead of the chaser.");
        Sprite(single, "Mobile Tap Sprite", "tap");
        // Sprite returns its object, so this items card becomes the parent of the icons and labels
        // below.
        GameObject tutoItems = Sprite(single, "Items", "button");
        Label(tutoItems, "Item Label", "Items");
        Sprite(tutoItems, "Ice Icon", "item_ice");
        Label(tutoItems, "Ice Label", "Ice freezes the chaser for a while.");
        Sprite(tutoItems, "Fill Icon", "item_fill");
        Label(tutoItems, "Fill Label", "Fill fills the holes ahead.");
        Button(tutorial, "Close Btn", typeof(DMUITutoHomeCloseBtn));

        GameObject pause = Panel(root, "Pause", 20, typeof(DMUIPausePanel));
        BlockerNode(pause, "Click Prevent");
        Sprite(pause, "Background", "button");
        Label(pause, "Pause", "Pause");
        Button(pause, "Home Btn", typeof(DMUIPauseHomeBtn));
        Button(pause, "Cancel Btn", typeof(DMUIPauseCancelBtn));

        GameObject exit = Panel(root, "Exit", 30, typeof(DMUIExitPanel));
        BlockerNode(exit, "Background");
        Label(exit, "Exit Confirm Desc", "Do you want to quit?");
        Button(exit, "Exit Btn", typeof(DMUIExitBtn));
        Button(exit, "Cancel Btn", typeof(DMUIExitCancelBtn));

        GameObject alert = Panel(root, "Alert", 40, typeof(DMUIAlertPanel));
        // The alert's blocker is also a click target through DMUIAlertBgBtn, using the collider
        // BlockerNode added.
        BlockerNode(alert, "Background Btn").AddComponent<DMUIAlertBgBtn>();
        Label(alert, "Title Label", "");
        Label(alert, "Contents Label", "");

        GameObject loading = Panel(root, "Loading", 50, typeof(DMUIStartDelayPanel));
        BlockerNode(loading, "Background");
        Label(loading, "Loading", "Loading...");

        // Set last, so this blocker sits at 99, over every widget whose nearest panel is the root,
        // all of which are built at 65 or less. It covers them only while it is active and
        // visible.
        depth = 100;
        BlockerNode(root, "Click Prevent").AddComponent<DMUIClickPrevent>();
    }

    /// <summary>
    /// Registers the play and home object prefabs, each a named object with its script and a
    /// SpriteRenderer. It then builds the three UI prefabs with the same helpers, at depth 55 for
    /// the shop items and 65 for the credit item, one step above the Shop at 50 and the Credit at
    /// 60.
    /// </summary>
    static void RegisterPrefabs()
    {
        Prefab("Prefab/2D/Play/Block Obj", typeof(DMPlayBlockObj));
        Prefab("Prefab/2D/Play/NPC Fixed On Block Obj", typeof(DMPlayNPCFixedOnBlockObj));
        Prefab("Prefab/2D/Play/NPC Sky Obj", typeof(DMPlayNPCSkyObj));
        Prefab("Prefab/2D/Home/Cloud", typeof(DMHomeNPCCloud));
        Prefab("Prefab/2D/Home/Car", typeof(DMHomeNPCCar));
        Prefab("Prefab/2D/Home/Bird", typeof(DMHomeNPCBird));
        Prefab("Prefab/2D/Home/Fixed Back Obj", typeof(DMHomeNPCFixedBackObj));
        Prefab("Prefab/2D/Home/Fixed Front Obj", typeof(DMHomeNPCFixedFrontObj));
        Prefab("Prefab/2D/Home/Enemy", typeof(DMHomeNPCEnemy));

        depth = 55;
        GameObject removeAds = Node(null, "Shop Remove Ads Item", typeof(DMUIShopRemoveAdItem), typeof(UIWidget));
        Sprite(removeAds, "Background", "button");
        Label(removeAds, "Title", "Remove ads");
        Label(Button(removeAds, "Restore Btn", typeof(DMUIShopRemoveAdRestoreItem)), "Label", "Restore");
        GameObject buy = Button(removeAds, "Buy Btn", typeof(DMUIShopRemoveAdBuyItem));
        Label(buy, "Buy", "Buy");
        Label(buy, "Price", "");
        Resources.Register("Prefab/UI/Shop Remove Ads Item", removeAds);

        GameObject shopItem = Node(null, "Shop Item", typeof(DMUIShopItem), typeof(UIWidget));
        Sprite(shopItem, "Background", "button");
        Label(shopItem, "Title", "");
        GameObject amount = Sprite(shopItem, "Amount", "button");
        Sprite(amount, "Icon", null);
        Sprite(amount, "Line", "button");
        Label(amount, "Before", "");
        Label(amount, "New", "");
        Label(Button(shopItem, "Price Btn", typeof(DMUIShopPriceBtn)), "Label", "");
        Resources.Register("Prefab/UI/Shop Item", shopItem);

        depth = 65;
        GameObject houseAD = Button(null, "Credit House AD Item", typeof(DMUICreditHouseADItem));
        Node(houseAD, "Icon", typeof(UITexture));
        Label(houseAD, "Title", "");
        Label(houseAD, "Desc", "");
        Resources.Register("Prefab/UI/Credit House AD Item", houseAD);
    }

    /// <summary>The shared atlas and its SD, HD and UHD variants, each listing the placeholder sprites with their sizes.</summary>
    static void RegisterAtlases()
    {
        // Every texture under Texture/UI/Atlas becomes one sprite entry with its name and pixel
        // size. If none are found, each atlas gets an empty list.
        Texture2D[] textures = Resources.LoadAll<Texture2D>("Texture/UI/Atlas");
        // All four atlases get identical sprite lists; only the registered path differs, for
        // example Texture/UI/ui_HD.
        foreach (string name in new[] { "ui", "ui_SD", "ui_HD", "ui_UHD" })
        {
            var atlas = new GameObject(name).AddComponent<UIAtlas>();
            atlas.spriteList = textures.Select(t => new UISpriteData { name = t.name, width = t.width, height = t.height }).ToList();
            Resources.Register("Texture/UI/" + name, atlas.gameObject);
        }
    }

    /// <summary>
    /// The object is named after the last path segment, so Prefab/2D/Home/Car gives Car. A path
    /// with no slash gives LastIndexOf -1, and the whole path becomes the name.
    /// </summary>
    static void Prefab(string path, Type script)
    {
        GameObject go = Node(null, path.Substring(path.LastIndexOf('/') + 1), script, typeof(SpriteRenderer));
        Resources.Register(path, go);
    }

    /// <summary>
    /// Creates a named object under parent, or at the scene root when parent is null, and adds the
    /// components in the given order. Each UIWidget among them takes depth at the moment it is
    /// added, so later changes to depth leave it unchanged.
    /// </summary>
    static GameObject Node(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        foreach (Type type in components)
        {
            Component c = go.AddComponent(type);
            if (c is UIWidget w) w.depth = depth;
        }
        return go;
    }
    /// <summary>
    /// Adds the script plus a UIPanel whose depth is set explicitly; that depth is the value
    /// Session.Above compares first.
    /// </summary>
    static GameObject Panel(GameObject parent, string name, int panelDepth, Type script)
    {
        GameObject go = Node(parent, name, script, typeof(UIPanel));
        go.GetComponent<UIPanel>().depth = panelDepth;
        return go;
    }
    static GameObject Label(GameObject parent, string name, string text)
    {
        GameObject go = Node(parent, name, typeof(UILabel));
        go.GetComponent<UILabel>().text = text;
        return go;
    }
    /// <summary>
    /// Every sprite uses the ui atlas rather than a resolution variant. spriteName may be null, as
    /// for the shop item's Icon.
    /// </summary>
    static GameObject Sprite(GameObject parent, string name, string spriteName)
    {
        GameObject go = Node(parent, name, typeof(UISprite));
        var sprite = go.GetComponent<UISprite>();
        sprite.atlas = Resources.Load<UIAtlas>("Texture/UI/ui");
        sprite.spriteName = spriteName;
        return go;
    }
    /// <summary>
    /// A button is a button sprite, a BoxCollider so Session.Click counts it as clickable, and the
    /// script that receives the press and click messages.
    /// </summary>
    static GameObject Button(GameObject parent, string name, Type script)
    {
        GameObject go = Sprite(parent, name, "button");
        go.AddComponent<BoxCollider>();
        go.AddComponent(script);
        return go;
    }
    static GameObject BlockerNode(GameObject parent, string name)
    {
        // Lowering depth by one for this sprite alone puts the blocker under every widget its
        // group builds at the same depth, for example 49 under the shop's close button at 50.
        // Restoring it afterwards keeps later siblings at 50.
        depth--;
        GameObject go = Sprite(parent, name, "button");
        depth++;
        go.AddComponent<BoxCollider>();
        // With this tag, Session.Click treats the collider as covering any lower-ranked clickable
        // object while the blocker is active and visible.
        go.tag = Blocker;
        return go;
    }
}
