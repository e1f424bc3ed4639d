/*
 * Grows the level-fail screen's elements in from zero scale in turn, then requests an ad.
 */
using UnityEngine;

public class LevelFailAnims : MonoBehaviour
{
    public GameObject Ant, Title, Retry, More, Home;
    void Start()
    {
        // ScaleFrom starts each object at zero x and y scale and eases it back to its current
        // scale.
        iTween.ScaleFrom(Ant, iTween.Hash("x", 0, "y", 0, "time", 0.6f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(Title, iTween.Hash("x", 0, "y", 0, "time", 0.6f, "delay", 0.6f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(Retry, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 1f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(More, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(Home, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 2f, "easetype", iTween.EaseType.easeOutExpo));
        // The ad is requested at 2 seconds, when the last button begins to grow.
        Invoke("DisplayAd", 2);
    }
    void DisplayAd()
    {
        GameConfigs.mee.ShowAd();
        Debug.Log("LF ad here");
    }
}
