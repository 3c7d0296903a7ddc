// The scene that Unity would load, built as its inspector sets it: "Canvas" (GameRoot, UnityAds,
// Purchaser), "Main Camera" under it, "SDK", and the maps of Resources/Level/Scene built with the
// game's own ResLoad.LoadMap.
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Creates Canvas, camera and SDK inactive, wires their fields, then activates them all before
/// loading the maps.
/// </summary>
static class Scene
{
    /// <summary>One grid cell (102.4 canvas units) is 0.5 world units.</summary>
    const float CanvasScale = 0.5f / 102.4f;

    public static void Build(DevelopMode mode)
    {
        GameObject canvas = new GameObject("Canvas");
        // Kept inactive so that its components wake only after developMode, the fog sprites and
        // the test data below are set.
        canvas.SetActive(false);
        RectTransform rect = canvas.AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(2048, 1024);
        rect.localScale = new Vector3(CanvasScale, CanvasScale, CanvasScale);
        GameRoot root = canvas.AddComponent<GameRoot>();
        root.developMode = mode;
        root.fog80 = new Sprite { name = "fog80" };
        root.fog60 = new Sprite { name = "fog60" };
        Inspector(root.testData);
        canvas.AddComponent<UnityAds>();
        Prices(canvas.AddComponent<Purchaser>());

        GameObject camera = new GameObject("Main Camera");
        camera.SetActive(false);
        camera.tag = "MainCamera";
        // Passing false keeps the local values, so the camera sits at local z -10 under the scaled
        // canvas.
        camera.transform.SetParent(canvas.transform, false);
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraCpnt>();

        GameObject sdk = new GameObject("SDK");
        sdk.SetActive(false);
        sdk.AddComponent<SDKMethodCallBack>();
        // The SDK object gets its own Purchaser with the same four prices as the one on the
        // Canvas.
        Prices(sdk.AddComponent<Purchaser>());

        canvas.SetActive(true);
        camera.SetActive(true);
        sdk.SetActive(true);

        string levels = Path.Combine(Resources.root, "Level", "Scene");
        // With no level folder the scene is built without maps and no error.
        if (!Directory.Exists(levels)) return;
        // The ordinal sort gives the same load order on every system. Each map is disabled as soon
        // as it is loaded.
        foreach (string file in Directory.GetFiles(levels).OrderBy(f => f, System.StringComparer.Ordinal))
            ResLoad.LoadMap("Level/Scene/" + Path.GetFileNameWithoutExtension(file)).SetActive(false);
    }

    static void Prices(Purchaser p)
    {
        p.product_01Value = 0.99f;
        p.product_02Value = 4.99f;
        p.product_03Value = 9.99f;
        p.product_04Value = 19.99f;
    }

    /// <summary>The values the Unity inspector gives GameRoot's test data.</summary>
    static void Inspector(GameDataBase d)
    {
        d.androidLogoTime = 3;
        d.iphoneLogoTime = 3;
        // The chained assignment gives all five of these the same speed of 2.
        d.roleDefaultSpeed = d.roleGreenSpeed = d.roleRedSpeed = d.roleYellowSpeed = d.rolePurpleSpeed = 2;
        // Blue's wider probes leave less room for the overshoot of a stop, so its roles go slower.
        d.roleBlueSpeed = 1.5f;
        d.roleDefaultAnimSpeed = d.roleGreenAnimSpeed = 1;
        d.roleRedAnimSpeed = d.roleYellowAnimSpeed = d.roleBlueAnimSpeed = d.rolePurpleAnimSpeed = 1.2f;
        d.cameraMenuSpeed = 0;
        d.cameraDefaultSpeed = d.cameraGreenSpeed = 0.3f;
        d.cameraRedSpeed = d.cameraYellowSpeed = d.cameraBlueSpeed = d.cameraPurpleSpeed = 0.4f;
        // Each clip carries only a name, which is what the player's show command prints for music
        // and sound.
        d.audioRed = Clip("red"); d.audioGreen = Clip("green"); d.audioBlue = Clip("blue");
        d.audioYellow = Clip("yellow"); d.audioPurple = Clip("purple"); d.audioMenu = Clip("menu");
        d.auidoFailur = Clip("failure"); d.audioSwapSFX = Clip("swap");
        d.audioPowerTriggerSFX = Clip("trigger"); d.audioPowerInstantSFX = Clip("instant");
        d.audioPowerContinuEmergeSFX = Clip("emerge"); d.audioPowerContinuVanishSFX = Clip("vanish");
        d.audioPowerDoorSFX = Clip("door"); d.audioPowerKeySFX = Clip("key"); d.audioPowerVortexSFX = Clip("vortex");
        d.audioPowerFlowerSFX = Clip("flower"); d.audioPowerFlowerWallSFX = Clip("flowerwall");
        d.audioPowerLaserSFX = Clip("laser"); d.audioPowerPerfMoveSFX = Clip("perfect");
        d.audioRoleBlockedSFX = Clip("blocked"); d.audioRolePurchaseSFX = Clip("purchase");
        d.audioCoinSFX = Clip("coin"); d.audioWatchAdSFX = Clip("watchad");
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }
}
