/*
 * Hides the home lock once farm progress passes level 4, then grows the two buttons in from zero
 * scale.
 */
using UnityEngine;

public class ThemeSelAnims : MonoBehaviour
{
    public GameObject HomeBtn, MoreBtn, HomeLock;
    
    void Start()
    {
        // GetInt returns 0 for a missing key, so the lock stays shown until CurrentLevel1 reaches
        // 5.
        if(PlayerPrefs.GetInt("CurrentLevel1") > 4)
        {
            HomeLock.SetActive(false);
        }
        iTween.ScaleFrom(HomeBtn, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(MoreBtn, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 0.6f, "easetype", iTween.EaseType.easeOutExpo));
    }

    void Update()
    {
        
    }
}
