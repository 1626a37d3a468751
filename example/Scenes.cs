// The example's scenes, built in code as the engine would load them from the scene files.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, z);
        if (tag != null)
            go.tag = tag;
        return go;
    }

    /// <summary>
    /// A UI object.
    /// </summary>
    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static T Make<T>(string name, Transform parent = null) where T : Component => Ui(name, parent).AddComponent<T>();

    /// <summary>
    /// Scene 0: the loading screen.
    /// </summary>
    public static void Loading()
    {
        Transform canvas = Make("Canvas").transform;
        Make("Loading", canvas).AddComponent<LoadingScript>().loadingSlider = Make<Slider>("LoadingSlider", canvas);
    }

    /// <summary>
    /// Scene 3: wipes the saved data.
    /// </summary>
    public static void Reset()
    {
        Make("ClearPrefs").AddComponent<ClearPrefs>();
    }
}
