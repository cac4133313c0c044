/// <summary>
/// Holds static game-state events. Each Trigger method raises its event only when a handler is
/// attached, so with none it does nothing. Attached handlers run synchronously in the order they
/// were added.
/// </summary>
public class GameEventManager {
	public delegate void GameEvent();
	
	//Game State Controller
	public static event GameEvent GameStart;
	public static event GameEvent GameOver;
	public static event GameEvent GamePass;
	public static event GameEvent GameRestart;
	public static event GameEvent GameWin;
	public static event GameEvent GamePaus;
	
	public static void TriggerGameStart()
	{
		if (GameStart != null)
		{
			GameStart();
		}
	}
	
	public static void TriggerGameOver()
	{
		if (GameOver != null)
		{
			GameOver();
		}
	}
	
	public static void TriggerGamePass()
	{
		if (GamePass != null)
		{
			GamePass();
		}
	}
	
	public static void TriggerGameRestart()
	{
		if (GameRestart != null)
		{
			GameRestart();
		}
	}
	
	public static void TriggerGameWin()
	{
		if (GameWin != null)
		{
			GameWin();
		}
	}
}
