/*
 * Tests the minigame components by building each one in a fresh scene, wiring its fields by name,
 * faking mouse and axis input, then stepping frames and checking positions, private state read
 * through Host.Get, and which hub panel the manager leaves active. The SceneTest base constructor
 * clears Host before each test, and this class's constructor then builds the hub, so every test
 * starts with its own manager and panels. Time advances through Run, which rounds seconds to whole
 * Step frames, or through single Host.Frame(Step) calls. Assertions on destroyed objects compare
 * with null, relying on Unity's overloaded equality.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Program;

public class MinigameTests : SceneTest
{
    /// <summary>
    /// Hub screens; ActivePanel returns the index of the single active one, or -1 when none or
    /// several are active, so a win shows up as a change of index.
    /// </summary>
    readonly GameObject[] panels;
    readonly GamesManager manager;

    public MinigameTests() => manager = Hub(out panels);

    [Fact]
    public void G3_BubblesRiseAndPressingThemFillsTheBar()
    {
        // Left and Right at x ±5 bound where bubbles appear, which the InRange check on the first
        // bubble's x relies on.
        GameObject limits = Make("Limits");
        Make("Left", limits.transform, new Vector3(-5, 0));
        Make("Right", limits.transform, new Vector3(5, 0));
        Make("Top", limits.transform, new Vector3(0, 10));
        // Kept under an inactive holder, so only clones of it move and respond.
        GameObject bubble = Prefab("Bubble");
        bubble.AddComponent<Image>();
        bubble.AddComponent<BubbleSystem>();
        // Two distinct sprites tell bad and good bubbles apart by reference; bubbleType lists bad
        // first and good second.
        Sprite bad = new Sprite(), good = new Sprite();
        Transform parent = Make("Bubbles").transform;
        Image bar = Add<Image>(Make("Bar"));
        // Each range has equal ends, so every bubble rises at exactly 2 with the same small
        // zigzag: 0.5 s gives about 1 unit of rise, hence the > 0.9 check, and the zigzag makes x
        // change.
        var data = new BubbleData { rangeSpeed = new Vector2(2, 2), rangeZigzagAmplitude = new Vector2(0.01f, 0.01f), rangeZigzagFrequency = new Vector2(5, 5) };
        var control = Add<BubblesControl>(Make("BubblesControl"), ("bubble", bubble), ("limits", limits.transform), ("bubbleParent", parent),
            ("bubbleData", data), ("bubblesFinish", 2), ("intervalSpawn", 0.25f), ("bubbleType", new[] { bad, good }),
            ("progressBar", bar), ("manager", manager));

        Run(1.05f);
        Assert.Equal(1, parent.childCount);
        GameObject first = parent.GetChild(0).gameObject;
        Vector3 start = first.transform.position;
        Assert.InRange(start.x, -5f, 5f);
        Run(0.5f);
        Assert.True(first.transform.position.y > start.y + 0.9f && first.transform.position.x != start.x);
        // Unity's == treats a destroyed object as null, so this checks the first bubble was
        // removed within about 6 s of starting.
        Run(4.5f);
        Assert.True(first == null);

        // Re-scans the children on every call, so [0] means whichever bubble of that sprite is
        // first at the moment of the call.
        List<BubbleSystem> Of(Sprite sprite) => Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i))
            .Where(b => b.GetComponent<Image>().sprite == sprite).Select(b => b.GetComponent<BubbleSystem>()).ToList();
        Assert.Equal(parent.childCount, Of(bad).Count + Of(good).Count);
        // Steps frames until at least two bubbles of each kind exist, so every press below has a
        // target; the 100-frame cap bounds the wait.
        for (int i = 0; i < 100 && (Of(bad).Count < 2 || Of(good).Count < 2); i++) Host.Frame(Step);
        // Bad press resets the count to 0; the good press after it makes 1 of bubblesFinish 2, so
        // the bar should read 1/2 = 0.5.
        Of(bad)[0].BubblePressed();
        Assert.Equal(0, Host.Get<int>(control, "bubblesCount"));
        Of(good)[0].BubblePressed();
        Run(0.5f);
        Assert.Equal(0.5f, bar.fillAmount, 3);
        // Another bad press resets to 0, so both following good presses are needed to reach 2; the
        // second one clears every bubble at once, and none spawn in the next 1.1 s.
        Of(bad)[0].BubblePressed();
        Assert.Equal(0, Host.Get<int>(control, "bubblesCount"));
        Of(good)[0].BubblePressed();
        Of(good)[0].BubblePressed();
        Assert.Equal(0, parent.childCount);
        Run(1.1f);
        Assert.Equal(0, parent.childCount);
        // Finishing the bubbles minigame moves the manager to panel 2.
        Assert.Equal(2, ActivePanel(panels));
    }

    /// <summary>
    /// Tag equals the prefab name, and clones get Unity's "(Clone)" suffix, which is how the test
    /// finds them; equal min and max speed fix the rise at 2.
    /// </summary>
    static GameObject PuzzleBubble(string tag)
    {
        GameObject bubble = Prefab(tag);
        bubble.tag = tag;
        Box(bubble, 1, 1);
        Add<BubblesMovement>(bubble, ("minSpeed", 2f), ("maxSpeed", 2f));
        return bubble;
    }

    [Fact]
    public void G4_ClickedBubblesCountAndTheLastGoodOneFreesThePlayer()
    {
        // A 20-wide trigger tagged DestroyBubbles at y 5, above the spawn point at y -5; after 8 s
        // the first spawned bubble is expected to be gone.
        GameObject top = Make("Top", null, new Vector3(0, 5));
        top.tag = "DestroyBubbles";
        Box(top, 20, 1, true);
        // A local factory, so the replay at the end gets a new puzzle with the same settings; each
        // call also makes new prefabs and a new spawn point.
        BubblesPuzzle Puzzle() => Add<BubblesPuzzle>(Make("BubblePuzzle"), ("prefabBubbleMala", PuzzleBubble("BubbleBad")),
            ("prefabBubbleBuena", PuzzleBubble("BubbleGood")), ("bubblesFinish", 2), ("spawnRange", 3f),
            ("spawnArea", Make("Spawn", null, new Vector3(0, -5)).transform), ("intervalSpawn", 0.5f));
        BubblesPuzzle puzzle = Puzzle();
        // Set beforehand so the test can see the finished puzzle clear it on the manager's player.
        PlayerController player = Host.Get<PlayerController>(manager, "player");
        player.minigameTriggered = true;

        Host.Frame(Step);
        // Takes whichever kind spawned first; ?? is usable here because Find returns a plain null
        // when nothing matches.
        GameObject first = GameObject.Find("BubbleBad(Clone)") ?? GameObject.Find("BubbleGood(Clone)");
        Run(8);
        Assert.True(first == null);

        // Waits up to 1000 frames for a clone, then moves it to x 20, outside the Top trigger's
        // width and away from the spawn range around x 0, so the one-to-one click hits only it;
        // the click must destroy it.
        void ClickOn(string name)
        {
            for (int i = 0; i < 1000 && GameObject.Find(name) == null; i++) Host.Frame(Step);
            GameObject bubble = GameObject.Find(name);
            bubble.transform.position = new Vector3(20, 0);
            Click(bubble.transform.position);
            Assert.True(bubble == null);
        }
        // Count trace: good 1, bad back to 0, good 1, good 2, which equals bubblesFinish, finishes
        // the puzzle, releases the player and removes every remaining clone.
        ClickOn("BubbleGood(Clone)");
        Assert.Equal(1, Host.Get<int>(puzzle, "bubblesCount"));
        ClickOn("BubbleBad(Clone)");
        Assert.Equal(0, Host.Get<int>(puzzle, "bubblesCount"));
        ClickOn("BubbleGood(Clone)");
        Assert.False(puzzle.puzzleBubblesFinish);
        ClickOn("BubbleGood(Clone)");
        Assert.True(puzzle.puzzleBubblesFinish);
        Assert.False(player.minigameTriggered);
        Assert.Null(GameObject.Find("BubbleBad(Clone)") ?? GameObject.Find("BubbleGood(Clone)"));

        // Played again: the new puzzle counts from 0
        puzzle.gameObject.SetActive(false);
        // A single good click must not finish it; a count carried over from the old puzzle at 2
        // would.
        BubblesPuzzle again = Puzzle();
        ClickOn("BubbleGood(Clone)");
        Assert.False(again.puzzleBubblesFinish);
    }

    [Fact]
    public void G5_DraggedHandsMatchTheTimeAndWinTheClock()
    {
        // Panel 1 is activated before the clock is built on it.
        panels[1].SetActive(true);
        ClockControl clock = Clock(panels[1], manager);
        Host.Frame(Step);
        Transform hours = Host.Get<Transform>(clock, "hours"), minutes = Host.Get<Transform>(clock, "minutes");
        TextMeshProUGUI text = clock.GetComponent<TextMeshProUGUI>();
        int minute = Host.Get<int>(clock, "minuteTime");
        // Hour and minute are printed with two digits after two spaces and ". ": hourTime 7,
        // minuteTime 5 gives "NEXT TRAIN -  07. 05".
        Assert.Equal($"NEXT TRAIN -  {Host.Get<int>(clock, "hourTime"):00}. {minute:00}", text.text);
        Vector3 guest = Host.Get<Transform>(clock, "minutesGuest").up;
        // The guest hand is rotated 6 degrees per minute about z: minute 15 gives 90 degrees, so
        // its up is (-1, 0, 0).
        Assert.True(guest == new Vector3(-Mathf.Sin(minute * 6 * Mathf.Deg2Rad), Mathf.Cos(minute * 6 * Mathf.Deg2Rad), 0));

        // With the time zeroed, a right click must set a new time: the hour lands in 1..12 and the
        // text no longer shows 00. 00.
        clock.SetTime(0, 0);
        Click(new Vector2(0, 0), 1);
        Assert.InRange(Host.Get<int>(clock, "hourTime"), 1, 12);
        Assert.DoesNotContain("00. 00", text.text);

        // At 3:00, pressing at (0, 1.5) and dragging to (-1.5, 0) is expected to turn the hour
        // hand to point left, like 9 on a dial.
        clock.SetTime(3, 0);
        Input.mousePosition = new Vector2(0, 1.5f);
        Input.SetMouseButton(0, true);
        Host.Frame(Step);
        Input.mousePosition = new Vector2(-1.5f, 0);
        Host.Frame(Step);
        Assert.True(hours.up == Vector3.left);
        Input.SetMouseButton(0, false);
        // After release and 2 s, the bar sits between 0.45 and 0.5, and the dropped hand keeps its
        // angle.
        Run(2);
        Assert.InRange(Host.Get<Image>(clock, "progressBar").fillAmount, 0.45f, 0.5f);
        Assert.True(hours.up == Vector3.left);

        // A second drag, from (0, -2.5) to straight up, must complete the match: the bar reads
        // exactly 1, and 1.1 s later the manager is on panel 2 with inTrain set.
        Input.mousePosition = new Vector2(0, -2.5f);
        Input.SetMouseButton(0, true);
        Host.Frame(Step);
        Input.mousePosition = new Vector2(0, 1.5f);
        Host.Frame(Step);
        Assert.Equal(1, Host.Get<Image>(clock, "progressBar").fillAmount);
        Input.SetMouseButton(0, false);
        Run(1.1f);
        Assert.Equal(2, ActivePanel(panels));
        Assert.True(Host.Get<bool>(manager, "inTrain"));
    }

    [Fact]
    public void G6_ConnectorsOfTheSameColourJoinAndAllJoinedEndsTheGame()
    {
        GameObject connector = Prefab("Connector");
        Box(connector, 1, 1);
        connector.AddComponent<LineRenderer>();
        Add<ConnectorSystem>(connector, ("connectorImage", connector.AddComponent<Image>()));
        Transform left = Make("Left").transform, right = Make("Right").transform;
        GameObject board = Make("Connecting");
        LineRenderer line = board.AddComponent<LineRenderer>();
        // Four colours for three connector pairs, so the Distinct check shows that no two outputs
        // share a colour.
        var colors = new List<Color> { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0) };
        Add<ConnectingControl>(board, ("connectorPrefab", connector), ("leftConnectors", left), ("rightConnectors", right),
            ("connectorColors", colors), ("maxConnectors", 3), ("progressBar", Add<Image>(Make("Bar"))), ("manager", manager), ("mainCamera", Camera.main));
        Host.Frame(Step);
        // After the first frame the control has spawned maxConnectors children under each side.
        ConnectorSystem[] outputs = Enumerable.Range(0, 3).Select(i => left.GetChild(i).GetComponent<ConnectorSystem>()).ToArray();
        ConnectorSystem[] inputs = Enumerable.Range(0, 3).Select(i => right.GetChild(i).GetComponent<ConnectorSystem>()).ToArray();
        // Spaced 2 apart at x ±5, so a mouse position addresses exactly one connector.
        for (int i = 0; i < 3; i++)
        {
            outputs[i].transform.position = new Vector3(-5, i * 2);
            inputs[i].transform.position = new Vector3(5, i * 2);
        }
        Host.Frame(Step);
        Assert.Equal(3, outputs.Select(c => c.connectorColor).Distinct().Count());
        // The key r + 2g + 4b gives red 1, green 2, yellow 3 and blue 4, so equal sorted sequences
        // mean both sides hold the same colours.
        Assert.Equal(outputs.Select(c => c.connectorColor).OrderBy(c => c.r + 2 * c.g + 4 * c.b), inputs.Select(c => c.connectorColor).OrderBy(c => c.r + 2 * c.g + 4 * c.b));
        Assert.All(outputs, c => Assert.Equal(ConnectorType.Output, c.connectorType));
        Assert.Equal(outputs[0].connectorColor, Host.Get<Image>(outputs[0], "connectorImage").color);

        // Press on the source and move to (0, 3): the board line must show 30 points ending at the
        // cursor in the source's colour; then release over the target.
        void Drag(ConnectorSystem from, ConnectorSystem to)
        {
            Input.mousePosition = from.transform.position;
            Input.SetMouseButton(0, true);
            Host.Frame(Step);
            Input.mousePosition = new Vector2(0, 3);
            Host.Frame(Step);
            Assert.True(line.enabled && line.positionCount == 30 && line.GetPosition(29) == new Vector3(0, 3));
            Assert.Equal(from.connectorColor, line.material.color);
            Input.mousePosition = to.transform.position;
            Input.SetMouseButton(0, false);
            Host.Frame(Step);
        }
        ConnectorSystem Match(ConnectorSystem output) => inputs.First(c => c.connectorColor == output.connectorColor);

        // A wrong-colour drop leaves the source enabled and hides the board line.
        Drag(outputs[0], inputs.First(c => c.connectorColor != outputs[0].connectorColor));
        Assert.True(outputs[0].enabled);
        Assert.False(line.enabled);
        // A matching drop disables both ends, leaves the drawn 30-point curve on the source's own
        // line in its colour, and sets progress to 1 of 3.
        Drag(outputs[0], Match(outputs[0]));
        LineRenderer own = outputs[0].GetComponent<LineRenderer>();
        Assert.False(outputs[0].enabled || Match(outputs[0]).enabled);
        Assert.True(own.enabled && own.positionCount == 30 && own.GetPosition(29) == new Vector3(0, 3));
        Assert.Equal(outputs[0].connectorColor, own.material.color);
        Assert.NotEqual(own.material.color, outputs[1].GetComponent<LineRenderer>().material.color);
        Assert.Equal(1f / 3, Host.Get<float>(board.GetComponent<ConnectingControl>(), "progressPercent"));

        // The other two matches reach 3/3, and 1.1 s later panel 2 is active.
        Drag(outputs[1], Match(outputs[1]));
        Drag(outputs[2], Match(outputs[2]));
        Run(1.1f);
        Assert.Equal(2, ActivePanel(panels));
    }

    /// <summary>
    /// Front and Back markers sit 1.2 ahead and behind along the driving axis; the collider gives
    /// length 2 along that axis and width 1.
    /// </summary>
    static GameObject Car(Transform parent, Vector3 position, CarDirection direction, Vector2 size)
    {
        GameObject car = Make("Car", parent, position);
        Add<CarSystem>(car, ("carDirection", direction));
        car.AddComponent<EventTrigger>();
        Box(car, size.x, size.y);
        Vector3 front = direction == CarDirection.Horizontal ? new Vector3(1.2f, 0) : new Vector3(0, 1.2f);
        GameObject points = Make("Points", car.transform, position);
        Make("Front", points.transform, position + front);
        Make("Back", points.transform, position - front);
        return car;
    }

    [Fact]
    public void G7_CarsSlideAlongTheirAxisUntilBlockedAndLeaveTheLot()
    {
        Transform cars = Make("Cars").transform;
        // a spans x -1..1 and b, vertical at x 3, spans y -1..1, so b stands in a's way to the
        // right.
        GameObject a = Car(cars, Vector3.zero, CarDirection.Horizontal, new Vector2(2, 1));
        GameObject b = Car(cars, new Vector3(3, 0), CarDirection.Vertical, new Vector2(1, 2));
        Animator[] cinematics = { Add<Animator>(Make("C0")), Add<Animator>(Make("C1")) };
        foreach (Animator c in cinematics) c.enabled = false;
        Image bar = Add<Image>(Make("Bar"));
        var park = Add<CarParkControl>(Make("CarPark"), ("scaleCollider", 0.1f), ("carParent", cars), ("topRightLimit", Make("TR", null, new Vector3(10, 10)).transform),
            ("bottomLeftLimit", Make("BL", null, new Vector3(-10, -10)).transform), ("progressBar", bar), ("cinematics", cinematics), ("manager", manager));
        Host.Frame(Step);

        // With both mouse axes at 1, the horizontal car moves only in x and stops short of b,
        // between 1.1 and 1.4; with the button still held, it is expected back at the origin 0.6 s
        // later.
        park.SetMoveCar(a.transform);
        Input.SetMouseButton(0, true);
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", 1);
        Run(0.5f);
        Assert.InRange(a.transform.position.x, 1.1f, 1.4f);
        Assert.Equal(0, a.transform.position.y);
        Run(0.6f);
        Assert.Equal(Vector3.zero, a.transform.position);

        Click(Vector2.zero, 1);
        park.SetMoveCar(a.transform);
        Input.SetMouseButton(0, true);
        // Nothing blocks the way left: a passes the -10 limit within 1.2 s, keeps going after
        // release, starts the second cinematic and is then deactivated, leaving the bar at about
        // half with one of the two cars gone.
        Input.SetAxis("Mouse X", -1);
        Run(1.2f);
        Assert.True(a.transform.position.x < -10);
        Input.SetMouseButton(0, false);
        Run(0.5f);
        Assert.True(a.transform.position.x < -11 && a.activeSelf);
        Assert.True(cinematics[1].enabled && !cinematics[0].enabled);
        Run(0.6f);
        Assert.False(a.activeSelf);
        Assert.InRange(bar.fillAmount, 0.4f, 0.5f);

        // b stays selectable; Mouse Y is still 1 from before, so the vertical car leaves upward
        // past y 10 with x fixed at 3.
        Assert.True(b.GetComponent<EventTrigger>().enabled);
        park.SetMoveCar(b.transform);
        Input.SetMouseButton(0, true);
        Input.SetAxis("Mouse X", 0);
        Run(1.2f);
        Assert.True(b.transform.position.y > 10 && b.transform.position.x == 3);
        Input.SetMouseButton(0, false);
        Run(1.1f);
        Assert.False(b.activeSelf);
        Run(1);
        // With both cars out, the manager moves to panel 7.
        Assert.Equal(7, ActivePanel(panels));

        // A right click after the win must restore both cars to their start positions.
        Click(Vector2.zero, 1);
        Assert.True(a.activeSelf && b.activeSelf && b.transform.position == new Vector3(3, 0));
    }

    [Fact]
    public void G8_TurningBothControllersStraightClearsTheDistortion()
    {
        // Each controller sits under a parent at the same x, so its local rotation is measured
        // against an unrotated parent.
        Transform Controller(string name, float x) => Make(name, Make(name + "Parent", null, new Vector3(x, 0)).transform, new Vector3(x, 0)).transform;
        Transform x = Controller("X", -3), y = Controller("Y", 3);
        SpriteRenderer render = Add<SpriteRenderer>(Make("Distortion"));
        Image bar = Add<Image>(Make("Bar"));
        // The mouse is placed before the first frame; facing it from x -3 and x 3 gives the 3-4-5
        // right vectors (3,4)/5 and (-3,4)/5.
        Input.mousePosition = new Vector2(0, 4);
        var control = Add<DistortionControl>(Make("DistortionControl"), ("distortionRender", render), ("distortionControllerX", x), ("distortionControllerY", y),
            ("progressBar", bar), ("manager", manager), ("mainCamera", Camera.main));
        Host.Frame(Step);
        Material material = render.material;
        Assert.True(x.right == new Vector3(3, 4, 0) / 5 && y.right == new Vector3(-3, 4, 0) / 5);
        // Distortion power X tracks the z component of the X controller's local rotation
        // quaternion.
        Assert.Equal(x.localRotation.z, material.GetFloat("_DistortionPowerX"), 3);

        // Activates one controller, holds the mouse 2 units along the parent's right to straighten
        // it, releases, then moves the mouse to (0, -4) to show the released controller no longer
        // follows.
        void Straighten(DistortionControl control, Transform controller, bool isX)
        {
            if (isX) control.SetActiveDistortionX(true); else control.SetActiveDistortionY(true);
            Input.SetMouseButton(0, true);
            Input.mousePosition = controller.position + controller.parent.right * 2;
            Run(0.2f);
            Input.SetMouseButton(0, false);
            Host.Frame(Step);
            Input.mousePosition = new Vector2(0, -4);
            Run(0.2f);
        }
        Straighten(control, x, true);
        Assert.True(x.right == x.parent.right);
        // Straightening X leaves Y turned.
        Assert.NotEqual(0, y.localRotation.z);
        Straighten(control, y, false);
        Assert.True(y.right == y.parent.right);
        // With both straight, after 1 s the powers are 0, the bar is near 1 and alpha is about
        // 0.5; 2.1 s later panel 2 is active and alpha is below 0.1.
        Run(1);
        Assert.Equal(0, material.GetFloat("_DistortionPowerX"), 1);
        Assert.Equal(0, material.GetFloat("_DistortionPowerY"), 1);
        Assert.InRange(bar.fillAmount, 0.99f, 1f);
        Assert.Equal(0.5f, material.GetFloat("_Alpha"), 1);
        Run(2.1f);
        Assert.Equal(2, ActivePanel(panels));
        Assert.True(material.GetFloat("_Alpha") < 0.1f);
    }

    // Corners C0 (0,0), C1 (4,0), C2 (8,0) and C3 (4,4), points between C0-C1 and C1-C3, one enemy bubble at C2.
    MazeControl Maze(float bubbleSpeed, out CornersMazeSystem[] corners, out Transform[] points, out Transform ray, out GameObject[] cinematics)
    {
        // Corners sit on layer 6 with 3D box colliders; mask 1 << 6 = 64 selects only that layer.
        Transform parent = Make("Corners").transform;
        corners = new[] { Vector3.zero, new Vector3(4, 0), new Vector3(8, 0), new Vector3(4, 4) }.Select(p =>
        {
            GameObject corner = Make("Corner", parent, p);
            corner.layer = 6;
            corner.AddComponent<BoxCollider>();
            return Add<CornersMazeSystem>(corner, ("mazeLayers", (LayerMask)(1 << 6)));
        }).ToArray();
        Transform pointsParent = Make("Points").transform;
        points = new[] { new Vector3(2, 0), new Vector3(4, 2) }.Select(p => Make("Point", pointsParent, p).transform).ToArray();
        foreach (Transform point in points)
        {
            point.gameObject.tag = "MazePoint";
            Box(point.gameObject, 0.5f, 0.5f, true);
        }
        Transform bubbles = Make("Bubbles").transform;
        // Placed at 7.8, but the test expects it at C2 (8, 0) after the first frame.
        GameObject bubble = Make("Bubble", bubbles, new Vector3(7.8f, 0));
        bubble.tag = "MazeBubble";
        Box(bubble, 0.5f, 0.5f);
        Add<BubbleEnemyControl>(bubble, ("bubbleSpeed", bubbleSpeed));
        cinematics = new[] { Make("C0"), Make("C1"), Make("C2"), Make("Final") };
        ray = Make("Ray").transform;
        Box(ray.gameObject, 0.5f, 0.5f, true);
        var maze = Add<MazeControl>(Make("Maze"), ("cornersParent", parent), ("bubbleParent", bubbles), ("pointsParent", pointsParent), ("ray", ray),
            ("initCorner", corners[0]), ("raySpeed", 10f), ("distanceArrive", 0.1f), ("cinematics", cinematics.Take(3).ToArray()),
            ("finalCinematics", cinematics[3]), ("manager", manager));
        Add<RayControl>(ray.gameObject, ("control", maze));
        // Final starts inactive; the winning run is expected to activate it.
        cinematics[3].SetActive(false);
        Host.Frame(Step);
        return maze;
    }

    [Fact]
    public void G9_TheRayRunsTheMazeCollectsThePointsAndWins()
    {
        Maze(0, out CornersMazeSystem[] c, out Transform[] points, out Transform ray, out GameObject[] cinematics);
        // The corner graph comes from positions: C0 links only right to C1, C1 links left, right
        // and up but not down, and C3 links down to C1.
        Assert.Equal(new[] { c[1] }, c[0].GetCorners().Select(k => k.cornerMazeSystem));
        Assert.Equal(MazeDirection.Right, c[0].GetUniqueCorner().cornerDirection);
        Assert.Equal(new[] { c[0], c[2], c[3] }, new[] { MazeDirection.Left, MazeDirection.Right, MazeDirection.Up }.Select(d => c[1].CheckDirection(d).cornerMazeSystem));
        Assert.Null(c[1].CheckDirection(MazeDirection.Down));
        Assert.Equal(c[1], c[3].CheckDirection(MazeDirection.Down).cornerMazeSystem);

        // At raySpeed 10, 0.1 s covers 1 unit, short of the point at (2, 0); one frame of left
        // then brings the ray back to C0 with the point still active.
        Input.SetAxis("Horizontal", 1);
        Run(0.1f);
        Input.SetAxis("Horizontal", -1);
        Host.Frame(Step);
        Input.SetAxis("Horizontal", 0);
        Run(0.5f);
        Assert.True(ray.position == Vector3.zero && points[0].gameObject.activeSelf);

        // One frame of right and then one of up queue two moves: 0.3 s covers 3 units and passes
        // point 0, and 0.9 s in total covers 8 units, C0 to C1 to C3, collecting point 1.
        Input.SetAxis("Horizontal", 1);
        Host.Frame(Step);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 1);
        Host.Frame(Step);
        Input.SetAxis("Vertical", 0);
        Run(0.3f);
        Assert.False(points[0].gameObject.activeSelf);
        Assert.True(cinematics[1].activeSelf && !cinematics[0].activeSelf);
        Run(0.6f);
        Assert.True(ray.position == new Vector3(4, 4));
        Assert.False(points[1].gameObject.activeSelf);
        Assert.True(cinematics[3].activeSelf && !cinematics[1].activeSelf);
        // After every point is collected the enemy bubble is gone; a missing object converts to
        // false.
        Assert.False(GameObject.Find("Bubble"));
        // No single panel is active while the final cinematic plays; panel 9 follows.
        Run(2.8f);
        Assert.Equal(-1, ActivePanel(panels));
        Run(1.4f);
        Assert.Equal(9, ActivePanel(panels));
    }

    [Fact]
    public void G9_EnemyBubblesTakeTheBranchNearestTheRayAndRestartTheMaze()
    {
        // Speed 4 covers one 4-unit edge per second: C2 to C1 by 1.1 s, C1 to C0 by about 2.1 s
        // where the ray waits, and reaching it resets the bubble to C2.
        Maze(4, out CornersMazeSystem[] c, out Transform[] points, out Transform ray, out _);
        Transform bubble = GameObject.Find("Bubble").transform;
        BubbleEnemyControl enemy = bubble.GetComponent<BubbleEnemyControl>();
        Assert.Equal(new Vector3(8, 0), bubble.position);
        // Hidden first, so re-enabling it on reset proves the maze restarted.
        points[0].gameObject.SetActive(false);
        Run(1.1f);
        Assert.Same(c[1], Host.Get<CornersMazeSystem>(enemy, "currentCorner"));
        Run(1);
        Assert.Same(c[0], Host.Get<CornersMazeSystem>(enemy, "currentCorner"));
        Run(1.2f);
        Assert.True(bubble.position == new Vector3(8, 0) && points[0].gameObject.activeSelf);
    }

    [Fact]
    public void G11_CameraFollowsThePlayerWithinItsLimits()
    {
        Transform player = Make("Player", null, new Vector3(3, 7)).transform;
        // Camera x is player x + 1 clamped to -5..5, while y and z come from the offset alone: a
        // player at (3, 7) gives (4, 2, -10).
        var camera = Add<CameraMovement>(Make("Camera"), ("player", player), ("offsetCam", new Vector3(1, 2, -10)), ("minX", -5f), ("maxX", 5f));
        Host.Frame(Step);
        Assert.True(camera.transform.position == new Vector3(4, 2, -10));
        player.position = new Vector3(20, 0);
        Host.Frame(Step);
        Assert.True(camera.transform.position == new Vector3(5, 2, -10));
        player.position = new Vector3(-20, 0);
        Host.Frame(Step);
        Assert.True(camera.transform.position == new Vector3(-5, 2, -10));
    }

    [Fact]
    public void G12_BackgroundScrollsWithTime()
    {
        SpriteRenderer sprite = Add<SpriteRenderer>(Make("Fondo"));
        Add<FondoAnim>(sprite.gameObject, ("spriteRenderer", sprite)).speed = 0.5f;
        Run(2);
        // The texture offset advances by speed times elapsed time: 0.5 × 2 s = 1.
        Assert.Equal(1, sprite.material.GetTextureOffset("_MainTex").x, 3);
    }
}
