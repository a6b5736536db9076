// The host, as the Unity player: builds the scene, then runs a second of frames for each line of standard input.
using System;
using System.Diagnostics;
using UnityEngine;

public static class Play
{
    public static GameObject Build(bool instantiatePrefabs)
    {
        // The scene list is static, so every Build empties it first; a second Build would
        // otherwise count the sprites of the first.
        GameObject.scene.Clear();
        Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
        var host = new GameObject("Sprite Profiler");
        var creator = host.AddComponent<SpriteCreatorMany>();
        host.AddComponent<ProfileStatsMany>();
        for (int i = 0; i < 16; i++)
        {
            creator.textures[i] = new Texture2D(32 + i, 32 + i);
            creator.prefabs[i] = new GameObject("Sprite Prefab " + i) { tag = "Respawn" };
            creator.prefabs[i].AddComponent<SpriteRenderer>();
            GameObject.Destroy(creator.prefabs[i]); // a prefab asset is not in the scene
        }
        creator.InstantiatePrefabs = instantiatePrefabs;
        host.SendMessage("Awake");
        host.SendMessage("Start");
        return host;
    }

    public static void Frame(GameObject host, float deltaTime)
    {
        Time.deltaTime = deltaTime;
        host.SendMessage("Update");
        host.SendMessage("OnGUI");
        Input.leftButtonDown = false; // a click counts on the first frame only
    }

    // Arguments: "prefabs", and a RuntimePlatform name such as "Android". Each line: "x y" clicks there, "esc" holds Escape.
    public static void Main(string[] args)
    {
        foreach (var arg in args)
            if (Enum.TryParse(arg, out RuntimePlatform platform)) Application.platform = platform;
        var host = Build(Array.IndexOf(args, "prefabs") >= 0);
        // Reading stops at the end of input or once Application.Quit has been called.
        for (string line; !Application.isQuitting && (line = Console.ReadLine()) != null;)
        {
            var xy = line.Split(' ');
            if (xy.Length == 2 && float.TryParse(xy[0], out float x) && float.TryParse(xy[1], out float y))
                (Input.mousePosition, Input.leftButtonDown) = (new Vector3(x, y, 0), true);
            // Any line other than "esc" releases Escape.
            Input.escapeHeld = line == "esc";
            var clock = Stopwatch.StartNew();
            // Frames run for about 1.1 seconds so that at least one full second of deltaTime
            // builds up and the overlay redraws before the line is printed.
            for (double last = 0, now = 0; now < 1.1; last = now)
            {
                now = clock.Elapsed.TotalSeconds;
                Frame(host, (float)(now - last));
            }
            // Only objects tagged Respawn are counted, so the destroyed prefabs never are and the
            // clones always are, as in "10 sprites in the scene".
            Console.WriteLine(GUI.lastLabel + GameObject.FindGameObjectsWithTag("Respawn").Length + " sprites in the scene");
        }
    }
}
