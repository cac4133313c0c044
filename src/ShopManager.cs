/*
 * Lazy singleton that panel buttons call. Fuhuo and Pass hide their panel and reset the character
 * and three buttons through GameFinishLoad; Pass also calls Reup, then Redown a second later. Pay
 * stores the flag IfPay reads, then ends the round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopManager : MonoBehaviour {
	private static ShopManager _instance;
	public static ShopManager GetInstance
	{
		get
		{
			if(_instance==null)
			{
				_instance=GameObject.FindObjectOfType(typeof(ShopManager))  as ShopManager;
				if(_instance==null)
				{
					// A created instance has its public references unset, so the panel methods
					// rely on the instance found in the scene.
					_instance=new GameObject("ShopManager").AddComponent<ShopManager>();
				}
			}
			return _instance;
		}
	}
	
	public UiManager UiManager;
	public Charactor Charactor;
	public ButtonManager ButtonLeft;
	public ButtonManager ButtonMid;
	public ButtonManager ButtonRight;
	
	//replay
	public void Fuhuo()
	{
		PanelMannger.GetPanelManager("FuhuoPanel").mainPanel.SetActive(false);
		Charactor.GameFinishLoad();
		ButtonLeft.GameFinishLoad();
		ButtonMid.GameFinishLoad();
		ButtonRight.GameFinishLoad();	
		UiManager.Fuhuo();
	}
	
	//pay
	public void Pay()
	{
		PlayerPrefs.SetInt ("pay",1);
		Charactor.over();
		PanelMannger.GetPanelManager("JihuoPanel").mainPanel.SetActive(false);
	}
	
	//pass
	public void Pass()
	{
		PanelMannger.GetPanelManager("PassPanel").mainPanel.SetActive(false);
		Charactor.GameFinishLoad();
		ButtonLeft.GameFinishLoad();
		ButtonMid.GameFinishLoad();
		ButtonRight.GameFinishLoad();
		UiManager.Reup();
		StartCoroutine(Reddown());
	}
	
	//check
	public bool IfPay()
	{
		// Any nonzero stored value counts as paid.
		if(PlayerPrefs.GetInt("pay",0)==0)
			return false;
		return true;
	}
	
	//timer
	private IEnumerator Reddown()
	{
	    yield return new WaitForSeconds(1.0f);
		UiManager.Redown();
	}
}
