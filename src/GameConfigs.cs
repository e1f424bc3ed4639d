/*
 * Keeps one object alive across scene loads, reachable through mee. Shortly after start it
 * requests an AdMob interstitial and loads the Menu scene. It then shows ads on request, falling
 * back to Unity Ads when no interstitial is ready.
 */
using UnityEngine;
using Prime31;

public class GameConfigs : MonoBehaviour {
	public static  bool LoadedNextScene=false;
	public static GameConfigs mee=null;
	bool needMenuAd=false;
	int ourad=0;
	void Awake(){
		DontDestroyOnLoad(gameObject);	
		mee=this;

			
	}	
	// Use this for initialization
	void Start () {
		Invoke("RequestAdmob",0.2f);
		Invoke("LoadMenu",0.5f);
		if(!PlayerPrefs.HasKey("isFirstTimeLaunch")){
			PlayerPrefs.SetInt("isFirstTimeLaunch",1);
		}
	}
	public void ShowMoreGames(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	void LoadMenu(){
		Application.LoadLevel("Menu");
		
	}
	void RequestAdmob(){
		if(PlayerPrefs.GetInt("NoAdsBuy")!=1){
			AdMobAndroid.requestInterstital( "YOUR_ADMOB_INTERSTITIAL_UNIT_ID" );

		}

	}
	public void ShowAd(){
		Debug.Log("in  Show ad...");


		if(PlayerPrefs.GetInt("isFirstTimeLaunch")!=1 &&PlayerPrefs.GetInt("NoAdsBuy")!=1 ){
			if(AdMobAndroid.isInterstitalReady()==true){
				AdMobAndroid.displayInterstital();
				Invoke("RequestAdmob",120f);
			}
			else {
				UnityEngine.Advertisements.Advertisement.Show();
			}
			
		}
		// Start stores 1 on a fresh install, so the first ShowAd call there shows nothing. Setting
		// 2 lets later calls and launches show ads.
		PlayerPrefs.SetInt("isFirstTimeLaunch",2);

	}
	
}
