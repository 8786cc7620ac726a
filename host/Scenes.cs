// The game's two scenes and their prefabs, built in code as the Unity editor's scene and prefab files would hold
// them: scene 0 (the game object and the splash), scene 1 (the UI, the runners, the level, cameras and helpers).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes {
    /// <summary>
    /// Index order of the role meshes and materials given to Me_Player: one of each per role, named
    /// after it.
    /// </summary>
    static readonly string[] Roles = { "Rabbit", "Cat", "Dog", "Panda" };

    // Block cells as (world column 0-9, row 0-19 of the block) pairs: obstacles, then the coin, then the slow item.
    // Layout 0 is the first block's: up the start lane (column 4) a coin at z 3.5, a slow item at 6.5, a wall at 12.5.
    static readonly int[][] Layouts = {
        new[] { 4, 12, 4, 3, 4, 6 },
        new[] { 2, 5, 7, 14, 2, 12, 8, 9 },
        new[] { 6, 3, 1, 11, 8, 17, 6, 8, 1, 4 },
        new[] { 0, 8, 9, 8, 3, 15, 5, 2, 9, 12 },
    };

    /// <summary>
    /// Index 0 builds the splash scene; every other index, not only 1, builds the game scene.
    /// </summary>
    public static void Build(int index) {
        if(index == 0) {
            BuildLoading();
        } else {
            BuildGame();
        }
    }

    static void BuildLoading() {
        Obj("Game", null, typeof(Game), typeof(Utilities), typeof(SDKInteractive));
        var loading = Obj("UILoading", null).AddComponent<UILoading>();
        loading.tips = Hide(Obj("tips", loading.transform));
        loading.jalvanexLogo = Img("logo", loading.transform);
        loading.UninstInfo = Txt("txtInfo", loading.transform, "");
    }

    static void BuildGame() {
        BuildUI();
        var gua = Obj("playerGuadian", null, typeof(Animator), typeof(PlayerGuaScripts));
        // The guardian stands at the centre of lane 4, row 0; the player is its child at the local
        // origin, so it starts there too, and the chaser at z -3.5 stands four cells behind on the
        // same lane.
        gua.transform.position = new Vector3(4.5f, 0, 0.5f);
        var player = Obj("Player", gua.transform, typeof(MeshFilter), typeof(MeshRenderer), typeof(Rigidbody), typeof(BoxCollider));
        player.tag = "Player";
        var me = player.AddComponent<Me_Player>();
        me.playModels = Roles.Select(r => new Mesh { name = r }).ToArray();
        me.playMaterials = Roles.Select(r => new Material(Shader.Find("Standard")) { name = r }).ToArray();
        var chaser = Obj("Pursuit", null, typeof(Rigidbody), typeof(BoxCollider), typeof(pursuitScript));
        chaser.tag = "Pursuit";
        chaser.transform.position = new Vector3(4.5f, 0, -3.5f);

        // One track tile fills every track, floor and tree slot of all ten blocks. Built with no
        // parent, Cell puts it at (-4.5, 0, -9.5) as a trigger tagged trackDefult.
        GameObject tile = Engine.MakePrefab(() => Cell("track", "trackDefult", null, 0, 0, true));
        // Ten block prefabs in order, BlockPrefab(0) to BlockPrefab(9); BlockPrefab picks the
        // layout and row shift from the index.
        Obj("BlockManager", null).AddComponent<BlockManager>().m_block = Enumerable.Range(0, 10).Select(n => BlockPrefab(n, tile)).ToArray();
        // Five more prefabs, each with a Block component and a child with a mesh, registered as
        // the resources Prefabs/Block0 to Prefabs/Block4, the paths ObjectPool.Spawn loads for the
        // names Block0 to Block4.
        for(int i = 0; i < 5; i++) {
            Engine.AddResource("Prefabs/Block" + i, Engine.MakePrefab(() => {
                var block = Obj("Block" + i, null, typeof(Block));
                Obj("cube", block.transform, typeof(MeshFilter), typeof(MeshRenderer));
                return block;
            }));
        }

        // Tagged MainCamera so Camera.main returns it; it starts at (5, 12, -8), 50 degrees down,
        // with a 30 degree field of view.
        var cam = Obj("Main Camera", null, typeof(Camera), typeof(cameraScript), typeof(figerEvent));
        cam.tag = "MainCamera";
        cam.GetComponent<Camera>().fieldOfView = 30;
        cam.transform.position = new Vector3(5, 12, -8);
        cam.transform.eulerAngles = new Vector3(50, 0, 0);
        Obj("touch", null, typeof(touch));
        Obj("Spawner", null).AddComponent<Spawner>().m_itemMgr = Obj("ItemManager", null, typeof(ItemManager)).transform;
        // A second camera, untagged, above the track at (5, 20, 0) looking straight down.
        var light = Obj("Camera", null, typeof(Camera));
        light.transform.position = new Vector3(5, 20, 0);
        light.transform.eulerAngles = new Vector3(90, 0, 0);
        var cube = Obj("ProjectorCube", null);
        cube.AddComponent<Projector>().material = new Material(Shader.Find("Projector/Shadow"));
        cube.AddComponent<test>().CharactorList = new List<Transform> { player.transform };
    }

    /// <summary>
    /// Everything sits under one root tagged UI that carries Notification and UICanvas; of the
    /// screens made with Panel, only Start and Run begin active.
    /// </summary>
    static void BuildUI() {
        var ui = Obj("UI", null);
        ui.tag = "UI";
        Transform t = ui.transform;
        var n = ui.AddComponent<Notification>();
        var canvas = ui.AddComponent<UICanvas>();

        var start = Panel<UIStart>("Start", t, true);
        start.imgLogo = Img("logo", start.transform);
        start.txt_Info = Txt("txtInfo", start.transform, "").gameObject;
        start.imgBtnStart = Btn("btnStart", start.transform, n.OnClickStart).GetComponent<Image>();
        Btn("btnGuide", start.transform, n.OnClickStartGuide);

        var run = Panel<UIRun>("Run", t, true);
        run.texScore = Txt("txtScore", run.transform, "0");
        run.texCoin = Txt("txtCoin", run.transform, "0");
        Btn("btnPause", run.transform, n.OnClickPause);

        var pause = Panel<UIPause>("Pause", t);
        Btn("btnResume", pause.transform, n.OnClickResume);
        // The pause panel's sound button runs pause.controlSound, and the same Button is handed to
        // Notification as but_sound.
        pause.but_sound = Btn("btnSound", pause.transform, pause.controlSound).gameObject;
        n.but_sound = pause.but_sound.GetComponent<Button>();

        BuildEnd(Panel<UIEnd>("End", t), n);

        var shop = Panel<UIShop>("Shop", t);
        shop.mask = Img("mask", shop.transform);
        shop.imgBox = Img("bg", shop.transform);
        shop.texCoin = Txt("txtCoin", shop.transform, "0");
        shop.box = Obj("box", shop.transform).transform;
        for(int i = 1; i <= 3; i++) {
            // A copy per pass: the lambdas would otherwise share the loop variable and all buy
            // pack 4, its value after the loop; with it, btnBuy1 to btnBuy3 buy packs 1 to 3.
            int pack = i;
            Btn("btnBuy" + i, shop.box, () => shop.OnClickBuy(pack));
        }
        shop.imgBtnBack = Btn("btnBack", shop.transform, n.OnClickShopBack).GetComponent<Image>();
        shop.imgBtnRestore = Btn("btnRestore", shop.transform, n.OnClickRestore).GetComponent<Image>();
        shop.switchPay = Hide(Obj("switchPay", shop.transform));
        shop.txt_AdTiP = Txt("txtTip", shop.switchPay.transform, "");
        shop.m_colMask = new Color(0, 0, 0, .5f);

        var role = Panel<UIRole>("Role", t);
        role.roleBox = Obj("box", role.transform).transform;
        // The role template is a Button with no listener and starts hidden; UIRole copies it per
        // role, shows the copies and adds each copy's listener.
        role.roleItem = Hide(Btn("roleItem", role.transform, null).gameObject);
        Btn("btnUnlock", role.transform, n.OnClickUnlock);
        Btn("btnBack", role.transform, n.OnClickRoleBack);

        var unlock = Panel<UIUnlock>("Unlock", t);
        unlock.m_mask = Img("mask", unlock.transform);
        unlock.transBtnNewRole = Img("newRole", unlock.transform).transform;
        unlock.transBtnPlay = Btn("btnPlay", unlock.transform, n.OnClickUnlockGet).transform;

        var sign = Panel<UISign>("SignIn", t);
        sign.box = Obj("box", sign.transform);
        sign.img_Signs = Enumerable.Range(1, 7).Select(d => Img("day" + d, sign.box.transform).gameObject).ToArray();
        sign.btn_get = Btn("btnGet", sign.transform, null);
        sign.txt_timer = Txt("txtTimer", sign.transform, "");
        Btn("btnBack", sign.transform, sign.OnClickBack);
        sign.showVideoPlaneMask = Hide(Obj("videoMask", sign.transform));
        sign.img_videoPlane = Img("plane", sign.showVideoPlaneMask.transform).gameObject;
        Btn("btnOk", sign.showVideoPlaneMask.transform, sign.DoubleGetSign);
        Btn("btnClose", sign.showVideoPlaneMask.transform, sign.CloseVideoPlane);

        var setting = Panel<UISetting>("Setting", t);
        Btn("btnAboutUs", setting.transform, setting.OnClickAboutUs);
        Btn("btnRedeemCode", setting.transform, setting.OnClickRedeemCode);
        Btn("btnBack", setting.transform, setting.OnClickBack);

        var redeem = Panel<UIRedeemCode>("RedeemCode", t);
        redeem.input = Obj("input", redeem.transform).AddComponent<InputField>();
        Btn("btnOk", redeem.transform, redeem.OnClickOk);
        Btn("btnBack", redeem.transform, redeem.OnClickBack);

        var about = Panel<UIAboutUs>("AboutUs", t);
        about.plane = Img("plane", about.transform).gameObject;
        about.txt_versionName = Txt("txtVersion", about.transform, "");
        Btn("btnBack", about.transform, about.OnClickBack);

        var comment = Panel<UIGoodComment>("GoodComment", t);
        comment.plane = Img("plane", comment.transform).gameObject;
        comment.box = Obj("box", comment.transform);
        comment.tog_types = new GameObject[5];
        comment.img_light = new GameObject[5];
        for(int i = 0; i < 5; i++) {
            // Copied for the same reason as pack above: btnStar1 to btnStar5 pass 1 to 5, each
            // with a light image child kept at the same index.
            int stars = i + 1;
            comment.tog_types[i] = Btn("btnStar" + stars, comment.box.transform, () => comment.OnClickStar(stars)).gameObject;
            comment.img_light[i] = Img("light", comment.tog_types[i].transform).gameObject;
        }
        Btn("btnOk", comment.transform, comment.OnClickOk);
        Btn("btnClose", comment.transform, comment.OnClickClose);

        // The guide plane starts hidden, and its start button calls the same handler as the Start
        // panel's.
        canvas.guidePlane = Hide(Obj("Guide", t));
        Btn("btnStart", canvas.guidePlane.transform, n.OnClickStart);
        canvas.shareAwardTipsPlane = Hide(Obj("ShareAward", t));
        Btn("btnClose", canvas.shareAwardTipsPlane.transform, canvas.CloseAwardTips);
        // Serialize sets GetResAnim's private fields resItem, img_resIcon, txt_renCount and
        // txt_tipsInfo to the item, the coin icon and the two texts, as the editor would from a
        // prefab file.
        canvas.tipsAnimPre = Engine.MakePrefab(() => {
            var tips = Obj("tips", null);
            var item = Obj("resItem", tips.transform);
            var icon = Img("icon", item.transform);
            icon.sprite = Resources.Load<Sprite>("Res/img_coin");
            Serialize(tips.AddComponent<GetResAnim>(), "resItem", item, "img_resIcon", icon,
                "txt_renCount", Txt("txtCount", item.transform, ""), "txt_tipsInfo", Txt("txtInfo", tips.transform, ""));
            return tips;
        });

        // The Test row is made with Obj, not Panel, so it stays active; its four buttons call
        // Notification handlers directly.
        var testButtons = Obj("Test", t).transform;
        Btn("btnAddScore", testButtons, n.OnClickAddScore);
        Btn("btnAddCoin", testButtons, n.OnClickAddCoin);
        Btn("btnAddBlock", testButtons, n.OnClickAddBlock);
        Btn("btnRestart", testButtons, n.OnClickRestart);
    }

    /// <summary>
    /// Fills the End panel's fields; the video button and its text live under videoPlane, and the
    /// gift item sits two levels down, under Pane_2, with its coin image hidden.
    /// </summary>
    static void BuildEnd(UIEnd end, Notification n) {
        Transform t = end.transform;
        end.mask = Img("mask", t);
        end.texScore = Txt("txtScore", t, "0");
        end.texHiScore = Txt("txtHiScore", t, "");
        end.transCoin = Img("coin", t).transform;
        end.texCoin = Txt("txtCoin", t, "0");
        end.imgBtnRestart = Btn("btnRestart", t, n.OnClickRestart).GetComponent<Image>();
        end.imgBtnSound = Btn("btnSound", t, n.OnClickSound).GetComponent<Image>();
        end.imgBtnShare = Btn("btnShare", t, n.OnClickShare).GetComponent<Image>();
        end.imgBtnRate = Btn("btnRate", t, n.OnClickRate).GetComponent<Image>();
        end.imgBtnRank = Btn("btnRank", t, n.OnClickRank).GetComponent<Image>();
        end.imgBtnNoAd = Btn("btnNoAd", t, n.OnClickNoAd).GetComponent<Image>();
        end.imgBtnRole = Btn("btnRole", t, n.OnClickRole).GetComponent<Image>();
        Btn("btnShop", t, n.OnClickShop);
        end.videoPlane = Obj("videoPlane", t);
        end.btn_video = Btn("btnVideo", end.videoPlane.transform, end.OnClickVideo);
        end.imgBtnVideo = end.btn_video.GetComponent<Image>();
        end.texVideo = Txt("txtVideo", end.videoPlane.transform, "");
        var gift = Obj("gift_item", Obj("Pane_2", t).transform).AddComponent<UIGift>();
        gift.imgBtnGift = Btn("btnGift", gift.transform, n.OnClickGift).GetComponent<Image>();
        gift.texGift = Txt("txtGift", gift.transform, "");
        gift.image_coin = Hide(Img("coin", gift.transform).gameObject);
    }

    /// <summary>
    /// A block prefab: the grid of BlockScript with its obstacles (tagged Floor_no), a coin and a slow item.
    /// </summary>
    static GameObject BlockPrefab(int n, GameObject tile) {
        return Engine.MakePrefab(() => {
            var root = Obj("Block" + n, null);
            root.tag = "blockTag";
            var script = root.AddComponent<BlockScript>();
            script.track_defult = script.track_left = script.track_right = script.track_up = script.track_down = tile;
            script.floor = script.floor_2 = script.tree = tile;
            // Block 0 always gets layout 0; later blocks cycle layouts 2, 3, 1 for n mod 3 = 1, 2,
            // 0, so block 3 uses layout 1 and block 4 layout 2.
            int[] cells = Layouts[n == 0 ? 0 : 1 + n % 3];
            // Index of the coin pair, since the last four numbers are the coin's and the slow
            // item's pairs. Layout 1 has eight numbers, so coin is 4: pairs 0 and 2 are solid
            // obstacles, pair 4 the coin, pair 6 the slow item.
            int coin = cells.Length - 4;
            for(int i = 0; i < cells.Length; i += 2) {
                // Rows shift by the block index and wrap at 20: block 3 moves layout 1's obstacle
                // at row 5 to 8, and block 9 moves its wall at 14 to 23 - 20 = 3.
                int col = cells[i], row = (cells[i + 1] + n) % 20;
                if(i < coin) {
                    Cell("obstacle", "Floor_no", root.transform, col, row, false);
                } else if(i == coin) {
                    Cell("coin", "Coin", root.transform, col, row, true).AddComponent<coinScript>();
                } else {
                    Cell("slow", "ReduceSpeed", root.transform, col, row, true);
                }
            }
            return root;
        });
    }

    /// <summary>
    /// An object with a box collider at the centre of a cell; a block root stands at x 5 and 10 rows past its grid's start.
    /// </summary>
    static GameObject Cell(string name, string tag, Transform block, int col, int row, bool trigger) {
        var go = Obj(name, block);
        go.tag = tag;
        // Column c sits at local x c - 4.5 and row r at z r - 9.5, so with the root at x 5, column
        // 4 lands at world x 4.5 and row 3 at 3.5 past the grid's start.
        go.transform.localPosition = new Vector3(col - 4.5f, 0, row - 9.5f);
        go.AddComponent<BoxCollider>().isTrigger = trigger;
        return go;
    }

    static GameObject Obj(string name, Transform parent, params Type[] components) {
        var go = new GameObject(name);
        if(parent != null) {
            // worldPositionStays is false, so the object keeps its default local position,
            // rotation and scale under the parent; a null parent leaves it at the scene root.
            go.transform.SetParent(parent, false);
        }
        foreach(Type type in components) {
            go.AddComponent(type);
        }
        return go;
    }

    static GameObject Hide(GameObject go) {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The active state is set before the component is added; as in Unity, a component added to an
    /// inactive object waits for its Awake until the object is first activated.
    /// </summary>
    static T Panel<T>(string name, Transform parent, bool active = false) where T : Component {
        var go = Obj(name, parent);
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    static Image Img(string name, Transform parent) {
        return Obj(name, parent).AddComponent<Image>();
    }

    static Text Txt(string name, Transform parent, string text) {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Every button gets an Image, which callers fetch with GetComponent&lt;Image&gt;(); a null
    /// onClick leaves the button with no listener, for callers that add their own.
    /// </summary>
    static Button Btn(string name, Transform parent, UnityAction onClick) {
        var b = Obj(name, parent, typeof(Image)).AddComponent<Button>();
        if(onClick != null) {
            b.onClick.AddListener(onClick);
        }
        return b;
    }

    /// <summary>
    /// Sets [SerializeField] private fields by name, as the engine's serialiser does.
    /// </summary>
    static void Serialize(Component c, params object[] namesAndValues) {
        // Arguments come in name, value pairs: GetField with Instance and NonPublic finds a
        // private field declared on the component's own type, and the value is assigned through
        // reflection, so it must suit the field's type.
        for(int i = 0; i < namesAndValues.Length; i += 2) {
            c.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, namesAndValues[i + 1]);
        }
    }
}
