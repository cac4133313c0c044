/*
 * Moves the player sprite each physics step from static flags that other code sets, and reacts to
 * game-state events from GameEventManager and Loading. FixedUpdate consumes goleft, goright,
 * stand, speed_up and speed_normal, and while jumping drifts the sprite sideways and down, scaled
 * by rat. Dropping below the island's height ends the round once, guarded by isdead, and touching
 * the island raises GamePass instead. GamePass plays the landing animation, then clear and a
 * sound, and after a second lifts the sprite back to y 758. GameFinishLoad resets position,
 * rotation and flags for a new round.
 */
using UnityEngine;
using System.Collections;

public class Charactor : MonoBehaviour {
	//动画
	tk2dSpriteAnimator anim;
		
	private float heigh;
	private float width;
	private bool jump;
	
	/// <summary>
	/// Sideways offset added per physics step while jumping, multiplied by rat; Start zeroes it and
	/// this class only reads it otherwise.
	/// </summary>
	public static float displacement = 0f;
	private Quaternion origal;
	private bool left_;
	private bool right_;
	/// <summary>
	/// True while a fall or island touch may still be handled; over() and the pay panel clear it,
	/// and GameFinishLoad sets it again.
	/// </summary>
	private bool isdead;
	public GameObject target;
	
	private Vector3 island;
	
	public tk2dButton menu;

	//velocity
	public static bool goleft=false;
	public static bool goright=false;
	public static bool stand=false;
	public static bool speed_up=false;
	public static bool speed_normal = false;
	/// <summary>
	/// Jump motion multiplier: 1 normally, 4 after speed_up, 6 during the death fall, and left at 0
	/// when GameOver runs with clouding set.
	/// </summary>
	public static int rat=1;
	
	//music
	private AudioSource Music_manager;
	private AudioClip fall;
	private AudioClip next;
	private AudioClip water;

	private void Awake()
	{
		if(anim == null)
		{
			anim = gameObject.GetComponent<tk2dSpriteAnimator>();
		}
		Music_manager=GetComponent<AudioSource>();
		fall = Resources.Load("fall") as AudioClip;
		next = Resources.Load("next") as AudioClip;
		water = Resources.Load("water") as AudioClip;
		// Only this position's y is used, as the line the fall check compares against.
		island =GameObject.FindGameObjectWithTag("island").transform.position;
	}
	
	private void OnEnable ()
	{
		// Drops the handlers that an earlier enable added, so that each is added once.
		OnDestroy();
		GameEventManager.GameWin +=GameWin;
		GameEventManager.GameOver += GameOver;
		GameEventManager.GamePass += GamePass;
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameRestart += GameRestart;
		Loading.GameLoading+=GameLoading;
		Loading.GameFinishLoad+=GameFinishLoad;
		Loading.GamePlaus+=GamePaus;
		Loading.GameReturn+=GameReturn;
	}
	
	// Not OnDisable: pausing disables this behaviour, and GameReturn and GameFinishLoad still turn it back on.
	private void OnDestroy()
	{
		GameEventManager.GameWin -= GameWin;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GamePass -= GamePass;
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameRestart -= GameRestart;
		Loading.GameLoading-=GameLoading;
		Loading.GameFinishLoad-=GameFinishLoad;
		Loading.GamePlaus-=GamePaus;
		Loading.GameReturn-=GameReturn;
	}
	
	void Start () 
	{
		rat=1;
		displacement=0f;
		stand=true;
		jump=false;
		left_=true;
		isdead=true;
		goleft=false;goright=false;speed_normal=false;speed_up=false;
		origal=transform.rotation;
		// width is half the collider width, used to keep x within [width, 640-width]; heigh is 80%
		// of the collider height, subtracted from y in the fall check.
		width =(gameObject.collider.bounds.max-gameObject.collider.bounds.min).x/2;
		heigh =(gameObject.collider.bounds.max-gameObject.collider.bounds.min).y*0.8f;
	}
	
	void Update ()
	{

	}
	
