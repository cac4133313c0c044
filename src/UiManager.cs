/*
 * Runs the menus, panels, sounds and level setup of a game in which the player lands on a moving
 * island under a wind that changes each level. Start resets state, builds fourteen wind rotations
 * and shows the start panel. Menu actions mostly set one pending flag and ask Loading to run, and
 * GameFinishLoad later acts on whichever flags are set. For each level, LevelChange picks a wind
 * count and a signed strength, writes their scaled product into Charactor.displacement, and
 * through narrowland may narrow the island and send it to a new x. Reup advances levels up to a
 * win at 50, and G_Over stores the score, best and a top-ten table in PlayerPrefs.
 */
using UnityEngine;
using System;

/// <summary>
/// A MonoBehaviour, so Unity calls Awake, then OnEnable, then Start. Awake already scales Help and
/// Start_, so those public panel references must be set before the scene runs.
/// </summary>
public class UiManager : MonoBehaviour
{
    /// <summary>
    /// Shows the current level number; Reup and PanleChange write to it.
    /// </summary>
    private tk2dTextMesh count_;
    /// <summary>
    /// Shows the minter value, which is the wind count last passed to decideminter.
    /// </summary>
    private tk2dTextMesh minter_;
    private GameObject wind_arrow;
    private GameObject bg_wind;
    private GameObject island;
	/// <summary>
	/// Current level, starting at 0. Reup raises it and treats 50 as a win. ranking also overwrites
	/// it while it shifts the top-ten table.
	/// </summary>
	public int level;
	int minter;
	/// <summary>
	/// Fourteen fixed arrow rotations filled by inteRota. decideR copies one of them into thisQua,
	/// and PanleChange applies thisQua to wind_arrow.
	/// </summary>
	Quaternion left;
	Quaternion left_up_10;
	Quaternion left_up_45;
	Quaternion left_up_80;
	Quaternion left_down_10;
	Quaternion left_down_80;
	Quaternion left_down_45;
	Quaternion right;
	Quaternion right_up_10;
	Quaternion right_up_45;
	Quaternion right_up_80;
	Quaternion right_down_10;
	Quaternion right_down_45;
	Quaternion right_down_80;
	Quaternion thisQua;
	
