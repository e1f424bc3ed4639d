/*
 * Animates the menu. The ant, the three title pieces and the three buttons grow in from zero scale
 * in turn, and then an ad is requested.
 */
using UnityEngine;

public class MenuAnims : MonoBehaviour
{
    public GameObject Ant, TitleA, TitleN, TitleT, Play, More, Noads;

    void Start()
    {
        // The delays run 0.1 and 0.5 seconds, then rise by half a second for each object up to 3
        // seconds, so the elements appear in a fixed order.
        iTween.ScaleFrom(Ant, iTween.Hash("x", 0, "y", 0, "time", 0.6f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(TitleA, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(TitleN, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 1f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(TitleT, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 1.5f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(Play, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 2f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(More, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 2.5f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.ScaleFrom(Noads, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", 3f, "easetype", iTween.EaseType.easeOutExpo));
        // The ad request at 3 seconds matches the start of the last button's animation.
        Invoke("DisplayAd", 3);
    }
    void DisplayAd()
    {
        GameConfigs.mee.ShowAd();
        Debug.Log("Menu Ad here");
    }
}