	void FixedUpdate()
	{
		//keep move left
		if(goleft)
		{
			transform.Translate(Vector3.left*3.3f);
			anim.Play("walk_left");
			if(transform.position.x<width)
			{
				transform.position =new Vector3(width,transform.position.y,transform.position.z);
			}
		}
		//keep move right
		if(goright)
		{   
			transform.Translate(Vector3.right*3.3f);
			anim.Play("walk_right");
			if(transform.position.x> (640-width))
			{
				transform.position =new Vector3(640-width,transform.position.y,transform.position.z);
			}
		}
		//stand
		if(stand)
		{
			anim.Play("stand");
			// The flag is one-shot, so the stand clip is started once and not restarted every
			// step.
			stand=false;
		}
		
		//change Charator's speed
		if(speed_up)
		{
			// Pausing the tweens stops the tilt sway while descent runs four times faster.
			iTween.Pause(gameObject);
			rat=4;
			speed_up=false;
		}
		
		if(speed_normal)
		{
			iTween.Resume(gameObject);
			rat=1;
			speed_normal=false;
		}
		
		//the track of charator
		if(jump)
		{
			//jump
			transform.position =new Vector3(transform.position.x + displacement*rat, transform.position.y -2.5f*rat, transform.position.z);
			// left_ lets the sway sequence start only once per jump; GamePass and GameFinishLoad
			// set it back to true.
			if(left_)
			{
				Invoke("trunleft", 0.3f);
				left_=false;
			}
		}
		//fall
		if(((transform.position.y-heigh)<island.y) && isdead)
		{
			UiManager.clouding=false;
			// The fall count is saved only while it stays below 3; from the third fall, an unpaid
			// player gets JihuoPanel with no game over, and isdead false stops this repeating.
			int count=PlayerPrefs.GetInt("count",0);
			count++;
			if(count>=3)
			{
				if(!ShopManager.GetInstance.IfPay())
				{
					PanelMannger.GetPanelManager("JihuoPanel").Excute();
					isdead=false;
					return;
				}}else
				{
					PlayerPrefs.SetInt ("count",count);
				}
			over();
		}
	}
	
	public void over()
	{
		GameEventManager.TriggerGameOver();
		isdead=false;
	}
	
	
	private void trunleft()
	{
		// The onComplete callbacks chain trunleft to trunright to turnmid, swinging -20, +20, then
		// back to 0 degrees.
		iTween.RotateTo(gameObject,iTween.Hash("z", -20, "speed", 40, "easetype", "Linear", "looptype", "None","onComplete", "trunright" ,"onCompleteTarget",gameObject));
	}
	
	private void trunright()
	{
		iTween.RotateTo(gameObject,iTween.Hash("z", 20, "speed",40, "easetype", "Linear", "looptype", "None","onComplete", "turnmid" ,"onCompleteTarget",gameObject));
	} 
	
	private void turnmid()
	{
		iTween.RotateTo(gameObject,iTween.Hash("z", 0, "speed",40, "easetype", "Linear", "looptype", "None"));
	}
	
	private void OnCollisionEnter(Collision collisionInfo)
    {
		if(collisionInfo.gameObject.name=="island"&&isdead)
		{
			GameEventManager.TriggerGamePass();
		}
    }
	
	//在动画结束后我们希望执行什么,详见人物降落动画
	private void AniamtionOver(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
	{
		anim.Play("clear");
		Music_manager.clip=next;
		Music_manager.Play();
        // Clearing the handler makes the landing callback run once, not on every clip this
        // animator later completes.
        anim.AnimationCompleted = null;
		Invoke("restart",1.0f);
		return;
    }
	
	private void restart()
	{
		menu.enabled=true;
		anim.Play("restart");
		target.SendMessage("Reup");
		StartCoroutine(Restand());
		// Rises to y 758 over one second, then iTween calls Redown on target.
		iTween.MoveTo(gameObject,iTween.Hash("y",758,
			"time",1,
			"easetype","Linear",
			"looptype","None",
			"onComplete","Redown",
			"onCompleteTarget",target));
	}
	
	private IEnumerator Restand()
	{
		// Polls once per frame until the rise reaches 758, then plays the stand clip.
		while(gameObject.transform.position.y<758)
	    {
	        yield return 0;
	    }
		anim.Play("stand");
	}
	
	private void GameRestart()
	{
	}
	
	private void GameWin()
	{
		menu.enabled=false;
	}
	
	private void GameOver()
	{
		iTween.Stop(gameObject);
		rat=0;
		Debug.Log(UiManager.clouding);
		if(!UiManager.clouding)
		{
		Music_manager.clip=fall;
		Music_manager.Play();
		anim.Play("dead");
		StartCoroutine(fallwater());
		rat=6;}
	}
	
	private IEnumerator fallwater()
	{
		// Waits for the sprite to fall below -200 before playing the water sound.
		while(transform.position.y>-200)
	    {
	        yield return 0;
	    }
		Music_manager.clip=water;
		Music_manager.Play();
	}
	
	private void GamePass()
	{
		rat=1;
		iTween.Stop(gameObject);
		transform.rotation=origal;
		jump=false;
		left_=true;
		menu.enabled=false;
		anim.Play("landing");
		anim.AnimationCompleted = AniamtionOver;
	}
	
	private void GameStart()
	{
		anim.Play("jump");
		jump=true;
	}
	
	private void GameLoading()
	{
	}
	
	private void GamePaus()
	{
		// Disabling stops FixedUpdate; the handlers stay attached, so GameReturn and
		// GameFinishLoad can turn it back on.
		enabled=false;
		iTween.Pause(gameObject);
	}
	
	private void GameReturn()
	{
		iTween.Resume(gameObject);
		enabled=true;
	}
	
	public void GameFinishLoad()
	{
		rat=1;
		iTween.Stop(gameObject);
		gameObject.transform.position=new Vector3(320,758.0f,0);
		isdead=true;
		transform.rotation=origal;
		enabled=true;
		jump=false;
		left_=true;
		menu.enabled=true;
		anim.Play("stand");
	}
}
