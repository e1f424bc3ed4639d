/*
 * Grows the level-complete screen's elements in from zero scale one after another, then requests
 * an ad.
 */
using UnityEngine;

public class LevelCompleteAnims : MonoBehaviour
{
    public GameObject Ant, Title, Next, More, Home;
    void Start()
    {
        // The delays step from 0.1 to 2 seconds, so each element starts growing after the previous
        // one.
        iTween.ScaleFrom(Ant, iTween.Hash("x", 0, "y", 0, "time", 0.6f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(Title, iTween.Hash("x", 0, "y", 0, "time", 0.6f, "delay", 0.6f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(Next, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 1f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(More, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(Home, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 2f, "easetype", iTween.EaseType.easeOutExpo));
        // The ad request at 2 seconds lines up with the start of the Home button's animation.
        Invoke("DisplayAd", 2);
    }
    void DisplayAd()
    {
        GameConfigs.mee.ShowAd();
        Debug.Log("LC ad here");
    }
}
