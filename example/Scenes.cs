// The host's part of each scene: its objects built in code from plain named GameObjects, with the
// scripts' fields wired as the scene would wire them. No art: an empty object stands for each
// model, button or popup.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Scenes
{
    /// <summary>
    /// Must run before Host.Start, or the first frame prints that Splash couldn't be loaded. Each
    /// build runs again on every load of its scene and makes fresh objects; registering a name
    /// twice keeps the later build.
    /// </summary>
    public static void Register()
    {
        Host.Scene("Splash", () =>
        {
            GameObject boot = new GameObject("Boot");
            boot.AddComponent<GameConfigs>();
            boot.AddComponent<AndroidInApps>();
            boot.AddComponent<UnityAdsExample>();
        });
        Host.Scene("Menu", () => Screen<MenuAnims>("Ant", "TitleA", "TitleN", "TitleT", "Play", "More", "Noads"));
        Host.Scene("Loading", () => Script<Loading>(Obj("Loading")));
        Host.Scene("ThemeSelection", () => Screen<ThemeSelAnims>("HomeBtn", "MoreBtn", "HomeLock"));
        Host.Scene("AntSelection", () =>
        {
            Screen<AntSelectionButtonActions>("PlayButton", "Lock2", "Lock3", "Lock4", "Lock5", "Lock6", "Lock7");
            Obj("Ants");
            Obj("AntFlyStatus").AddComponent<Text>();
        });
        Host.Scene("FarmScene", () =>
        {
            ParticleSystem effect = Obj("Effect").AddComponent<ParticleSystem>();
            GameObject canvas = Obj("InGameCanvas");
            // Ant1 to Ant7 are all built on every load, and they share the one Effect and
            // InGameCanvas.
            GameObject[] ants = Enumerable.Range(1, 7).Select(i => Ant<AntController>("Ant" + i, effect, canvas)).ToArray();
            // Names go in name, value pairs and must match fields of GameManager; the same ant
            // array is then handed to the camera.
            Script<GameManager>(Obj("GameManager"), "AntPositions", Spots(), "Ants", ants,
                "TargetText", Label("TargetText", canvas), "TimeText", Label("TimeText", canvas),
                "UpButton", Obj("UpButton", canvas), "DownButton", Obj("DownButton", canvas),
                "HelpPopup", Obj("HelpPopup"), "PausePopup", Obj("PausePopup"));
            // Targets and LookTargets are parallel: entry i of each belongs to Ant(i+1).
            Script<SmoothFollow>(Obj("Camera"), "Targets", ants.Select(a => a.transform).ToArray(),
                "LookTargets", ants.Select(a => a.GetComponent<AntController>().FrontPoint).ToArray(),
                "distance", 10f, "height", 5f, "rotationDamping", 3f, "heightDamping", 2f);
            // The car starts 30 units from CarEnd, and both sit at z 20.
            Script<CarDriving>(Obj("Car", null, new Vector3(-15f, 0f, 20f)),
                "mt_endPoint", Obj("CarEnd", null, new Vector3(15f, 0f, 20f)).transform, "mf_carSpeed", 10f);
        });
        Host.Scene("Interior", () =>
        {
            ParticleSystem effect = Obj("Effect").AddComponent<ParticleSystem>();
            GameObject canvas = Obj("InGameCanvas");
            GameObject ant = Ant<AntControllerInterior>("Ant", effect, canvas);
            Transform look = ant.GetComponent<AntControllerInterior>().FrontPoint;
            Script<GameManagerInterior>(Obj("GameManagerInterior"), "AntPositions", Spots(), "Ant", ant,
                "TargetText", Label("TargetText", canvas), "TimeText", Label("TimeText", canvas), "PausePopup", Obj("PausePopup"));
            Script<SmoothFollowInterior>(Obj("Camera"), "target", ant.transform, "LookTarget", look,
                "distance", 6f, "height", 3f, "rotationDamping", 3f, "heightDamping", 2f);
            Script<FollowTarget>(Obj("TopCamera"), "target", ant.transform, "LookTarget", look);
        });
        Host.Scene("LevelComplete", () => Screen<LevelCompleteAnims>("Ant", "Title", "Next", "More", "Home"));
        Host.Scene("LevelFail", () => Screen<LevelFailAnims>("Ant", "Title", "Retry", "More", "Home"));
        Host.Scene("Store", () => Script<ButtonActions>(Obj("Buttons")));
    }

    /// <summary>
    /// The parent is set before localPosition, so at is relative to the parent. The parent setter
    /// keeps the new object at the world origin, and localPosition then overwrites that.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, Vector3 at = default)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = at;
        return obj;
    }

    static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    // Adds the script and sets its fields, public or [SerializeField], as the scene loader does.
    static T Script<T>(GameObject obj, params object[] fields) where T : MonoBehaviour, new()
    {
        T script = obj.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Fields arrive as name, value pairs such as "distance", 10f. An odd count indexes
            // past the end. An unknown name gives a null FieldInfo and a NullReferenceException. A
            // value of the wrong type makes SetValue throw, so each float needs its f suffix.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
        }
        return script;
    }

    // A screen script whose fields are its named elements, and the screen's buttons.
    static void Screen<T>(params string[] elements) where T : MonoBehaviour, new()
    {
        // Each element name is used twice, as a field name and as the new object's name: "Play"
        // sets field Play to a GameObject named Play. The separate Buttons object carries
        // ButtonActions, so taps reach its methods as well.
        Script<T>(Obj(typeof(T).Name), elements.SelectMany(e => new object[] { e, Obj(e) }).ToArray());
        Script<ButtonActions>(Obj("Buttons"));
    }

    // Six spots in a row, each turned 60 degrees further.
    static GameObject[] Spots() => Enumerable.Range(0, 6).Select(i =>
    {
        // Spot1 sits at the origin facing +Z; Spot6 sits at (20, 0, 0), turned 300 degrees.
        GameObject spot = Obj("Spot" + (i + 1), null, new Vector3(4f * i, 0f, 0f));
        spot.transform.rotation = Quaternion.Euler(0f, 60f * i, 0f);
        return spot;
    }).ToArray();

    // An ant with its controller, animator and rigidbody, and a point one unit ahead and behind.
    static GameObject Ant<T>(string name, ParticleSystem effect, GameObject canvas) where T : MonoBehaviour, new()
    {
        // The ant is at the world origin when its points are made, so FrontPoint lands at (0, 0,
        // 1) and BackPoint at (0, 0, -1) in world space too. Both controller types take the same
        // field names.
        GameObject ant = Obj(name);
        ant.AddComponent<Animator>();
        ant.AddComponent<Rigidbody>();
        Script<T>(ant, "Ant", ant, "FrontPoint", Obj("FrontPoint", ant, Vector3.forward).transform,
            "BackPoint", Obj("BackPoint", ant, new Vector3(0f, 0f, -1f)).transform, "Effect", effect, "InGameCanvas", canvas);
        return ant;
    }
}
