/*
 * Sets up the farm level when the scene starts. It picks the saved ant, places it, resets and
 * shows the level target, and starts a clock that ticks once a second. Progress comes from
 * PlayerPrefs keys that other scripts here also read or write. The help and pause popups freeze
 * play by setting Time.timeScale to 0 until a button sets it back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public GameObject[] AntPositions;
    public GameObject[] Ants;
    GameObject Ant;
    int CurrentLevel1;

    public Text TargetText;
    public Text TimeText;

    public GameObject UpButton;
    public GameObject DownButton;

    public GameObject HelpPopup;
    public GameObject PausePopup;

    void Awake()
    {
        HelpPopup.SetActive(false);
        PausePopup.SetActive(false);

        Instance = this;
        if (!PlayerPrefs.HasKey("CurrentAnt"))
        {
            PlayerPrefs.SetInt("CurrentAnt", 1);
        }
        // CurrentAnt is 1-based, so Id 1 selects Ants[0]; a stored value outside 1 to Ants.Length
        // fails on this indexing.
        int Id = PlayerPrefs.GetInt("CurrentAnt");
        Ant = Ants[Id - 1];
        // Only the chosen ant stays active and every other entry is hidden.
        for (int i = 0; i < Ants.Length; i++)
        {
            if (i == Id - 1)
            {
                Ants[i].SetActive(true);
            }
            else
            {
                Ants[i].SetActive(false);
            }
        }
        if (!PlayerPrefs.HasKey("CurrentLevel1"))
        {
            PlayerPrefs.SetInt("CurrentLevel1", 1);
        }
        CurrentLevel1 = PlayerPrefs.GetInt("CurrentLevel1");
        
        // Both calls rely on CurrentLevel1 and Ant already being set above.
        SetAntPosition();
        SetLevelTarget();

        // Only ant ids 5, 6 and 7 get the up and down buttons.
        if (Id == 5 || Id == 6 || Id == 7)
        {
            UpButton.SetActive(true);
            DownButton.SetActive(true);
        }
        else
        {
            UpButton.SetActive(false);
            DownButton.SetActive(false);
        }

        // On level 1 the help popup opens with time frozen, and HelpPlayButton unfreezes it.
        if (PlayerPrefs.GetInt("CurrentLevel1") == 1)
        {
            HelpPopup.SetActive(true);
            Time.timeScale = 0;
        }
        
        
    }

    public void HelpPlayButton()
    {
        HelpPopup.SetActive(false);
        Time.timeScale = 1;
    }

    void SetAntPosition()
    {
        if (CurrentLevel1 == 1)
        {
            Ant.transform.position = AntPositions[0].transform.position;
            Ant.transform.rotation = AntPositions[0].transform.rotation;
        }
        else
        {
            // Random.Range with int arguments excludes the upper bound, so ran is 0 to 5 and
            // AntPositions needs at least six entries.
            int ran = Random.Range(0, 6);
            Ant.transform.position = AntPositions[ran].transform.position;
            Ant.transform.rotation = AntPositions[ran].transform.rotation;
        }
    }

    void SetLevelTarget()
    {
        // The target is reset to twice the level only when CurrentTheme is 1; for example, level 3
        // shows 0 / 6. Otherwise the stored LevelTarget and DoneTarget are kept.
        if (PlayerPrefs.GetInt("CurrentTheme") == 1)
        {
            PlayerPrefs.SetInt("LevelTarget", CurrentLevel1 * 2);
            PlayerPrefs.SetInt("DoneTarget", 0);
        }
        DisplayLevelTarget();
        DisplayLevelTime();
    }

    public void DisplayLevelTarget()
    {
        TargetText.text = PlayerPrefs.GetInt("DoneTarget") + " / " + PlayerPrefs.GetInt("LevelTarget");
    }
    float timer;
    /// <summary>
    /// The timer counts up before it displays, so the first call shows 00 : 01 and a timer of 75
    /// shows 01 : 15. The method reschedules itself through Invoke, which runs on scaled time and
    /// so stops while paused.
    /// </summary>
    void DisplayLevelTime()
    {
        timer++;
        string minutes = Mathf.Floor(timer / 60).ToString("00");
        string seconds = Mathf.Floor(timer % 60).ToString("00");
        TimeText.text = minutes + " : " + seconds;
        Invoke("DisplayLevelTime", 1);
    }

    #region PauseBtns
    public void PauseBtn()
    {
        PausePopup.SetActive(true);
        Time.timeScale = 0;
    }

    public void ResumeBtn()
    {
        Time.timeScale = 1;
        PausePopup.SetActive(false);
    }

    public void PauseRetry()
    {
        // timeScale is global and survives scene loads, so it is reset first; the Loading scene
        // then opens Loading.LevelName.
        Time.timeScale = 1;
        Loading.LevelName = "FarmScene";
        SceneManager.LoadScene("Loading");
    }

    public void PauseHome()
    {
        Time.timeScale = 1;
        Loading.LevelName = "Menu";
        SceneManager.LoadScene("Loading");
    }
    #endregion
}
