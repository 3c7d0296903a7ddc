using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>Tests that call the game's code in the test process share its statics, so they run one at a time.</summary>
[CollectionDefinition("In-process game", DisableParallelization = true)]
public class InProcessGame { }

/// <summary>
/// The scene objects the game's code looks up, built once per process: "Canvas" with GameRoot
/// (kept disabled, so its Start never boots the whole game) and Purchaser, a main camera, audio,
/// "SDK", and the in-process player loop for tests that need frames.
/// </summary>
static class World
{
    static GameRoot root;

    public static GameRoot Root
    {
        get
        {
            if (root != null) return root;
            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<RectTransform>().localScale = Vector3.one * (0.5f / 102.4f);
            root = canvas.AddComponent<GameRoot>();
            root.enabled = false;
            canvas.AddComponent<Purchaser>();
            foreach (var f in typeof(GameDataBase).GetFields())
                if (f.FieldType == typeof(AudioClip)) f.SetValue(root.testData, new AudioClip { name = f.Name });
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.SetParent(canvas.transform, false);
            camera.AddComponent<Camera>();
            root.mainCamera = camera.AddComponent<CameraCpnt>();
            root.mainCamera.enabled = false;
            AudioMgr.Init();
            AudioMgr.SwitchSound(true);
            // Kept for the process: UILogic holds on to the first "SDK" it finds.
            GameObject sdk = new GameObject("SDK");
            sdk.AddComponent<SDKMethodCallBack>();
            sdk.AddComponent<Purchaser>();
            return root;
        }
    }

    /// <summary>The scene's "SDK" object, where the Android stand-in sends its answers.</summary>
    public static SDKMethodCallBack Sdk
    {
        get { return Root != null ? GameObject.Find("SDK").GetComponent<SDKMethodCallBack>() : null; }
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step(1f / 60);
    }

    public static void Run(IEnumerator routine)
    {
        while (routine.MoveNext()) if (routine.Current is IEnumerator) Run((IEnumerator)routine.Current);
    }
}
