/*
 * Each instance registers under its GameObject's name in Awake and hides mainPanel.
 * GetPanelManager fetches one by that name and throws if none exists; Excute shows it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelMannger : MonoBehaviour {
	private static Dictionary<string, PanelMannger> panels = new Dictionary<string, PanelMannger>();
	
	//the panel, hidden until shown
	public GameObject mainPanel;
	
	private void Awake()
	{
		panels[gameObject.name] = this;
		mainPanel.SetActive(false);
	}
	
	public static PanelMannger GetPanelManager(string name)
	{
		return panels[name];
	}
	
	public void Excute()
	{
		mainPanel.SetActive(true);
	}
}
