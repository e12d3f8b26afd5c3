// The host's part: builds in code what the Unity scene held, from the project's own classes, then runs its frames.
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static GameObject satelite, debree;
    public static Text sats = new(), collisions = new(), debrees = new();
    public static Transform camera;

    public static void Main(string[] args)
    {
        if (args is ["generate"])
        {
            DatabaseParcer.GenerateDatabase();
            return;
        }
        BuildScene();
        Stopwatch clock = Stopwatch.StartNew();
        for (int frame = 1; !Application.quit; frame++)
        {
            if (!Console.IsInputRedirected && Console.KeyAvailable)
            {
                string key = Console.ReadKey(true).Key.ToString();
                Input.horizontal = key == "RightArrow" ? 1 : key == "LeftArrow" ? -1 : 0;
                Input.vertical = key == "UpArrow" ? 1 : key == "DownArrow" ? -1 : 0;
                if (Enum.IsDefined(typeof(KeyCode), key))
                {
                    Input.keys.Add(Enum.Parse<KeyCode>(key));
                }
            }
            // Frames are paced at 50 a second, and each one's step is the real time it took, as in Unity.
            Thread.Sleep(Math.Max(0, 20 - (int)clock.ElapsedMilliseconds));
            float step = (float)clock.Elapsed.TotalSeconds;
            clock.Restart();
            Application.RunFrame(step);
            if (frame % 50 == 0)
            {
                Vector3 at = camera.position;
                Console.WriteLine($"{sats.text} | {collisions.text} | {debrees.text} | time scale {Time.timeScale} | camera ({at.x:F0}, {at.y:F0}, {at.z:F0})");
            }
        }
    }

    public static void BuildScene()
    {
        GameObject.scene.Clear();
        GameObject earth = new("Earth") { tag = "Respawn" };
        earth.transform.localScale = Scale(2000);
        earth.AddComponent<Planet>();
        earth.AddComponent<SphereCollider>();
        Zone(earth, 2);

        debree = new("Debree", false) { tag = "Debree" };
        debree.transform.localScale = Scale(0.1f);
        debree.AddComponent<Rigidbody>();
        debree.AddComponent<Debree>();

        // At this scale Planet's pull keeps the speed that Satelite.Setup gives on a circular orbit.
        satelite = new("Satelite", false) { tag = "sat" };
        satelite.transform.localScale = Scale(16 * 16 / 900f);
        satelite.AddComponent<Rigidbody>();
        satelite.AddComponent<BoxCollider>();
        Zone(satelite, 100);
        Set(satelite.AddComponent<Satelite>(), "debree", debree);

        Set(new GameObject("Spawner").AddComponent<Spawner>(), "satelight", satelite);
        UI ui = new GameObject("UI").AddComponent<UI>();
        Set(ui, "sats", sats);
        Set(ui, "collisions", collisions);
        Set(ui, "debree", debrees);
        GameObject view = new("Main Camera");
        view.transform.position = new(0, 0, -5000);
        view.AddComponent<CamraControler>();
        camera = view.transform;
        new GameObject("Time").AddComponent<TimeControler>();
    }

    static Vector3 Scale(float size) => new(size, size, size);

    static void Zone(GameObject obj, float radius)
    {
        SphereCollider zone = obj.AddComponent<SphereCollider>();
        zone.isTrigger = true;
        zone.radius = radius;
    }

    static void Set(object script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
