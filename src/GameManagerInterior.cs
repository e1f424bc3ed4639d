/*
 * Sets up the interior level with one fixed ant. It marks theme 2, loads CurrentLevel2, places the
 * ant, resets the target and starts the clock. The pause buttons freeze and restore
 * Time.timeScale, and leaving the level goes through the Loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManagerInterior : MonoBehaviour
{
    public static GameManagerInterior Instance;
    public GameObject[] AntPositions;
    public GameObject Ant;
    int CurrentLevel2;

    public Text TargetText;
    public Text TimeText;

    public GameObject PausePopup;

    void Awake()
    {
        PausePopup.SetActive(false);
        Instance = this;

        // Writing theme 2 before SetLevelTarget runs makes that method's theme check pass on every
        // start.
        PlayerPrefs.SetInt("CurrentTheme", 2);
        
        if (!PlayerPrefs.HasKey("CurrentLevel2"))
        {
            PlayerPrefs.SetInt("CurrentLevel2", 1);
        }
        CurrentLevel2 = PlayerPrefs.GetInt("CurrentLevel2");

        SetAntPosition();
        SetLevelTarget();
    }

    void SetAntPosition()
    {
        Debug.Log("level=" + CurrentLevel2);
        if (CurrentLevel2 == 1)
        {
            Ant.transform.position = AntPositions[0].transform.position;
            Ant.transform.rotation = AntPositions[0].transform.rotation;
        }
        else
        {
            // Levels after 1 pick a random start among AntPositions 0 to 5, so at least six
            // entries are needed.
            int ran = Random.Range(0, 6);
            Ant.transform.position = AntPositions[ran].transform.position;
            Ant.transform.rotation = AntPositions[ran].transform.rotation;
        }
    }

    void SetLevelTarget()
    {
        if (PlayerPrefs.GetInt("CurrentTheme") == 2)
        {
            // The target is twice the level, so level 4 needs 8, and progress restarts at 0.
            PlayerPrefs.SetInt("LevelTarget", CurrentLevel2 * 2);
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
    void DisplayLevelTime()
    {
        timer++;
        string minutes = Mathf.Floor(timer / 60).ToString("00");
        string seconds = Mathf.Floor(timer % 60).ToString("00");
        TimeText.text = minutes + " : " + seconds;
        // The method reschedules itself every second; Invoke follows scaled time, so the clock
        // halts during a pause.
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
        // Time is restored before the load because timeScale persists across scenes.
        Time.timeScale = 1;
        Loading.LevelName = "Interior";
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
