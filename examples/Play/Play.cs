// The start: builds each scene as Unity would, then runs typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public static class Play
{
    /// <summary>
    /// Build refills this each time SampleScene loads, and spawn and the tests read it; the prefabs
    /// here are never live, so only their Instantiate copies act.
    /// </summary>
    public static readonly Dictionary<string, GameObject> prefabs = new();

    static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        // This is subscribed before the first LoadScene because that call raises sceneLoaded at
        // once; in the other order MainMenu would load empty.
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene("MainMenu");
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            try
            {
                // Runs of spaces make no empty words, and an empty line makes none, so it matches
                // no branch and prints usage.
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (FormatException)
            {
                Console.WriteLine("usage: mouse X Y | click left|right | button OBJECT METHOD | spawn Soul|Shot X Y | wait SECONDS");
                // Every Parse runs before its command acts, so a rejected line changes nothing and
                // prints no report.
                continue;
            }
            // Stub sources stay playing until reset, so this lists the sounds started by this
            // command and clears them below, and each play shows in one report.
            var sounds = Engine.live.Select(g => g.GetComponent<AudioSource>()).Where(s => s?.isPlaying == true).ToList();
            Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, souls {GameObject.Find("Player")?.GetComponent<PlayerMotor>().souls}, sounds: {string.Join(", ", sounds.Select(s => s.gameObject.name))}");
            sounds.ForEach(s => s.isPlaying = false);
            foreach (var t in Engine.live.Select(g => g.transform))
            {
                Console.WriteLine($"  {t.gameObject.name} at ({t.position.x:0.00}, {t.position.y:0.00}) facing ({t.right.x:0.00}, {t.right.y:0.00})");
            }
        }
    }

    static void Command(string[] w)
    {
        // The word count must match exactly, so "mouse 3" or "click left now" falls through to
        // usage.
        bool Is(string command, int words) => w.Length == words && w[0] == command;
        if (Is("mouse", 3))
        {
            Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]));
        }
        else if (Is("click", 2) && (w[1] == "left" || w[1] == "right"))
        {
            InputAction.Press("<Mouse>/" + w[1] + "Button");
        }
        else if (Is("button", 3) && GameObject.Find(w[1]) != null)
        {
            GameObject.Find(w[1]).SendMessage(w[2]);
        }
        else if (Is("spawn", 4) && prefabs.ContainsKey(w[1]))
        {
            UnityEngine.Object.Instantiate(prefabs[w[1]], new Vector3(float.Parse(w[2]), float.Parse(w[3])), Quaternion.identity);
        }
        else
        {
            // Any line not matched above, including an unknown object or prefab name, throws here
            // unless it is a two-word wait.
            Wait(Is("wait", 2) ? float.Parse(w[1]) : throw new FormatException());
        }
    }

    public static void Wait(float seconds)
    {
        // The steps are a fixed 0.02 s, counted by rounding: 0.5 gives 25, 0.03 gives 1.5, rounded
        // to even as 2, 0.01 gives 0, and a negative time runs none.
        for (int frame = 0; frame < MathF.Round(seconds / 0.02f); frame++)
        {
            Engine.Step(0.02f);
        }
    }

    // Each scene's objects, set as the inspector would.
    public static void Build(Scene scene)
    {
        if (scene.name != "SampleScene")
        {
            var menu = new GameObject("Menu");
            menu.AddComponent<SceneChange>().Button = menu.AddComponent<AudioSource>();
            return;
        }
        // Camera.main finds this camera by its tag, and at the origin the cursor (3, 4) maps to
        // world (3, 4).
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("Soulsound") { tag = "Soulsound" }.AddComponent<AudioSource>();
        var player = new GameObject("Player") { tag = "Player" };
        // The body makes the stub report contacts with bodiless objects such as souls.
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<PlayerMotor>();
        var placer = player.AddComponent<SkeletonPlacer>();
        placer.placed = player.AddComponent<AudioSource>();
        var shot = Prefab("SkeletonShot", 0.1f);
        shot.AddComponent<ShotScript2>().speed = 5;
        GameObject Skeleton(string name, int skeleNum)
        {
            var skeleton = Prefab(name).AddComponent<ShootingSkeleton>();
            (skeleton.skeleNum, skeleton.shot) = (skeleNum, shot);
            return skeleton.gameObject;
        }
        (placer.skeletonRight, placer.skeletonUp, placer.skeletonLeft, placer.skeletonDown) = (Skeleton("SkeletonRight", 1), Skeleton("SkeletonUp", 2), Skeleton("SkeletonLeft", 3), Skeleton("SkeletonDown", 4));
        var spawner = new GameObject("Spawner").AddComponent<SpawnerScript>();
        spawner.transform.position = new Vector3(6, 4);
        (spawner.FodderEnemy, spawner.TankEnemy, spawner.ShieldEnemy) = (Prefab("Fodder", 0.4f, true), Prefab("Tank", 0.8f, true), Prefab("Shield", 0.6f, true));
        prefabs["Soul"] = Prefab("Soul", 0.2f);
        // Because the soul is a trigger, its contact arrives as OnTriggerEnter2D with the other
        // Collider2D.
        prefabs["Soul"].GetComponent<Collider2D>().isTrigger = true;
        prefabs["Soul"].AddComponent<SoulScript>().speed = 4;
        prefabs["Shot"] = Prefab("Shot", 0.1f);
        prefabs["Shot"].AddComponent<ShotScript>().speed = 10;
    }

    static GameObject Prefab(string name, float radius = 0.5f, bool body = false)
    {
        // The prefab flag keeps this object out of the live list, and AddComponent wakes only live
        // objects, so its scripts run only in Instantiate copies.
        var prefab = new GameObject(name, true);
        prefab.AddComponent<Collider2D>().radius = radius;
        if (body)
        {
            prefab.AddComponent<Rigidbody2D>();
        }
        return prefab;
    }
}
