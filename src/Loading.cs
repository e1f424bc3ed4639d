/*
 * Opens the scene named in the static LevelName and falls back to Menu when the name is empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public static string LevelName = string.Empty;

    void Start()
    {
        if (LevelName == string.Empty)
        {
            SceneManager.LoadScene("Menu");
        }
        else
        {
            SceneManager.LoadScene(LevelName);
        }
    }

    void Update()
    {

    }
}
