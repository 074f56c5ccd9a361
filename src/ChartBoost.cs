using UnityEngine;

public class ChartBoost : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID" ,"YOUR_CHARTBOOST_APP_SIGNATURE");
		
		// An interstitial is requested right after init at scene start. Another is requested on
		// every Escape release.
		Chartboost.CBBinding.showInterstitial("Default");
	}
	
	// Update is called once per frame
	void Update () {
	
		if( Input.GetKeyUp(KeyCode.Escape) )
		{
			Chartboost.CBBinding.showInterstitial("Default");
		}
	}
}
