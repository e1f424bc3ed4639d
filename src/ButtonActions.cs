/*
 * Handlers for menu buttons. Most handlers set the static Loading.LevelName and load the Loading
 * scene. The theme buttons first store CurrentTheme, 1 for farm and 2 for interior, which the ant
 * controllers and LcNext read. The store buttons start Google Play purchases or an inventory query
 * through GoogleIAB.
 */
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonActions : MonoBehaviour
{
	public void Play()
	{
		Loading.LevelName = "ThemeSelection";
		SceneManager.LoadScene("Loading");
	}

	public void MoreGames()
	{
		GameConfigs.mee.ShowMoreGames();
		Debug.Log("More Games");
	}

	public void Rate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.antsimulator");
		Debug.Log("Rate");
	}

	public void Home()
	{
		Loading.LevelName = "Menu";
		SceneManager.LoadScene("Loading");
	}

	public void FarmTheme()
	{
		PlayerPrefs.SetInt("CurrentTheme", 1);
		Loading.LevelName = "AntSelection";
		SceneManager.LoadScene("Loading");
	}

	public void HomeTheme()
	{
		// The interior theme opens only after CurrentLevel1 passes 4. From an unset value of 0,
		// that takes five farm completions; until then the button does nothing.
		if (PlayerPrefs.GetInt("CurrentLevel1") > 4)
		{
			PlayerPrefs.SetInt("CurrentTheme", 2);
			Loading.LevelName = "Interior";
			SceneManager.LoadScene("Loading");
		}
	}

	public void LcNext()
	{
		// Any theme other than 1, including an unset 0, goes to the interior scene.
		if (PlayerPrefs.GetInt("CurrentTheme") == 1)
		{
			Loading.LevelName = "FarmScene";
			SceneManager.LoadScene("Loading");
		}
		else
		{
			Loading.LevelName = "Interior";
			SceneManager.LoadScene("Loading");
		}
	}

	public void Store()
	{
		// The store scene loads directly, without the Loading scene.
		SceneManager.LoadScene("Store");
	}

	public void NoAds()
	{
		GoogleIAB.purchaseProduct("com.ant.simulator.kids.game.noads");
		Debug.Log("No Ads");
	}

	public void UnlockAnts()
	{
		GoogleIAB.purchaseProduct("com.ant.simulator.kids.game.unlockants");
		Debug.Log("unlock ants");
	}

	public void Restore()
	{
		// Owned products come back as query results, and AndroidInApps's handler writes them to
		// PlayerPrefs if that component has subscribed.
		GoogleIAB.queryInventory(new string[]
		{
			"com.ant.simulator.kids.game.noads",
			"com.ant.simulator.kids.game.unlockants"
		});
		Debug.Log("Restore");
	}
}
