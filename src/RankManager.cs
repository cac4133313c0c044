/*
 * Shows ten stored high scores, reading one integer PlayerPrefs key per text mesh once at Start.
 */
using UnityEngine;

public class RankManager : MonoBehaviour {
	
	public tk2dTextMesh No_1;
	public tk2dTextMesh No_2;
	public tk2dTextMesh No_3;
	public tk2dTextMesh No_4;
	public tk2dTextMesh No_5;
	public tk2dTextMesh No_6;
	public tk2dTextMesh No_7;
	public tk2dTextMesh No_8;
	public tk2dTextMesh No_9;
	public tk2dTextMesh No_10;
	
	private void Start()
	{
		ChangeRank();	
	}
	
	private void ChangeRank()
	{
		// GetInt without a default returns 0 for a missing key, so empty slots show "0".
		No_1.text=PlayerPrefs.GetInt("13778_No_1").ToString();
		No_2.text=PlayerPrefs.GetInt("13778_No_2").ToString();
		No_3.text=PlayerPrefs.GetInt("13778_No_3").ToString();
		No_4.text=PlayerPrefs.GetInt("13778_No_4").ToString();
		No_5.text=PlayerPrefs.GetInt("13778_No_5").ToString();
		No_6.text=PlayerPrefs.GetInt("13778_No_6").ToString();
		No_7.text=PlayerPrefs.GetInt("13778_No_7").ToString();
		No_8.text=PlayerPrefs.GetInt("13778_No_8").ToString();
		No_9.text=PlayerPrefs.GetInt("13778_No_9").ToString();
		No_10.text=PlayerPrefs.GetInt("13778_No_10").ToString();
	}
}
