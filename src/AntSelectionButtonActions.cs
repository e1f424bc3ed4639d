/*
 * Runs the ant selection screen, where the object named Ants holds seven ants at local x 0, -20
 * and so on down to -120. The next and previous buttons tween it 20 units per press and update the
 * fly-status text, the CurrentAnt pref and the Play button. Awake shows or hides all six locks
 * based on TotalAntsUnlocked, and Start selects the first ant. While fewer than 7 ants are
 * unlocked, stepping onto ants 2 to 7 hides Play and leaves CurrentAnt unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AntSelectionButtonActions : MonoBehaviour
{
	public GameObject PlayButton;

	public GameObject Lock2;

	public GameObject Lock3;

	public GameObject Lock4;

	public GameObject Lock5;

	public GameObject Lock6;

	public GameObject Lock7;

	private void Awake()
	{
		// On first run, only the first ant counts as unlocked.
		if (!PlayerPrefs.HasKey("TotalAntsUnlocked"))
		{
			PlayerPrefs.SetInt("TotalAntsUnlocked", 1);
		}
		int totalAntsUnlocked = PlayerPrefs.GetInt("TotalAntsUnlocked");
		// Unlocking is all or nothing: any value below 7, such as 3, locks ants 2 to 7 exactly
		// like 1 does.
		if (totalAntsUnlocked >= 7)
		{
			this.Lock2.SetActive(false);
			this.Lock3.SetActive(false);
			this.Lock4.SetActive(false);
			this.Lock5.SetActive(false);
			this.Lock6.SetActive(false);
			this.Lock7.SetActive(false);
		}
		else
		{
			this.Lock2.SetActive(true);
			this.Lock3.SetActive(true);
			this.Lock4.SetActive(true);
			this.Lock5.SetActive(true);
			this.Lock6.SetActive(true);
			this.Lock7.SetActive(true);
		}
	}

	private void Start()
	{
		// Start runs after Awake, so each load of this scene begins with ant 1 selected, matching
		// the row at x 0.
		PlayerPrefs.SetInt("CurrentAnt", 1);
	}

	public void AntSelNext()
	{
		// Both objects are looked up by name on every press and must exist in the scene.
		Text flyStatusText = GameObject.Find("AntFlyStatus").GetComponent<Text>();
		GameObject ants = GameObject.Find("Ants");
		// The branches compare x exactly, so they match only when the row rests on a step. During
		// the 0.5 s tween x is between steps, so a press in that time matches no branch and does
		// nothing. At -120 no branch matches either, so the last ant stays.
		if (ants.transform.localPosition.x == 0f)
		{
			// The iTween hash pairs are target local x, duration in seconds, local space, and
			// linear easing.
			iTween.MoveTo(ants, iTween.Hash(new object[]
			{
				"x",
				-20,
				"time",
				0.5f,
				"islocal",
				true,
				"easetype",
				iTween.EaseType.linear
			}));
			flyStatusText.text = "Can Fly : NO";
			if (PlayerPrefs.GetInt("TotalAntsUnlocked") >= 7)
			{
				PlayerPrefs.SetInt("CurrentAnt", 2);
				this.PlayButton.SetActive(true);
			}
			else
			{
				this.PlayButton.SetActive(false);
			}
		}
		else if (ants.transform.localPosition.x == -20f)
		{
			iTween.MoveTo(ants, iTween.Hash(new object[]
			{
				"x",
				-40,
				"time",
				0.5f,
				"islocal",
				true,
				"easetype",
				iTween.EaseType.linear
			}));
			flyStatusText.text = "Can Fly : NO";
			if (PlayerPrefs.GetInt("TotalAntsUnlocked") >= 7)
			{
				PlayerPrefs.SetInt("CurrentAnt", 3);
				this.PlayButton.SetActive(true);
			}
			else
			{
				this.PlayButton.SetActive(false);
			}
		}
		else if (ants.transform.localPosition.x == -40f)
		{
			iTween.MoveTo(ants, iTween.Hash(new object[]
			{
				"x",
				-60,
				"time",
				0.5f,
				"islocal",
				true,
				"easetype",
				iTween.EaseType.linear
			}));
			flyStatusText.text = "Can Fly : NO";
			if (PlayerPrefs.GetInt("TotalAntsUnlocked") >= 7)
			{
				PlayerPrefs.SetInt("CurrentAnt", 4);
				this.PlayButton.SetActive(true);
			}
			else
			{
				this.PlayButton.SetActive(false);
			}
		}
		else if (ants.transform.localPosition.x == -60f)
		{
			iTween.MoveTo(ants, iTween.Hash(new object[]
			{
				"x",
				-80,
				"time",
				0.5f,
				"islocal",
				true,
				"easetype",
				iTween.EaseType.linear
			}));
			// Ants 5, 6 and 7 show YES; ants 1 to 4 show NO.
			flyStatusText.text = "Can Fly : YES";
			if (PlayerPrefs.GetInt("TotalAntsUnlocked") >= 7)
			{
				PlayerPrefs.SetInt("CurrentAnt", 5);
				this.PlayButton.SetActive(true);
			}
			else
			{
				this.PlayButton.SetActive(false);
			}
		}
		else if (ants.transform.localPosition.x == -80f)
		{
			iTween.MoveTo(ants, iTween.Hash(new object[]
			{
				"x",
				-100,
				"time",
				0.5f,
				"islocal",
				true,
				"easetype",
				iTween.EaseType.linear
			}));
			flyStatusText.text = "Can Fly : YES";
			if (PlayerPrefs.GetInt("TotalAntsUnlocked") >= 7)
			{
				PlayerPrefs.SetInt("CurrentAnt", 6);
				this.PlayButton.SetActive(true);
			}
			else
			{
				this.PlayButton.SetActive(false);
			}
		}
		else if (ants.transform.localPosition.x == -100f)
		{
			iTween.MoveTo(ants, iTween.Hash(new object[]
			{
				"x",
				-120,
				"time",
				0.5f,
				"islocal",
				true,
				"easetype",
				iTween.EaseType.linear
			}));
			flyStatusText.text = "Can Fly : YES";
			if (PlayerPrefs.GetInt("TotalAntsUnlocked") >= 7)
			{
				PlayerPrefs.SetInt("CurrentAnt", 7);
				this.PlayButton.SetActive(true);
			}
			else
			{
				this.PlayButton.SetActive(false);
			}
		}
	}

	public void AntSelPrev()
	{
		GameObject ants = GameObject.Find("Ants");
		Text flyStatusText = GameObject.Find("AntFlyStatus").GetComponent<Text>();
		// At x 0 no branch matches, so the first ant stays.
		if (ants.transform.localPosition.x == -20f)
		{
			iTween.MoveTo(ants, iTween.Hash(new object[]
			{
				"x",
				0,
				"time",
				0.5f,
				"islocal",
				true,
				"easetype",
				iTween.EaseType.linear
			}));
			flyStatusText.text = "Can Fly : NO";
			// The first ant needs no unlock, so Play is always shown for it.
			PlayerPrefs.SetInt("CurrentAnt", 1);
			this.PlayButton.SetActive(true);
		}
		else if (ants.transform.localPosition.x == -40f)
		{
			iTween.MoveTo(ants, iTween.Hash(new object[]
			{
				"x",
				-20,
				"time",
				0.5f,
				"islocal",
				true,
				"easetype",
				iTween.EaseType.linear
			}));
			flyStatusText.text = "Can Fly : NO";
			if (PlayerPrefs.GetInt("TotalAntsUnlocked") >= 7)
			{
				PlayerPrefs.SetInt("CurrentAnt", 2);
				this.PlayButton.SetActive(true);
			}
			else
			{
				this.PlayButton.SetActive(false);
			}
		}
		else if (ants.transform.localPosition.x == -60f)
		{
			iTween.MoveTo(ants, iTween.Hash(new object[]
			{
				"x",
				-40,
				"time",
				0.5f,
				"islocal",
				true,
				"easetype",
				iTween.EaseType.linear
			}));
			flyStatusText.text = "Can Fly : NO";
			if (PlayerPrefs.GetInt("TotalAntsUnlocked") >= 7)
			{
				PlayerPrefs.SetInt("CurrentAnt", 3);
				this.PlayButton.SetActive(true);
			}
			else
			{
				this.PlayButton.SetActive(false);
			}
		}
		else if (ants.transform.localPosition.x == -80f)
		{
			iTween.MoveTo(ants, iTween.Hash(new object[]
			{
				"x",
				-60,
				"time",
				0.5f,
				"islocal",
				true,
				"easetype",
				iTween.EaseType.linear
			}));
			flyStatusText.text = "Can Fly : NO";
			if (PlayerPrefs.GetInt("TotalAntsUnlocked") >= 7)
			{
				PlayerPrefs.SetInt("CurrentAnt", 4);
				this.PlayButton.SetActive(true);
			}
			else
			{
				this.PlayButton.SetActive(false);
			}
		}
		else if (ants.transform.localPosition.x == -100f)
		{
			iTween.MoveTo(ants, iTween.Hash(new object[]
			{
				"x",
				-80,
				"time",
				0.5f,
				"islocal",
				true,
				"easetype",
				iTween.EaseType.linear
			}));
			flyStatusText.text = "Can Fly : YES";
			if (PlayerPrefs.GetInt("TotalAntsUnlocked") >= 7)
			{
				PlayerPrefs.SetInt("CurrentAnt", 5);
				this.PlayButton.SetActive(true);
			}
			else
			{
				this.PlayButton.SetActive(false);
			}
		}
		else if (ants.transform.localPosition.x == -120f)
		{
			iTween.MoveTo(ants, iTween.Hash(new object[]
			{
				"x",
				-100,
				"time",
				0.5f,
				"islocal",
				true,
				"easetype",
				iTween.EaseType.linear
			}));
			flyStatusText.text = "Can Fly : YES";
			if (PlayerPrefs.GetInt("TotalAntsUnlocked") >= 7)
			{
				PlayerPrefs.SetInt("CurrentAnt", 6);
				this.PlayButton.SetActive(true);
			}
			else
			{
				this.PlayButton.SetActive(false);
			}
		}
	}

	public void AntSelPlay()
	{
		// Loading.LevelName is static, so its value survives the load of the Loading scene.
		Loading.LevelName = "FarmScene";
		SceneManager.LoadScene("Loading");
	}
}
