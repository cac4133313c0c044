/*
 * Draws OnGUI test buttons that call the static EasySDK share, feedback, pay, more-games and exit
 * entry points.
 */
using UnityEngine;

public class Demo : MonoBehaviour {
    private void OnGUI()
    {
        // Buttons sit in one column at x = 200, each 80 px high and 90 px below the one before.
        if (GUI.Button(new Rect(200, 0, 150, 80), "Share")) {
            EasySDK.CallShare("分享内容","标题");
        }
        if (GUI.Button(new Rect(200, 90, 150, 80), "Feedback")) {
            EasySDK.CallFeedBack();
        }
        if (GUI.Button(new Rect(200, 180, 150, 80), "EPay")) {
            EasySDK.CallPay("108462");
		}
		if (GUI.Button(new Rect(200, 270, 150, 80), "Call More App")) {
			EasySDK.CallMore();
		}        
		if (GUI.Button(new Rect(200, 360, 150, 80), "Call Exit")) {
			EasySDK.CallExit();
		}

    }
}
