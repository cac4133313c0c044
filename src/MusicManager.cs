/*
 * client swaps the speaker sprite between ids 3 and 7, sends Client to target, mutes Char while
 * saving its volume, then restores it on the next toggle.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
		
	public GameObject target;
	
	private tk2dSprite voice;
	
	public AudioSource Char;
	public AudioSource Btn;
	
	private float charVolume;
	private float btnVolume;
	
	private void Awake()
	{
		voice=GetComponent<tk2dSprite>();
	}
	
	private void client()
	{
		if(voice.spriteId==3)
		{
		voice.SetSprite(7);
		target.SendMessage("Client");
		
		charVolume=Char.volume;
		Char.volume=0;
		btnVolume=Btn.volume;
		}
		else
		{
		voice.SetSprite(3);
		target.SendMessage("Client");
		
		Char.volume=charVolume;
		}
	}
}
