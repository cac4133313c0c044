/*
 * Fades a tagged overlay sprite and raises static game-state events. TriggerGameLoading starts a
 * fade toward opaque in Update; once alpha passes 0.95, a load requested with finishLoad fires
 * GameFinishLoad and the overlay turns transparent. Pause shows it at 70% alpha and return hides
 * it.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	private static tk2dSprite load;
	private static Color white;
	private static Color black;
	private static Color grey;
	private static bool able;
	private static bool loaded;
	
	public delegate void GameEvent();
	
	//Game State Controller
	public static event GameEvent GameLoading;
	public static event GameEvent GamePlaus;
	public static event GameEvent GameReturn;
	public static event GameEvent GameFinishLoad;
	
	private void Start()
	{
		load =GameObject.FindGameObjectWithTag("Loading").GetComponent<tk2dSprite>();
		white=load.color;
		black=load.color;
		grey=load.color;
		white.a=0.0f;
		black.a=1.0f;
		grey.a=0.7f;
		able=false;
	}
	
	void Update () 
	{
		if(able)
		{
			// Lerp toward black only approaches alpha 1, so the 0.95 threshold is needed to end
			// the fade.
			load.color=Color.Lerp(load.color,black,Time.deltaTime*5);
			if(load.color.a>0.95f)
			{
				if(loaded)
					{TriggerGameFinishLoad();
				     loaded=false;}
				able=false;
			}
		}
	}
	
	//Game State Controller
	public static void TriggerGameLoading(bool finishLoad)
	{
		able=true;
		if (GameLoading != null)
		{
			GameLoading ();
		}
		if(finishLoad)
			loaded=true;
	}
	
	public static void TriggerGameFinishLoad()
	{
		if (GameFinishLoad != null)
		{
			GameFinishLoad();
		}
		load.color=white;
	}
	
	public static void TriggerGamePlaus()
	{
		load.color=grey;
		if(GamePlaus !=null)
		{
			GamePlaus();
		}
	}
	
	public static void TriggerGameReturn()
	{
		load.color=white;
		if(GameReturn !=null)
		{
			GameReturn();
		}
	}
}
