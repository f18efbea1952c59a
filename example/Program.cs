// The start: does Unity's part (the scene and the player's mouse) for the hub and the station clock, through the
// stand-in of the Unity engine in stubs/UnityEngine, and prints how the game goes.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public const float Step = 0.02f;

    public static int Main()
    {
        Host.Clear();
        GamesManager manager = Hub(out GameObject[] panels);
        ClockControl clock = Clock(panels[1], manager);
        panels[1].SetActive(true);
        Host.Frame(Step);

        string text = clock.GetComponent<TextMeshProUGUI>().text;
        Console.WriteLine($"Station clock: {text}");
        string[] time = text.Substring(text.IndexOf('-') + 1).Split('.');
        int hour = int.Parse(time[0]), minute = int.Parse(time[1]);

        Image bar = Host.Get<Image>(clock, "progressBar");
        Drag(Host.Get<Transform>(clock, "hours"), hour * 30 + minute / 2, 1.5f, bar);
        Drag(Host.Get<Transform>(clock, "minutes"), minute * 6, 2.5f, bar);
        for (float t = 0; t < 1.5f; t += Step) Host.Frame(Step);

        int panel = Array.FindIndex(panels, p => p.activeSelf);
        bool inTrain = Host.Get<bool>(manager, "inTrain");
        Console.WriteLine($"Progress: {bar.fillAmount:F2}; the manager switched to panel {panel}; in the train: {inTrain}");
        return panel == 2 && inTrain ? 0 : 1;
    }

    // Presses the hand near its tip and drags it round, a few degrees a frame, to the guest hand's angle.
    static void Drag(Transform hand, float targetAngle, float radius, Image bar)
    {
        float angle = Mathf.Atan2(hand.up.y, hand.up.x) * Mathf.Rad2Deg;
        float delta = (90 + targetAngle - angle + 540) % 360 - 180;
        for (int frame = 0; frame <= 60; frame++)
        {
            float a = (angle + delta * frame / 60) * Mathf.Deg2Rad;
            Input.mousePosition = new Vector3(Mathf.Cos(a), Mathf.Sin(a)) * radius;
            Input.SetMouseButton(0, true);
            Host.Frame(Step);
            if (frame % 20 == 0) Console.WriteLine($"  dragging the {hand.gameObject.name} hand, progress {bar.fillAmount:F2}");
        }
        Input.SetMouseButton(0, false);
        Host.Frame(Step);
    }

    // The hub: ten panels, the fade, the player, the two ambient sounds and the main camera.
    public static GamesManager Hub(out GameObject[] panels)
    {
        panels = new GameObject[10];
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i] = Make("Panel " + i);
            panels[i].SetActive(false);
        }
        GameObject fade = Make("Fade");
        fade.SetActive(false);
        GameObject player = Make("Character");
        GameObject camera = Make("Main Camera", null, new Vector3(0, 0, -10));
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        return Add<GamesManager>(Make("GamesManager"),
            ("allGames", panels), ("Fade", Add<Animator>(fade)),
            ("playerAnim", Add<Animator>(player)), ("player", Add<PlayerController>(player)),
            ("cursor", new Texture2D()),
            ("generalAudio", new[] { Add<AudioSource>(Make("Ambient")), Add<AudioSource>(Make("Train")) }),
            ("generalVolume", new float[2]), ("generalMaxVol", new[] { 1f, 0.8f }), ("generalMinVol", new[] { 0.2f, 0.1f }));
    }

    // The station clock: two hands that the player turns (the minute hand is the longer), two guest hands that show the time, the text and the bar.
    public static ClockControl Clock(GameObject panel, GamesManager manager)
    {
        GameObject clock = Make("Clock", panel.transform);
        GameObject hours = Make("hours", clock.transform), minutes = Make("minutes", clock.transform);
        minutes.transform.localEulerAngles = new Vector3(0, 0, 180);
        ClockControl control = Add<ClockControl>(clock,
            ("hours", hours.transform), ("minutes", minutes.transform),
            ("hoursGuest", Make("hoursGuest", clock.transform).transform), ("minutesGuest", Make("minutesGuest", clock.transform).transform),
            ("nextTrainUGUI", Add<TextMeshProUGUI>(clock)), ("progressBar", Add<Image>(Make("Bar", clock.transform))),
            ("manager", manager), ("mainCamera", Camera.main));
        foreach (var (hand, length) in new[] { (hours, 2f), (minutes, 3f) })
        {
            Add<ClockSystem>(hand, ("clockControl", control));
            BoxCollider2D box = Add<BoxCollider2D>(hand);
            box.size = new Vector2(0.4f, length);
            box.offset = new Vector2(0, length / 2);
        }
        return control;
    }

    public static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    // Adds a component and sets its [SerializeField] fields by name, as a loaded scene would.
    public static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component, new()
    {
        T component = go.AddComponent<T>();
        foreach (var (field, value) in fields) Host.Set(component, field, value);
        return component;
    }
}
