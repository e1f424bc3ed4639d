// The start: plays the engine's part. It loads the Splash scene, then turns each line of standard
// input into frames, taps, held keys and collisions.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
Host.Start("Splash");
string line;
while ((line = Console.ReadLine()) != null)
{
    // A blank line gives no words, so command is null and the usage line is printed.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = words.FirstOrDefault();
    if (command == "wait" && words.Length == 2 && Seconds(words[1], out float wait))
    {
        Host.Run(wait);
    }
    else if (command == "tap" && words.Length == 2)
    {
        // Zero means no active script has a public parameterless method of that name.
        if (Host.Tap(words[1]) == 0)
        {
            Console.WriteLine("nothing here has " + words[1]);
        }
    }
    else if (command == "hold" && words.Length == 3 && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key) && Seconds(words[2], out float hold))
    {
        // IsDefined is needed because Enum.TryParse also accepts numbers such as 7.
        Host.Hold(key, hold);
    }
    else if (command == "hit" && words.Length == 2)
    {
        Host.Hit(words[1]);
    }
    else if (command == "show" && words.Length == 1)
    {
        Show();
    }
    else
    {
        Console.WriteLine("usage: wait S | tap NAME | hold UpArrow|DownArrow|LeftArrow|RightArrow S | hit TAG | show");
    }
}

// InvariantCulture reads 0.5 the same under every locale; negative or unreadable text fails and
// gives the usage line.
static bool Seconds(string text, out float seconds) =>
    float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f;

static void Show()
{
    Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
    // Only objects active in the hierarchy are listed.
    foreach (GameObject obj in Host.Objects.Where(o => o.activeInHierarchy))
    {
        ParticleSystem particles = obj.GetComponent<ParticleSystem>();
        // Label text comes first, then the animator's last played state, then the particles; an
        // animator never played has a null state and falls through.
        string state = obj.GetComponent<Text>()?.text ?? obj.GetComponent<Animator>()?.state
            ?? (particles == null ? "" : particles.isPlaying ? "playing" : "stopped");
        Console.WriteLine($"  {obj.name} {obj.transform.position} {state}");
    }
    Console.WriteLine("  prefs: " + string.Join(", ", Host.Prefs.Select(p => p.Key + "=" + p.Value)));
}
