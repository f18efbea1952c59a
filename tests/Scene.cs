// Shared scene building for the tests: a fresh scene per test, frames, clicks and prefabs.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        // Each test starts from an empty shared scene, which is why parallel runs are disabled.
        Host.Clear();
        GamesManager.bubbleOn = true;
    }

    protected static void Run(float seconds)
    {
        // Rounds to the nearest whole frame count: with a step of 0.02, 0.05 seconds gives
        // floor(2.5 + 0.5) = 3 frames.
        for (int i = 0; i < Mathf.FloorToInt(seconds / Program.Step + 0.5f); i++) Host.Frame(Program.Step);
    }

    // Presses and releases a mouse button at a point of the screen (the main camera maps it one to one).
    protected static void Click(Vector2 screen, int button = 0)
    {
        Input.mousePosition = screen;
        Input.SetMouseButton(button, true);
        Host.Frame(Program.Step);
        // Release comes a frame later, so press and release are seen apart.
        Input.SetMouseButton(button, false);
        Host.Frame(Program.Step);
    }

    /// <summary>
    /// Returns -1 when no panel or more than one is active.
    /// </summary>
    protected static int ActivePanel(GameObject[] panels) =>
        panels.Count(p => p.activeSelf) == 1 ? System.Array.FindIndex(panels, p => p.activeSelf) : -1;

    // A prefab: kept under an inactive holder, so only its clones take part in the scene.
    protected static GameObject Prefab(string name)
    {
        GameObject holder = Program.Make("Prefabs");
        holder.SetActive(false);
        return Program.Make(name, holder.transform);
    }

    protected static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }
}

// Runs the library's coroutines.
public class Runner : MonoBehaviour { }