	BoxCollider collider;
	tk2dSprite land_sprite;
	tk2dSprite background;
	tk2dSprite ready;
    /// <summary>
    /// Island size taken from its render bounds. width sets the limits of the island's random
    /// target x and of its back-and-forth motion, and it also sizes the collider.
    /// </summary>
    float width;
    float heigt;
    /// <summary>
    /// Target x chosen in narrowland and used in LandReturn once the island has left the screen.
    /// </summary>
    float land_position;
    /// <summary>
    /// When true, Redown starts the island moving back and forth through ifMove and Repeat.
    /// </summary>
    bool move;
    tk2dSprite cloud_0;
    tk2dSprite cloud_1;
    tk2dSprite clear_btn;
    /// <summary>
    /// Static; while true, Update scrolls both clouds.
    /// </summary>
    public static bool clouding;
    /// <summary>
    /// ori is the starting colour of ready, and white is the same colour with alpha 0. turnwhire
    /// fades ready toward white, and trunblack fades clear_btn back toward ori.
    /// </summary>
    Color ori;
    Color white;
    bool turnwhire;
    bool trunblack;
    /// <summary>
    /// Set in go_2 when a round begins, and cleared by G_Over and by the gameout_ branch of
    /// GameFinishLoad.
    /// </summary>
    public static bool istart;
    public GameObject Gaming;
    public GameObject Over;
    public GameObject Plaus;
    public GameObject Rank;
    public GameObject Start_;
    public GameObject Clear;
    public GameObject Help;
    /// <summary>
    /// Pending requests that GameFinishLoad acts on and then clears. help is cleared there too,
    /// through helps().
    /// </summary>
    bool game_;
    bool gameout_;
    bool rank_;
    bool rankout_;
    bool help;
    bool helping;
    /// <summary>
    /// Set to true each time GameFinishLoad runs, and reset only by init.
    /// </summary>
    public static bool start;
    tk2dTextMesh score;
    tk2dTextMesh nnn;
    tk2dTextMesh num;
    GameObject lab_fail;
    GameObject lab_record;
    float best;
    /// <summary>
    /// Seconds the help panel has been shown. A tap counts only after 2 seconds.
    /// </summary>
    float time;
    /// <summary>
    /// Copy of the stored first-launch flag. While it is 0, Login opens help instead of starting
    /// the game.
    /// </summary>
    int first;
    /// <summary>
    /// Musicmanager_0 plays one-off effects and Musicmanager_1 plays looping music. Client mutes or
    /// restores both.
    /// </summary>
    public AudioSource Musicmanager_0;
    public AudioSource Musicmanager_1;
    AudioClip win;
    AudioClip stick;
    AudioClip clear;
    AudioClip _start;
    AudioClip bgm;
    AudioClip login;
    tk2dCamera mainCamera;
    /// <summary>
    /// Scale applied in decideminter. For example, a count of 10 at strength 1 gives 10 * 1 *
    /// 0.046875 = 0.46875.
    /// </summary>
    float DISPLACEMENT = 0.046875f;
    /// <summary>
    /// Equals 192. narrowland multiplies Charactor.displacement by it to get a pixel offset; the
    /// 0.46875 example above becomes 90.
    /// </summary>
    float TIMES = 8 * 24;
    void Awake()
    {
        // Each lookup needs an object with that tag in the scene; FindGameObjectWithTag returns
        // null when none exists, and the GetComponent call would then throw.
        count_ = GameObject.FindGameObjectWithTag("count").GetComponent<tk2dTextMesh>();
        minter_ = GameObject.FindGameObjectWithTag("minter").GetComponent<tk2dTextMesh>();
        wind_arrow = GameObject.FindGameObjectWithTag("wind_arrow");
        bg_wind = GameObject.FindGameObjectWithTag("bg_wind");
        island = GameObject.FindGameObjectWithTag("island");
        collider = island.GetComponent<BoxCollider>();
        land_sprite = island.GetComponent<tk2dSprite>();
        background = GameObject.FindGameObjectWithTag("bg_game").GetComponent<tk2dSprite>();
        ready = GameObject.FindGameObjectWithTag("ready").GetComponent<tk2dSprite>();
        cloud_0 = GameObject.FindGameObjectWithTag("cloud_0").GetComponent<tk2dSprite>();
        cloud_1 = GameObject.FindGameObjectWithTag("cloud_1").GetComponent<tk2dSprite>();
        clear_btn = GameObject.FindGameObjectWithTag("clear_btn").GetComponent<tk2dSprite>();
        score = GameObject.FindGameObjectWithTag("score").GetComponent<tk2dTextMesh>();
        nnn = GameObject.FindGameObjectWithTag("nnn").GetComponent<tk2dTextMesh>();
        num = GameObject.FindGameObjectWithTag("num").GetComponent<tk2dTextMesh>();
        lab_fail = GameObject.FindGameObjectWithTag("lab_fail");
        lab_record = GameObject.FindGameObjectWithTag("lab_record");
        // The clips are loaded by name from a Resources folder and cast to AudioClip.
        clear = (AudioClip)Resources.Load("clear");
        _start = (AudioClip)Resources.Load("start");
        bgm = (AudioClip)Resources.Load("bgm1");
        stick = (AudioClip)Resources.Load("stick");
        login = (AudioClip)Resources.Load("login");
        win = (AudioClip)Resources.Load("win");
        // Compares the screen with a 720x1136 reference. A taller screen stretches the two panels
        // vertically, and a wider one stretches them horizontally. For 1080x1920, 1.5 < 1.690, so
        // a = 1.690 / 1.5 ≈ 1.127 on y. For 1536x2048, 2.133 > 1.803, so b ≈ 1.183 on x.
        if (Screen.width / 720f < Screen.height / 1136f)
        {
            float a = (Screen.height / 1136f) / (Screen.width / 720f);
            Help.transform.localScale = new Vector3(1, a, 1);
            Start_.transform.localScale = new Vector3(1, a, 1);
        }
        else
        {
            float b = (Screen.width / 720f) / (Screen.height / 1136f);
            Help.transform.localScale = new Vector3(b, 1, 1);
            Start_.transform.localScale = new Vector3(b, 1, 1);
        }
    }
	void OnEnable ()
	{
		// Loading.GamePlaus is handled by GamePaus, so the pause sent from Plausin and the
		// slide-in of Plaus go through the same handler.
		GameEventManager.GameWin +=new GameEventManager.GameEvent(GameWin);
        GameEventManager.GameOver +=new GameEventManager.GameEvent(GameOver);
        GameEventManager.GamePass += new GameEventManager.GameEvent(GamePass);
		GameEventManager.GameStart +=new GameEventManager.GameEvent(GameStart);
		GameEventManager.GameRestart +=new GameEventManager.GameEvent(GameRestart);
        Loading.GameLoading +=new Loading.GameEvent(GameLoading);
        Loading.GameFinishLoad +=new Loading.GameEvent(GameFinishLoad);
        Loading.GamePlaus += new Loading.GameEvent(GamePaus);
        Loading.GameReturn += new Loading.GameEvent(GameReturn);
	}

	void OnDisable ()
	{
		// Removing a freshly made delegate works because C# delegates compare equal by target and
		// method, so each handler added in OnEnable is taken off again here.
		GameEventManager.GameWin -= new GameEventManager.GameEvent(GameWin);
        GameEventManager.GameOver -= new GameEventManager.GameEvent(GameOver);
        GameEventManager.GamePass -= new GameEventManager.GameEvent(GamePass);
        GameEventManager.GamePaus -= new GameEventManager.GameEvent(GamePaus);
        GameEventManager.GameStart -= new GameEventManager.GameEvent(GameStart);
        GameEventManager.GameRestart -= new GameEventManager.GameEvent(GameRestart);
        Loading.GameLoading -=new Loading.GameEvent(GameLoading);
        Loading.GameFinishLoad -=new Loading.GameEvent(GameFinishLoad);
        Loading.GamePlaus -= new Loading.GameEvent(GamePaus);
        Loading.GameReturn -= new Loading.GameEvent(GameReturn);
    }

	void Start ()
	{
        // The order matters. init sets level to 0, inteRota fills the rotations that decideR reads
        // inside LevelChange, and PanleChange then shows the thisQua that LevelChange chose.
        init();
        inteRota();
        LevelChange();
        PanleChange();
	}

