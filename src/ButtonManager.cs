/*
 * Turns a touch button into game input and keeps it in step with game state; the GameObject's tag
 * picks the role (left, right or mid). Mouse down and up on the collider set static movement flags
 * on Charactor and start or stop the walk sound. The mid button either triggers game start or sets
 * speed flags, depending on its current sprite id and ifdead. Handlers for GameEventManager and
 * Loading events turn the collider on or off, swap the mid sprite and set ifdead and ifwin, which
 * later gate the clicks.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour {
    tk2dButton btn_left;
    tk2dButton btn_right;
    tk2dButton btn_mid;
    BoxCollider btn;
    tk2dSprite btn_sprite;
    public AudioSource walk;
    private bool ifdead;
    private bool ifwin;
    void Awake()
    {
        // The cached collider is the click switch: Unity sends OnMouseDown/OnMouseUp only through
        // an enabled collider, so every btn.enabled = false below blocks input on this button.
        btn = GetComponent<BoxCollider>();
        btn_sprite = GetComponent<tk2dSprite>();
    }
    void OnEnable()
    {
        // Adding handlers here and removing them in OnDisable keeps the static events from calling
        // a disabled button.
        GameEventManager.GamePass += GamePass;
        GameEventManager.GameStart += GameStart;
        GameEventManager.GameRestart += GameRestart;
        GameEventManager.GameOver += GameOver;
        GameEventManager.GameWin += GameWin;
        Loading.GamePlaus += GamePaus;
        Loading.GameReturn += GameReturn;
        Loading.GameFinishLoad += GameFinishLoad;
    }
    void OnDisable()
    {
        GameEventManager.GamePass -= GamePass;
        GameEventManager.GameStart -= GameStart;
        GameEventManager.GameRestart -= GameRestart;
        GameEventManager.GameWin -= GameWin;
        GameEventManager.GameOver -= GameOver;
        Loading.GamePlaus -= GamePaus;
        Loading.GameReturn -= GameReturn;
        Loading.GameFinishLoad -= GameFinishLoad;
    }
    void Start()
    {
        ifdead = true;
        ifwin = false;
    }
    void OnMouseDown()
    {
        // Presses do nothing until UiManager.istart is true, and after GameWin sets ifwin until
        // GameFinishLoad clears it.
        if (UiManager.istart && !ifwin)
        {
            switch (this.gameObject.tag)
            {
                case "btn_left":
                    Charactor.goleft = true;
                    this.walk.Play();
                    break;
                case "btn_right":
                    Charactor.goright = true;
                    this.walk.Play();
                    break;
                case "btn_mid":
                    // Sprite 10 is set by GamePass and GameFinishLoad; pressing it while ifdead is
                    // true starts the game, and GameStart then sets sprite 11, so later presses
                    // take the speed_up branch.
                    if (btn_sprite.spriteId == 10 && ifdead)
                    {
                        GameEventManager.TriggerGameStart();
                    }
                    else
                    {
                        Charactor.speed_up = true;
                    }
                    break;
            }
        }
    }
    void OnMouseUp()
    {
        if (UiManager.istart && !ifwin)
        {
            switch (this.gameObject.tag)
            {
                case "btn_left":
                    Charactor.goleft = false;
                    // Releasing either side button clears its direction and sets stand.
                    Charactor.stand = true;
                    this.walk.Stop();
                    break;
                case "btn_right":
                    Charactor.goright = false;
                    Charactor.stand = true;
                    this.walk.Stop();
                    break;
                case "btn_mid":
                    // speed_normal is set only while the sprite is 11, so releasing the mid button
                    // that just started the game (still sprite 10) changes no speed.
                    if(btn_sprite.spriteId == 11 && ifdead){
                        Charactor.speed_normal = true;
                    }
                    break;
            }
        }
    }
    void Update()
    {}
    void GameRestart() {
        btn.enabled = true;
        ifdead = true;
    }
    void GamePass() {
        if (this.gameObject.tag == "btn_mid")
        {
            // The mid collider stays off after a pass until GameRestart, GameReturn or
            // GameFinishLoad enables it again.
            btn.enabled = false;
            btn_sprite.SetSprite(10);
        }
    }
    void GameStart() {
        if (this.gameObject.tag == "btn_left")
        {
            btn.enabled = false;
        }
        if (this.gameObject.tag == "btn_right")
        {
            btn.enabled = false;
        }
        if (this.gameObject.tag == "btn_mid") {
            btn_sprite.SetSprite(11);
        }
    }
    void GamePaus() {
        btn.enabled = false;
    }
    void GameReturn()
    {
        btn.enabled = true;
    }
    void GameOver() {
        // Clearing ifdead stops the mid button from triggering a start and from setting
        // speed_normal until a restart or finished load.
        ifdead = false;
    }
    void GameWin() {
        ifwin = true;
    }
    public void GameFinishLoad() {
        ifdead = true;
        btn.enabled = true;
        ifwin = false;
        if (this.gameObject.tag == "btn_mid")
        {
            btn_sprite.SetSprite(10);
            // Only the mid button clears UiManager.start, so this reset happens once per load
            // rather than once per button.
            UiManager.start = false;
        }
    }
}
