/*
 * Creates an Android Java plugin object on Awake and asks it to load an interstitial, then polls
 * it every frame and shows the ad once it has loaded.
 */
using UnityEngine;

public class AdmobInterstitial : MonoBehaviour {
	
	private static AdmobInterstitial s_Controller = null;
	
	public static string InterUnit_Id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	
	static AndroidJavaObject jo;
	public bool bol_ = true;
	private static int iTime;
		
	public void Awake(){
		
		
        s_Controller = this;		

		
		jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
					
		jo.Call("playintads",InterUnit_Id);
		
		
	}
	
	public void Update()
	{
		
		
		if( jo.Call<bool>("isInterstitialLoaded") && bol_ == true )
		{
			// Cleared before the display call, so later frames never show the ad again.
			bol_ = false;
			jo.Call("displayInterstitial");
		}
	}
	
}
