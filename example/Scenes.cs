/*
 * Builds the two scenes in code for the host. Game makes each screen a root object whose children
 * are sprites, labels and buttons, and each button sends its message by name to the UiManager
 * object. That object gets its UiManager component only after all screens exist, and is then
 * handed the screen roots. The camera, player, bottom buttons, panels, shop and SDK are wired to
 * each other through public fields. Make, Sprite, Label and Button place each child relative to
 * its parent, and Panel adds a PanelMannger for each dialog.
 */
using UnityEngine;

/// <summary>
/// The scenes, built in code as Unity would load them: every object, tag and field that the scripts
/// look up, and the buttons wired to the methods that the scripts offer for them. Screen 640x960,
/// origin bottom left. The sizes are placeholders, chosen so that a paratrooper dropped over the
/// island lands on it and one dropped beside it falls.
/// </summary>
public static class Scenes
{
    /// <summary>The island sprites' sizes by sprite id, smaller along narrowland's chain 3, 4, 12, 11, 13, 8, 5, 7, 10, 9, 0.</summary>
    static readonly float[] islandWidths = { 50, 0, 0, 240, 220, 120, 0, 100, 140, 60, 80, 180, 200, 160 };

    public static void Game()
    {
        // The camera sits at 320,480, the centre of the 640x960 screen.
        var camera = Make("Main Camera", null, 320, 480);
        camera.AddComponent<Camera>();
        camera.AddComponent<tk2dCamera>();
        camera.AddComponent<CameraController>();
        // Created bare here so that buttons and the player can target it; its UiManager component
        // is added near the end.
        var ui = new GameObject("UiManager");
        // One AudioSource on its own object, shared by all three bottom buttons and given to the
        // MusicManager as Btn.
        var walk = new GameObject("walk").AddComponent<AudioSource>();
        walk.clip = new AudioClip { name = "walk" };

        // Built before the UiManager, so that these start before it hides them.
        var gaming = Make("Gaming", null, 0, 0);
        var background = Sprite("bg_game", gaming, 320, 480, 14, "bg_game");
        Sprite("cloud_0", background.gameObject, 0, 80, 20, "cloud_0");
        // World positions add up through parents: cloud_1's 700,80 plus bg_game's 320,480 plus
        // Gaming's 0,0 puts it at 1020,560.
        Sprite("cloud_1", background.gameObject, 700, 80, 21, "cloud_1");
        var island = Sprite("island", gaming, 320, 210, 3, "island");
        island.sizes = new Vector3[islandWidths.Length];
        // One size per sprite id, each 300 high with its width from islandWidths, so the sprite id
        // indexes its own entry.
        for (int i = 0; i < islandWidths.Length; i++) island.sizes[i] = new Vector3(islandWidths[i], 300, 0);
        // The renderer starts at entry 3, matching the sprite id the island was given.
        island.gameObject.AddComponent<Renderer>().size = island.sizes[3];
        island.gameObject.AddComponent<BoxCollider>();
        var wind = Make("bg_wind", gaming, 320, 1200, "bg_wind");
        Sprite("wind_arrow", wind, -100, 0, 2, "wind_arrow");
        Label("count", wind, 0, 0, "count");
        Label("minter", wind, 100, 0, "minter");
        Sprite("ready", gaming, 320, 480, 16, "ready");
        var pause = Button("pause", gaming, 600, 920, ui, "Plausin");
        // Only the sprite is disabled; the object stays active with its collider.
        Button("zuobi", gaming, 40, 920, ui, "zuobi").GetComponent<tk2dSprite>().enabled = false;
        var man = Sprite("paratrooper", gaming, 320, 758, 0).gameObject;
        // This 40x60 box is the player's collider.
        man.AddComponent<BoxCollider>().size = new Vector3(40, 60, 0);
        man.AddComponent<AudioSource>();
        man.AddComponent<tk2dSpriteAnimator>();
        var charactor = man.AddComponent<Charactor>();
        charactor.target = ui;
        charactor.menu = pause.GetComponent<tk2dButton>();
        var buttons = new ButtonManager[3];
        string[] sides = { "btn_left", "btn_mid", "btn_right" };
        for (int i = 0; i < 3; i++)
        {
            // Buttons sit at x 80, 320 and 560 along the bottom; the middle one uses sprite 10 and
            // the sides 9, and each is tagged with its own name.
            var button = Sprite(sides[i], gaming, 80 + 240 * i, 60, i == 1 ? 10 : 9, sides[i]).gameObject;
            button.AddComponent<BoxCollider>().size = new Vector3(120, 100, 0);
            buttons[i] = button.AddComponent<ButtonManager>();
            buttons[i].walk = walk;
        }

        // Plaus and the screens after it are root objects, not children of Gaming, so deactivating
        // Gaming leaves their own active state as it is.
        var plaus = Make("Plaus", null, 320, 1400);
        Button("resume", plaus, -100, 0, ui, "Plausout");
        Button("menu", plaus, 100, 0, ui, "Logout");
        var over = Make("Over", null, 320, 480);
        Label("score", over, 0, 100, "score");
        Label("nnn", over, 0, 50, "nnn");
        Label("num", over, 0, 100, "num");
        // lab_fail and lab_record share one spot and get their fixed texts here.
        Label("lab_fail", over, 0, 200, "lab_fail").text = "fail";
        Label("lab_record", over, 0, 200, "lab_record").text = "new record";
        Button("again", over, -100, -200, ui, "Login");
        Button("over_menu", over, 100, -200, ui, "Logout");
        var rank = Make("Rank", null, 320, 480);
        var ranks = rank.AddComponent<RankManager>();
        var slots = new tk2dTextMesh[10];
        // Ten labels 60 apart, from No_1 at 300 down to No_10 at -240 relative to Rank, which puts
        // them at world y 780 to 240.
        for (int i = 0; i < 10; i++) slots[i] = Label("No_" + (i + 1), rank, 0, 300 - 60 * i);
        ranks.No_1 = slots[0]; ranks.No_2 = slots[1]; ranks.No_3 = slots[2]; ranks.No_4 = slots[3]; ranks.No_5 = slots[4];
        ranks.No_6 = slots[5]; ranks.No_7 = slots[6]; ranks.No_8 = slots[7]; ranks.No_9 = slots[8]; ranks.No_10 = slots[9];
        Button("back", rank, 0, -400, ui, "Rankout");
        var clear = Make("Clear", null, 320, 480);
        Button("clear_btn", clear, 0, -200, ui, "Logout").tag = "clear_btn";
        var help = Make("Help", null, 320, 480);
        Sprite("help", help, 0, 0, 1);
        var title = Make("Start_", null, 320, 480);
        string[] names = { "start", "ranking", "more", "about", "share", "feedback", "activate" };
        string[] methods = { "Login", "Rankin", "GoMoreGame", "GoAbout", "fenxiang", "mail", "Pay" };
        // names and methods pair by index, so start sends Login, ranking sends Rankin and so on
        // down the column from y 200 in steps of 80; both arrays hold seven entries.
        for (int i = 0; i < names.Length; i++) Button(names[i], title, 0, 200 - 80 * i, ui, methods[i]);
        var voice = Button("voice", title, 250, 420, null, "client");
        // Retargeted at itself, the voice button sends client to its own MusicManager rather than
        // to the UiManager.
        voice.GetComponent<tk2dButton>().targetObject = voice;
        voice.GetComponent<tk2dSprite>().spriteId = 3;
        var music = voice.AddComponent<MusicManager>();
        music.target = ui;
        music.Char = man.GetComponent<AudioSource>();
        music.Btn = walk;

        // Each dialog gets a PanelMannger object named with Panel and a shown part named without
        // it; the Jihuo and About dialogs have only a yes button.
        Panel("FuhuoPanel", "fuhuo_yes", "GoFuhuo", "fuhuo_no", "NoFuhuo", ui);
        Panel("PassPanel", "pass_yes", "Passing", "pass_no", "NoPass", ui);
        Panel("JihuoPanel", "jihuo_yes", "Paying", null, null, ui);
        Panel("AboutPanel", "about_close", "NoAbout", null, null, ui);
        // The overlay starts as fully transparent black at the screen centre.
        var loading = Sprite("Loading", null, 320, 480, 0, "Loading");
        loading.color = new Color(0, 0, 0, 0);
        loading.gameObject.AddComponent<Loading>();

        var manager = ui.AddComponent<UiManager>();
        manager.Gaming = gaming;
        manager.Over = over;
        manager.Plaus = plaus;
        manager.Rank = rank;
        manager.Start_ = title;
        manager.Clear = clear;
        manager.Help = help;
        manager.Musicmanager_0 = new GameObject("Musicmanager_0").AddComponent<AudioSource>();
        // The two music sources play at half and a quarter volume.
        manager.Musicmanager_0.volume = 0.5f;
        manager.Musicmanager_1 = new GameObject("Musicmanager_1").AddComponent<AudioSource>();
        manager.Musicmanager_1.volume = 0.25f;
        var shop = new GameObject("ShopManager").AddComponent<ShopManager>();
        shop.UiManager = manager;
        shop.Charactor = charactor;
        shop.ButtonLeft = buttons[0];
        shop.ButtonMid = buttons[1];
        shop.ButtonRight = buttons[2];
        // The SDK object comes last and gets a 64x64 share image.
        SDK().shareimg = new Texture2D(64, 64);
    }