    /// <summary>
    /// 初始化变量
    /// </summary>
    void init()
    {
        // Resets every flag and counter, hides every panel except Start_, and starts the looping
        // background music. thisQua is set here from bg_wind but is overwritten at once by
        // LevelChange.
        level = 0;
        minter = 0;
        move = false;
        clouding = false;
        help = false;
        time = 0;
        ori = ready.color;
        // white keeps the RGB of ready with alpha 0, so fading toward it only changes
        // transparency. clear_btn starts fully transparent.
        white = ready.color;
        white.a = 0f;
        clear_btn.color = white;
        turnwhire = false;
        trunblack = false;
        start = false;
        istart = false;
        helping = false;
        // A missing key reads as 0, so a first launch goes to the help panel.
        first = PlayerPrefs.GetInt("13778_first", 0);
        Debug.Log(0);
        ready.gameObject.SetActive(false);
        thisQua = bg_wind.transform.rotation;
        // The first width is 0.9 of the bounds. GameFinishLoad recomputes it the same way, while
        // narrowland uses the full bounds.
        width = (island.renderer.bounds.max - island.renderer.bounds.min).x * 0.9f;
        heigt = (island.renderer.bounds.max - island.renderer.bounds.min).y;
        game_ = false;
        rank_ = false;
        gameout_ = false;
        rankout_ = false;
        Start_.SetActive(true);
        Gaming.SetActive(false);
        Plaus.SetActive(false);
        Rank.SetActive(false);
        Over.SetActive(false);
        Help.SetActive(false);
        Clear.SetActive(false);
        Musicmanager_1.clip = bgm;
        Musicmanager_1.loop = true;
        Musicmanager_1.Play();
    }
    void helps()
    {
        // Shows Help in place of Start_. Setting helping starts the tap timer in Update.
        helping = true;
        Help.SetActive(true);
            Start_.SetActive(false);
    }
	void Update ()
	{
        
        // Each frame both clouds move 1/15 unit left. At local x -700 a cloud jumps to 700, and
        // GameFinishLoad places the two clouds 700 apart.
        if (clouding)
        {
            cloud_0.transform.Translate(Vector3.left / 15);
            cloud_1.transform.Translate(Vector3.left / 15);
            if (cloud_0.transform.localPosition.x <= -700)
            {
                cloud_0.transform.localPosition = new Vector3(700,80, 0.1f);
            }
            if (cloud_1.transform.localPosition.x <= -700)
            {
                cloud_1.transform.localPosition = new Vector3(700, 80, 0.1f);
            }
        }
        if (turnwhire)
        {
            // Lerp by deltaTime*5 moves part of the remaining distance each frame, so ready fades
            // out smoothly. clear_btn uses 0.1 and returns to ori much more slowly.
            ready.color = Color.Lerp(ready.color, white, Time.deltaTime * 5);
        }
        if (trunblack)
        {
            clear_btn.color = Color.Lerp(clear_btn.color, ori, Time.deltaTime * 0.1f);
        }
        if(helping)
        {
            time += Time.deltaTime;
            // A tap after more than 2 seconds stores the first-launch flag as 1 and sets game_.
            // The finish-load event then makes GameFinishLoad start a round.
            if (Input.GetMouseButtonDown(0) && time > 2)
            {
                PlayerPrefs.SetInt("13778_first", 1);
                helping = false;
                game_ = true;
                first = 1;
                Loading.TriggerGameFinishLoad();
            }
        }
        // GetKey stays true while the key is held, so CallExit runs on every frame of the hold.
        if(Input.GetKey(KeyCode.Escape))
        {
            EasySDK.CallExit();
        }
	}
    void inteRota()
    {
        // Angles are degrees about z: 0 points right and 180 points left. Each name pairs with one
        // decideR case, 0 to 13. For the left arrows, "up" rotates below 180 (left_up_45 = 135)
        // and "down" above it.
        left = Quaternion.Euler(0f , 0f , 180f);
        left_down_10 = Quaternion.Euler(0f, 0f, 195f);
        left_down_45 = Quaternion.Euler(0f, 0f, 225f);
        left_down_80 = Quaternion.Euler(0f, 0f, 245f);
        left_up_10 = Quaternion.Euler(0f, 0f, 165f);
        left_up_45 = Quaternion.Euler(0f, 0f, 135f);
        left_up_80 = Quaternion.Euler(0f, 0f, 105f);
        right = Quaternion.Euler(0f, 0f, 0f);
        right_down_10 = Quaternion.Euler(0f, 0f, 345f);
        right_down_45 = Quaternion.Euler(0f, 0f, 315f);
        right_down_80 = Quaternion.Euler(0f, 0f, 285f);
        right_up_10 = Quaternion.Euler(0f, 0f, 15f);
        right_up_45 = Quaternion.Euler(0f, 0f, 45f);
        right_up_80 = Quaternion.Euler(0f, 0f, 75f);
    }
    void Client()
    {
        // Only Musicmanager_0 is checked. Any nonzero volume mutes both sources; otherwise effects
        // go back to 0.5 and music to 0.25.
        if (Musicmanager_0.volume != 0)
        {
            Musicmanager_0.volume = 0;
            Musicmanager_1.volume = 0;
        }
        else
        {
            Musicmanager_0.volume = 0.5F;
            Musicmanager_1.volume = 0.25F;
        }
    }
    /// <summary>
    /// 显示更多游戏
    /// </summary>
    public void GoMoreGame()
    {
        // Hands the request to EasySDK.
        EasySDK.CallMore();
    }
    /// <summary>
    /// 显示关于界面
    /// </summary>
    public void GoAbout()
    {
        // Opens the panel registered under "AboutPanel".
        PanelMannger.GetPanelManager("AboutPanel").Excute();
    }
    /// <summary>
    /// 关闭关于界面
    /// </summary>
    public void NoAbout()
    {
        // Hides the about panel's mainPanel without going through the panel manager's Excute.
        PanelMannger.GetPanelManager("AboutPanel").mainPanel.SetActive(false);
    }
    /// <summary>
    /// 重新下落
    /// </summary>
    public void Redown()
    {
        // bg_wind drops with a bounce to y 880 over 0.5 s. GameRestart is raised, and ifMove
        // starts the island swinging if narrowland set move for this level.
        iTween.MoveTo(bg_wind, iTween.Hash("y", 880, "time", 0.5f, "easetype", "EaseOutBounce", "looptype", "None"));
        GameEventManager.TriggerGameRestart();
        ifMove();
    }
    /// <summary>
    /// 重新上升
    /// </summary>
    public void Reup()
    {
        // The level rises before the check, so finishing level 49 wins. Otherwise LevelChange sets
        // the new wind and island at once, while PanleChange updates the arrow and counter only
        // after bg_wind reaches y 1200.
        level++;
        count_.text = level+"";
        if (level == 50)
        {
            GameEventManager.TriggerGameWin();
            ranking();
        }else{
            LevelChange();
            iTween.MoveTo(bg_wind, iTween.Hash("y", 1200, "time", 0.4f, "easetype", "Linear", "looptype", "None", "onComplete", "PanleChange", "onCompleteTarget", this.gameObject));
        }
    }
    void go_1()
    {
        // Second step of the ready animation started in GameFinishLoad. It swaps the sprite, grows
        // it to 3x in 0.3 s while turnwhire fades it, plays the start clip, then calls go_2.
        ready.SetSprite(17);
        iTween.ScaleTo(ready.gameObject, iTween.Hash("x", 3, "y", 3, "time", 0.3f, "onComplete", "go_2", "onCompleteTarget", this.gameObject));
        turnwhire = true;
        Musicmanager_0.clip = _start;
        Musicmanager_0.loop = false;
        Musicmanager_0.Play();
    }
    void go_2()
    {
        // Puts ready back to its first sprite, colour and scale and hides it for the next round,
        // then begins the round through Redown.
        turnwhire = false;
        trunblack = false;
        istart = true;
        Redown();
        clear_btn.color = white;
        ready.color = ori;
        ready.SetSprite(16);
        ready.transform.localScale = new Vector3(1, 1, 1);
        ready.gameObject.SetActive(false);
    }
    void ranking()
    {
        // Inserts level into a top-ten list by carrying the displaced value down. With stored 30,
        // 20, 10 and the rest 0, a level of 25 leaves 30 at rank 1, stores 25 and carries 20,
        // stores 20 and carries 10, and so on, giving 30, 25, 20, 10, 0…. Missing keys read as 0.
        // Afterwards level holds the last value carried.
        for (int i = 1; i <= 10; i++)
        {
            string key = "13778_No_" + i;
            int num = PlayerPrefs.GetInt(key);
            if (level >= num)
            {
                PlayerPrefs.SetInt(key, level);
                level = num;
            }
        }
    }
    void G_Over()
    {
        istart = false;
        // Over starts above the view at y 1600 and slides to 480 at the end of this method.
        Over.transform.position = new Vector3(320, 1600, -0.1f);
        Over.SetActive(true);
        lab_fail.SetActive(false);
        lab_record.SetActive(false);
        // The last score is always saved. A level equal to or below the stored best shows the fail
        // label with the level and 50 minus it, e.g. 12 shows 38. A higher level stores a new best
        // and shows the record label.
        PlayerPrefs.SetInt("13778_score", level);
        best = PlayerPrefs.GetInt("13778_best");
        if (level <= best)
        {
            lab_fail.SetActive(true);
            score.text = level + "";
            nnn.text = (50 - level) + "";
        }
        else
        {
            lab_record.SetActive(true);
            PlayerPrefs.SetInt("13778_best", level);
            num.text = level + "";
        }
        // ranking changes level, so every use of level for display and storage must come before
        // this line.
        ranking();
        iTween.MoveTo(Over, iTween.Hash("y", 480, "time", 0.4f, "easetype", "Linear", "looptype", "None"));
    }
    void Bcm()
    {
        // Plays the one-shot clip on the effects source and replaces whatever it was playing.
        Musicmanager_0.clip = stick;
        Musicmanager_0.loop = false;
        Musicmanager_0.Play();
    }
    void Login()
    {
        // Both branches start loading. The flag set here decides whether GameFinishLoad starts a
        // round or opens help.
        if (first == 1)
        {
            Loading.TriggerGameLoading(true);
            game_ = true;
        }
        else
        {
            Loading.TriggerGameLoading(true);            
            help = true;
        }
        // The int Range excludes its upper bound, so a is 0 or 1 and picks one of two
        // background-and-cloud sprite sets.
        int a = UnityEngine.Random.Range(0, 2);
        if (a == 1)
        {
            background.SetSprite(15);
            cloud_0.SetSprite(18);
            cloud_1.SetSprite(19);
        }
        else
        {
            background.SetSprite(14);
            cloud_0.SetSprite(20);
            cloud_1.SetSprite(21);
        }
        Musicmanager_0.clip = login;
        Musicmanager_0.loop = false;
        Musicmanager_0.Play();
    }
    void Logout()
    {
        // Pushes Plaus back to z 1 and sets gameout_, so GameFinishLoad returns to the start
        // panel.
        Loading.TriggerGameLoading(true);
        Plaus.transform.position = new Vector3(Plaus.transform.position.x, Plaus.transform.position.y, 1);
        gameout_ = true;
        Bcm();
    }
    void Rankin()
    {
        // Sets rank_, and GameFinishLoad opens the Rank panel once loading finishes.
        Loading.TriggerGameLoading(true);
        rank_ = true;
        Bcm();
    }
    void Rankout()
    {
        // Sets rankout_, and GameFinishLoad closes Rank and shows Start_ again.
        Loading.TriggerGameLoading(true);
        rankout_ = true;
        Bcm();
    }
    void Plausin()
    {
        // Raises Loading's pause event, handled here by GamePaus.
        Loading.TriggerGamePlaus();
        Bcm();
    }
    void Plausout()
    {
        // Raises Loading's return event, handled here by GameReturn.
        Loading.TriggerGameReturn();
        Bcm();
    }
    void fenxiang()
    {
        // Passes a fixed message to EasySDK's share call.
        EasySDK.CallShare("海岛伞兵 计算距离快速着陆！领略夏日海岛的风情。大家快来玩吧~");
    }
    void mail()
    {
        // Passes the request to EasySDK's feedback call.
        EasySDK.CallFeedBack();
    }
    /// <summary>
    /// 重新开始游戏
    /// </summary>
    void GameRestart()
    {
        
    }
    /// <summary>
    /// 闯关成功
    /// </summary>
    void GameWin()
    {
        // Stops the loading display, shows Clear with a punch scale over 1 s, then calls Go_win.
        Loading.TriggerGameLoading(false);
        Clear.SetActive(true);
        iTween.PunchScale(Clear, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 1f, "onComplete", "Go_win", "onCompleteTarget", this.gameObject));
    }
    void Go_win()
    {
        // Both sources loop from here on, and trunblack starts fading clear_btn from transparent
        // to ori.
        Musicmanager_0.clip = clear;
        Musicmanager_0.loop = true;
        Musicmanager_0.Play();
        Musicmanager_1.clip = win;
        Musicmanager_1.loop = true;
        Musicmanager_1.Play();
        trunblack = true;
    }
    /// <summary>
    /// 游戏结束
    /// </summary>
    void GameOver()
    {
        // A lost round first opens FuhuoPanel. Declining goes through NoFuhuo to PassPanel and
        // then through NoPass to G_Over.
        GoShop();
    }
    void GoShop()
    {
        // Opens the panel registered under "FuhuoPanel".
        PanelMannger.GetPanelManager("FuhuoPanel").Excute();
    }
    public void GoFuhuo()
    {
        // Each of the three pay methods passes its own fixed item id to EasySDK.CallPay.
        EasySDK.CallPay("5113947");
    }
    public void Passing()
    {
        EasySDK.CallPay("5113948");
    }
    public void Paying()
    {
        EasySDK.CallPay("5113946");
    }
    public void GoPass()
    {
        // Opens the panel registered under "PassPanel".
        PanelMannger.GetPanelManager("PassPanel").Excute();
    }
    public void Pay()
    {
        // Opens the panel registered under "JihuoPanel".
        PanelMannger.GetPanelManager("JihuoPanel").Excute();
    }
    public void NoFuhuo()
    {
        // Hides FuhuoPanel and moves on to PassPanel.
        PanelMannger.GetPanelManager("FuhuoPanel").mainPanel.SetActive(false);
        GoPass();
    }
    public void NoPass()
    {
        // Hides PassPanel and shows the game-over screen.
        PanelMannger.GetPanelManager("PassPanel").mainPanel.SetActive(false);
        G_Over();
    }
    /// <summary>
    /// 付费用户
    /// </summary>
    void GamePass()
    {
        
    }
    /// <summary>
    /// 继续游戏
    /// </summary>
    void GameStart()
    {
        // Stops every iTween on the island, which ends any swing or landing move, and clears move
        // so Repeat and ifMove do not start another.
        move = false;
        iTween.Stop(island);
    }
    /// <summary>
    /// 游戏加载进度条
    /// </summary>
    void GameLoading()
    {

    }
    void GamePaus()
    {
        // Plaus slides down to y 510, and only the island's tweens pause; other objects keep
        // moving.
        iTween.MoveTo(Plaus, iTween.Hash("y", 510, "time", 0.3f, "easetype", "Linear", "looptype", "None"));
        iTween.Pause(island);
    }
    void GameReturn()
    {
        // Plaus slides back up to y 1400 and the island's tweens resume where they stopped.
        iTween.MoveTo(Plaus, iTween.Hash("y", 1400, "time", 0.3f, "easetype", "Linear", "looptype", "None"));
        iTween.Resume(island);
    }
    /// <summary>
    /// 复活
    /// </summary>
    public void Fuhuo()
    {
        // Restarts cloud scrolling and drops any pending start request.
        clouding = true;
        game_ = false;
    }
    /// <summary>
    /// 结束加载
    /// </summary>
    void GameFinishLoad()
    {
        // Acts on every pending flag in a fixed order and clears each one, so a single call can
        // handle more than one request.
        start = true;
        if (game_)
        {
            if (!Gaming.activeSelf)
            {
                Gaming.SetActive(true);
                Plaus.SetActive(true);
            }
            if (!ready.gameObject.activeSelf)
            {
                ready.gameObject.SetActive(true);
            }
            // First step of the ready animation: shrink to 0.1 in 0.5 s, then go_1. The round
            // state below is reset before that animation ends.
            iTween.ScaleTo(ready.gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f, "looptype", "None", "onComplete", "go_1", "onCompleteTarget", this.gameObject));
            Plaus.transform.position = new Vector3(Plaus.transform.position.x, 1400, -0.6f);
            level = 0;
            bg_wind.transform.position = new Vector3(320, 1200, 0);
            island.transform.position = new Vector3(320, 210, 0);
            land_sprite.SetSprite(3);
            width = (island.renderer.bounds.max - island.renderer.bounds.min).x * 0.9f;
            heigt = (island.renderer.bounds.max - island.renderer.bounds.min).y;
            // The collider is 0.9 of width, which already holds 0.9 of the bounds. Bounds 200 wide
            // give a width of 180 and a collider 162 wide, one third of the height tall, 13 units
            // below centre.
            collider.size = new Vector3(width * 0.9f, heigt / 3, 0);
            collider.center = new Vector3(0, -13, 0);
            // Level 0 does not call narrowland, so the island stays at x 320 set above.
            LevelChange();
            PanleChange();
            if (Start_.activeSelf)
            {
                Start_.SetActive(false);
            }
            if (Over.activeSelf)
            {
                Over.SetActive(false);
            }
            if (Help.activeSelf)
            {
                Help.SetActive(false);
            }
            // The clouds start 700 apart, matching the wrap distance in Update.
            cloud_0.transform.localPosition = new Vector3(0, 80, 0.1f);
            cloud_1.transform.localPosition = new Vector3(700, 80, 0.1f);
            clouding = true;
            game_ = false;
        }
        if (rank_)
        {
            Rank.SetActive(true);
            // Rank is made active before SendMessage, so its ChangeRank can run.
            Rank.SendMessage("ChangeRank");
            rank_ = false;
            Start_.SetActive(false);
        }
        if (gameout_)
        {
            if (Gaming.activeSelf)
            {
                Gaming.SetActive(false);
                Plaus.SetActive(false);
            }
            if (Over.activeSelf)
            {
                Over.SetActive(false);
            }
            if (!Start_.activeSelf)
            {
                Start_.SetActive(true);
            }
            if (Clear.activeSelf)
            {
                Clear.SetActive(false);
            }
            clouding = false;
            gameout_ = false;
            istart = false;
        }
        if (rankout_)
        {
            Rank.SetActive(false);
            rankout_ = false;
            Start_.SetActive(true);
        }
        if (help)
        {
            helps();
            help = false;
        }
    }
	
    float decideminter(int num , float vit)
    {
        // Records num for display and returns the signed displacement: count times strength times
        // DISPLACEMENT. A count of 20 at -0.5 gives -0.46875.
        minter = num;
        return num * vit * DISPLACEMENT;
    }
    void narrowland(bool ifchange , bool ifmove)
    {
        if (ifchange)
        {
            // Moves the island sprite one step along a fixed chain: 3, 4, 12, 11, 13, 8, 5, 7, 10,
            // 9, 0. Any other id keeps its sprite, and the size is still recomputed.
            switch (land_sprite.spriteId)
            {
                case 3:
                    land_sprite.SetSprite(4);
                    break;
                case 4:
                    land_sprite.SetSprite(12);
                    break;
                case 12:
                    land_sprite.SetSprite(11);
                    break;
                case 11:
                    land_sprite.SetSprite(13);
                    break;
                case 13:
                    land_sprite.SetSprite(8);
                    break;
                case 8:
                    land_sprite.SetSprite(5);
                    break;
                case 5:
                    land_sprite.SetSprite(7);
                    break;
                case 7:
                    land_sprite.SetSprite(10);
                    break;
                case 10:
                    land_sprite.SetSprite(9);
                    break;
                case 9:
                    land_sprite.SetSprite(0);
                    break;
            }
            width = (island.renderer.bounds.max - island.renderer.bounds.min).x;
            heigt = (island.renderer.bounds.max - island.renderer.bounds.min).y;
            collider.size = new Vector3(width * 0.9f, heigt / 3, 0);
            collider.center = new Vector3(0, -13, 0);
        }
        // Stores move for Redown, which starts the swing later through ifMove.
        move = ifmove;
        // a is the wind offset in pixels, and its sign moves one end of the target range. For
        // width 160 and a 90, x is drawn from 190 to 540; for a -90, from 100 to 450.
        float a = Charactor.displacement * TIMES;
        if (a > 0)
        {
            land_position = UnityEngine.Random.Range(width / 2 + a + 20, 620 - width / 2);
        }
        else
        {
            land_position = UnityEngine.Random.Range(width / 2 + 20, 620 - width / 2 + a);
        }
        // The island first leaves to the right at x 800. LandReturn then brings it in from the
        // left to land_position.
        iTween.MoveTo(island, iTween.Hash("x", 800, "speed", 1200, "easetype", "Linear", "looptype", "None", "onComplete", "LandReturn", "onCompleteTarget", this.gameObject));
    }
    void LandReturn()
    {
        // Jumps to x -160 with y and z unchanged, so the island enters from the left side.
        island.transform.position = new Vector3(-160, island.transform.position.y, island.transform.position.z);
        iTween.MoveTo(island, iTween.Hash("x", land_position, "speed", 1200f, "easetype", "Linear", "looptype", "None"));
    }
    void zuobi()
    {
        // Sets level to 49, so the next Reup reaches 50 and wins. It also clears the stored
        // first-launch flag, so the next Login opens help again.
        level = 49;
        PlayerPrefs.SetInt("13778_first", 0);
        first = 0;
    }
    void ifMove()
    {
            // ifMove and Repeat call each other on completion and swing the island between x = 640
            // - width/2 and x = width/2 (560 and 80 for width 160). The loop stops once move is
            // false.
            if (move)
            {
                iTween.MoveTo(island, iTween.Hash("x", 640 - width / 2, "speed", 160f, "easetype", "EaseInOutQuad", "looptype", "None", "onComplete", "Repeat", "onCompleteTarget", this.gameObject));
            }
    }
    void Repeat()
    {
        if (move)
        {
            iTween.MoveTo(island, iTween.Hash("x", width / 2, "speed", 160f, "easetype", "EaseInOutQuad", "looptype", "None", "onComplete", "ifMove", "onCompleteTarget", this.gameObject));
        }
    }
    void PanleChange()
    {
        // Shows the values chosen by the last LevelChange: wind count, level and arrow rotation.
        minter_.text = minter.ToString();
        count_.text = level.ToString();
        wind_arrow.transform.rotation = thisQua;
    }
	void LevelChange () {
        // One case per level from 0 to 49. Each picks a count band for random and a direction for
        // decideR, writes the result into Charactor.displacement, then calls narrowland with its
        // shrink and swing choices. Level 3 with a count of 45 gives 45 * -0.5 * 0.046875 ≈
        // -1.055, an offset of about -202.5 pixels.
        switch (level)
        {
            case 0:
                int a = random(0);
                float vitality = decideR(7);
                Charactor.displacement = decideminter(a, vitality);
                break;
            case 1:
                a = random(0);
                vitality = decideR(0);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 2:
                a = random(2);
                vitality = decideR(9);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 3:
                a = random(4);
                vitality = decideR(2);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 4:
                // Levels 4, 5, 48 and 49 use a fixed count instead of a random one.
                a = 10;
                vitality = decideR(7);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, true);
                break;
            case 5:
                a = 30;
                vitality = decideR(0);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, true);
                break;
            case 6:
                a = random(2);
                vitality = decideR(0);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(true, false);
                break;
            case 7:
                a = random(3);
                vitality = decideR(7);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 8:
                a = random(3);
                vitality = decideR(5);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 9:
                a = random(3);
                vitality = decideR(12);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 10:
                a = random(4);
                vitality = decideR(0);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 11:
                a = random(3);
                vitality = decideR(7);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 12:
                a = random(0);
                vitality = decideR(0);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, true);
                break;
            case 13:
                a = random(7);
                vitality = decideR(7);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, true);
                break;
            case 14:
                a = random(2);
                vitality = decideR(0);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(true, false);
                break;
            case 15:
                a = random(3);
                vitality = decideR(7);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 16:
                a = random(3);
                vitality = decideR(5);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 17:
                a = random(3);
                vitality = decideR(12);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 18:
                // Range(0, 13) gives a direction from 0 to 12, so any of those arrows can come up
                // on this level.
                int ranNum = UnityEngine.Random.Range(0, 13);
                a = random(7);
                vitality = decideR(ranNum);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 19:
                ranNum = UnityEngine.Random.Range(0, 13);
                a = random(7);
                vitality = decideR(ranNum);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 20:
                ranNum = UnityEngine.Random.Range(0, 13);
                a = random(7);
                vitality = decideR(ranNum);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 21:
                a = random(4);
                vitality = decideR(0);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 22:
                a = random(4);
                vitality = decideR(7);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(true, false);
                break;
            case 23:
                a = random(3);
                vitality = decideR(1);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 24:
                a = random(4);
                vitality = decideR(10);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 25:
                a = random(7);
                vitality = decideR(10);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, true);
                break;
            case 26:
                a = random(7);
                vitality = decideR(1);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, true);
                break;
            case 27:
                // Only directions 8 to 12 can come up here, all of them right-hand entries of
                // decideR.
                ranNum = UnityEngine.Random.Range(8, 13);
                a = random(1);
                if (ranNum == 6 || ranNum == 13)
                {
                    a = a / 2;
                }
                vitality = decideR(ranNum);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(true, false);
                break;
            case 28:
                // Only directions 1 to 5 can come up here, all of them left-hand entries.
                ranNum = UnityEngine.Random.Range(1, 6);
                a = random(1);
                vitality = decideR(ranNum);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 29:
                ranNum = UnityEngine.Random.Range(0, 13);
                a = random(0);
                vitality = decideR(ranNum);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 30:
                ranNum = UnityEngine.Random.Range(0, 13);
                a = random(0);
                vitality = decideR(ranNum);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 31:
                a = random(4);
                vitality = decideR(7);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 32:
                a = random(4);
                vitality = decideR(0);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 33:
                a = random(2);
                vitality = decideR(0);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, true);
                break;
            case 34:
                a = random(2);
                vitality = decideR(0);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(true, true);
                break;
            case 35:
                a = random(4);
                vitality = decideR(0);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 36:
                a = random(4);
                vitality = decideR(7);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 37:
                ranNum = UnityEngine.Random.Range(0, 13);
                a = random(5);
                // When direction 6, the strongest left wind at -1.5, comes up, the count is halved
                // with integer division, e.g. 41 becomes 20.
                if (ranNum == 6 || ranNum == 13)
                {
                    a = a / 2;
                }
                vitality = decideR(ranNum);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 38:
                ranNum = UnityEngine.Random.Range(0, 13);
                a = random(5);
                if (ranNum == 6 || ranNum == 13)
                {
                    a = a / 2;
                }
                vitality = decideR(ranNum);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 39:
                ranNum = UnityEngine.Random.Range(0, 13);
                a = random(5);
                if (ranNum == 6 || ranNum == 13)
                {
                    a = a / 2;
                }
                vitality = decideR(ranNum);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(true, false);
                break;
            case 40:
                ranNum = UnityEngine.Random.Range(0, 13);
                a = random(7);
                if (ranNum == 6 || ranNum == 13)
                {
                    a = a / 2;
                }
                vitality = decideR(ranNum);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, true);
                break;
            case 41:
                ranNum = UnityEngine.Random.Range(0, 13);
                a = random(7);
                if (ranNum == 6 || ranNum == 13)
                {
                    a = a / 2;
                }
                vitality = decideR(ranNum);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, true);
                break;
            case 42:
                a = random(4);
                vitality = decideR(5);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(true, false);
                break;
            case 43:
                a = random(4);
                vitality = decideR(12);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 44:
                a = random(4);
                vitality = decideR(1);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 45:
                a = random(8);
                vitality = decideR(7);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(true, false);
                break;
            case 46:
                a = random(8);
                vitality = decideR(0);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 47:
                ranNum = UnityEngine.Random.Range(0, 13);
                a = random(8);
                if (ranNum == 6 || ranNum == 13)
                {
                    // Here the halving applies only to counts above 30, e.g. 49 becomes 24, while
                    // 25 stays 25.
                    if (a > 30)
                    {
                        a = a / 2;
                    }
                }
                vitality = decideR(ranNum);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(false, false);
                break;
            case 48:
                a = 67;
                vitality = decideR(7);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(true, false);
                break;
            case 49:
                a = 38;
                vitality = decideR(0);
                Charactor.displacement = decideminter(a, vitality);
                narrowland(true, true);
                break;
        }
	}
    int random(int num)
    {
        // Maps a band number to a random count. The int Range excludes its upper bound, so band 0
        // gives 7 to 12 and band 8 gives 1 to 49. Any other band returns 0, which makes the
        // displacement 0.
        switch(num)
        {
            case 0:
                return UnityEngine.Random.Range(7, 13);
            case 1:
                return UnityEngine.Random.Range(13, 24);
            case 2:
                return UnityEngine.Random.Range(21, 32);
            case 3:
                return UnityEngine.Random.Range(28, 44);
            case 4:
                return UnityEngine.Random.Range(40, 50);
            case 5:
                return UnityEngine.Random.Range(27, 42);
            case 6:
                return UnityEngine.Random.Range(20, 50);
            case 7:
                return UnityEngine.Random.Range(1, 20);
            case 8:
                return UnityEngine.Random.Range(1, 50);
            default:
                return 0;
        }
    }
    float decideR(int num)
    {
        // Maps a direction 0 to 13 to an arrow rotation and a signed strength. Cases 0 to 6 are
        // left winds, negative; cases 7 to 13 are right winds, positive. Magnitudes go from 0.15
        // to 1.5. Any other input returns 0 and leaves thisQua unchanged.
        switch (num)
        {
            case 0:
                thisQua = left;
                return -1f;
            case 1:
                thisQua = left_down_10;
                return -0.85f;
            case 2:
                thisQua = left_down_45;
                return -0.5f;
            case 3:
                thisQua = left_down_80;
                return -0.15f;
            case 4:
                thisQua = left_up_10;
                return -1.1f;
            case 5:
                thisQua = left_up_45;
                return -1.3f;
            case 6:
                thisQua = left_up_80;
                return -1.5f;
            case 7:
                thisQua = right;
                return 1f;
            case 8:
                thisQua = right_down_10;
                return 0.85f;
            case 9:
                thisQua = right_down_45;
                return 0.5f;
            case 10:
                thisQua = right_down_80;
                return 0.15f;
            case 11:
                thisQua = right_up_10;
                return 1.1f;
            case 12:
                thisQua = right_up_45;
                return 1.3f;
            case 13:
                thisQua = right_up_80;
                return 1.5f;
            default:
                return 0;
        }
    }
}