    /// <summary>The SDK's demo scene: EasySDK and its GUI buttons.</summary>
    public static void Demo()
    {
        SDK();
        new GameObject("Demo").AddComponent<Demo>();
    }

    static EasySDK SDK()
    {
        // The name EasySDK matters: the Android stub's share answer finds its target by this name.
        // The object is also its own callback object.
        var sdk = new GameObject("EasySDK").AddComponent<EasySDK>();
        sdk.eCallBackGameObjecy = sdk.gameObject;
        return sdk;
    }

    static void Panel(string name, string yes, string yesMethod, string no, string noMethod, GameObject ui)
    {
        var panel = new GameObject(name).AddComponent<PanelMannger>();
        // For FuhuoPanel the shown part is named Fuhuo and sits at the centre; PanelMannger
        // registers it under FuhuoPanel and hides it in Awake.
        panel.mainPanel = Make(name.Replace("Panel", ""), null, 320, 480);
        Button(yes, panel.mainPanel, -100, 0, ui, yesMethod);
        // A null no leaves the dialog with its yes button alone.
        if (no != null) Button(no, panel.mainPanel, 100, 0, ui, noMethod);
    }

    static GameObject Make(string name, GameObject parent, float x, float y, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // A null parent makes a root object.
        go.transform.parent = parent?.transform;
        // The position is relative to the parent; the engine adds the parents' positions to get
        // the world position.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static tk2dSprite Sprite(string name, GameObject parent, float x, float y, int id, string tag = "Untagged")
    {
        var sprite = Make(name, parent, x, y, tag).AddComponent<tk2dSprite>();
        sprite.spriteId = id;
        return sprite;
    }

    static tk2dTextMesh Label(string name, GameObject parent, float x, float y, string tag = "Untagged")
    {
        return Make(name, parent, x, y, tag).AddComponent<tk2dTextMesh>();
    }

    static GameObject Button(string name, GameObject parent, float x, float y, GameObject target, string message)
    {
        // Every button uses sprite 0 and a 160x60 box, and it is pressed through that collider.
        var button = Sprite(name, parent, x, y, 0).gameObject;
        button.AddComponent<BoxCollider>().size = new Vector3(160, 60, 0);
        var tk = button.AddComponent<tk2dButton>();
        tk.targetObject = target;
        // The tk2dButton sends this method name to the target object.
        tk.messageName = message;
        return button;
    }
}
