/*
 * Exercises the LanlaVia Maths, Moves and Saves helpers against values worked by hand: ranges and
 * mapping, weighted picks, vector geometry, sight and side tests, operations and expressions,
 * timed and per-frame motion, easing and curve functions, effects, explosion force and save files.
 * Scene objects come from Program's Make and the local factories At and Solid. Coroutines are
 * started on a Runner component and driven with Run, so each timed check samples near the midpoint
 * and again just after the end. Vectors are compared with a distance tolerance through Near.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanlaVia.Maths;
using LanlaVia.Moves;
using LanlaVia.Saves;
using LanlaVia.Texts;
using UnityEngine;
using Xunit;
using static Program;

public class LanlaViaTests : SceneTest
{
    /// <summary>
    /// Floats drift through rotations and sums, so vectors are compared by distance, with a default
    /// tolerance of 1E-3, and the message shows both values.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 1E-3f) =>
        Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"expected {expected}, got {actual}");

    /// <summary>
    /// A point with no collider: physics queries and ray checks cannot hit it.
    /// </summary>
    static Transform At(float x, float y, float z = 0) => Make("Point", null, new Vector3(x, y, z)).transform;

    /// <summary>
    /// Adds a BoxCollider and a layer so the point can block rays or be found by overlap queries;
    /// layer masks in the tests below select on this layer.
    /// </summary>
    static Transform Solid(float x, float y, float z, int layer = 0)
    {
        Transform t = At(x, y, z);
        t.gameObject.AddComponent<BoxCollider>();
        t.gameObject.layer = layer;
        return t;
    }

    [Fact]
    public void L1_MapAndRanges()
    {
        FloatRange from = new FloatRange(0, 10), to = new FloatRange(100, 200);
        IntRange intFrom = new IntRange(0, 10), intTo = new IntRange(100, 200);
        // Each overload maps 5 in 0..10 to 100..200: 100 + 5 / 10 × 100 = 150. Overloads given
        // only the source range map into 0..1, so 2.5 gives 0.25 and 5 gives 0.5.
        Assert.Equal(new[] { 150f, 0.25f, 150, 0.5f, 150, 150, 150, 0.5f, 150, 150 }, new[] {
            Maths.Map(5, 0, 10, 100, 200), Maths.Map(2.5f, 0, 10), Maths.Map(5, from, to), Maths.Map(5, from), Maths.Map(5, 0, 10, to),
            Maths.Map(5, from, 100, 200), Maths.Map(5, intFrom, intTo), Maths.Map(5, intFrom), Maths.Map(5, 0, 10, intTo), Maths.Map(5, intFrom, 100, 200) });
        Assert.Equal(10, from.range);
        // Float ranges include the max (10 passes), while the int random below stays in 0..9, so
        // int draws never return the max.
        Assert.True(from.IsInRange(10) && !from.IsInRange(10.5f) && intFrom.IsInRange(0) && !intFrom.IsInRange(11));
        for (int i = 0; i < 50; i++)
        {
            Assert.InRange(from.GetRandomValue(), 0f, 10f);
            Assert.InRange(intFrom.GetRandomValue(), 0, 9);
        }
        // Reading randomValue twice gives the same number.
        Assert.Equal(intFrom.randomValue, intFrom.randomValue);
    }

    [Fact]
    public void L2_WeightedPick()
    {
        Sprite a = new Sprite { name = "a" }, b = new Sprite { name = "b" };
        var items = new List<PercentElement> { new PercentElement { percent = 30, item = a }, new PercentElement { percent = 70, item = b } };
        // With an explicit roll, 0 and 30 both fall in the first 30-percent band and give a; roll
        // 31 with the flag set gives b.
        Assert.Same(a, Maths.GetPercentItem(items, 0));
        Assert.Same(a, Maths.GetPercentItem(items, 30));
        Assert.Same(b, Maths.GetPercentItem(items, 31, true));
        int picksOfA = Enumerable.Range(0, 2000).Count(_ => Maths.GetPercentItem(items) == a);
        // a has weight 30 of 100, so about 600 of 2000 draws; the band 450..800 allows for chance.
        Assert.InRange(picksOfA, 450, 800);
        Sprite c = new Sprite { name = "c" }, never = new Sprite { name = "never" };
        // Weights need not sum to 100: c has 2 of 4, so about 2000 of 4000 draws, and a zero
        // weight is never picked.
        var weighted = new List<PercentElement> { new PercentElement { percent = 0, item = never }, new PercentElement { percent = 1, item = a },
            new PercentElement { percent = 1, item = b }, new PercentElement { percent = 2, item = c } };
        var picks = Enumerable.Range(0, 4000).Select(_ => Maths.GetPercentItem(weighted)).ToList();
        Assert.DoesNotContain(never, picks);
        Assert.InRange(picks.Count(p => p == c), 1800, 2200);
    }

    [Fact]
    public void L3_NearestObjectDirectionsAndAngles()
    {
        Transform parent = At(0, 0);
        GameObject[] objects = { Make("far", parent, new Vector3(5, 0)), Make("near", parent, new Vector3(1, 1)), Make("mid", parent, new Vector3(-3, 0)) };
        Transform origin = At(0, 0);
        // near at (1, 1) is 1.41 away, against 3 for mid and 5 for far; every overload must agree,
        // including the one that searches the parent's children.
        Assert.All(new[] { Maths.GetNearObject(Vector3.zero, objects), Maths.GetNearObject(Vector3.zero, objects.ToList()),
            Maths.GetNearObject(origin, objects), Maths.GetNearObject(origin, objects.ToList()), Maths.GetNearObject(origin, parent) }, o => Assert.Same(objects[1], o));

        Assert.True(Maths.GetDirection(Vector2.zero, new Vector2(0, 2)) == Vector2.up);
        Assert.True(Maths.GetDirection(Vector3.zero, new Vector3(0, 0, 3)) == Vector3.forward);
        Transform up = At(0, 3, 4);
        // GetDirection normalises: in Vector2 mode z is dropped, so (0, 3, 4) becomes (0, 3) and
        // then up; in Vector3 mode it is (0, 3, 4) / 5 = (0, 0.6, 0.8).
        Assert.True(Maths.GetDirection<Vector2>(origin, up, VectorDirection.Vector2) == Vector2.up);
        Assert.True(Maths.GetDirection<Vector3>(origin, up, VectorDirection.Vector3) == new Vector3(0, 0.6f, 0.8f));

        // In 2D the angle is taken in the xy plane from +x: (0, 1) gives 90 and (-1, 0) gives 180.
        // In 3D it is taken from forward: (1, 0, 0) gives 90 and (0, 0, 5) gives 0. An unknown
        // mode gives null.
        Assert.Equal(90, Maths.AngleToTarget(origin, At(0, 1), GraphicsMode.TwoD).Value, 3);
        Assert.Equal(180, Maths.AngleToTarget(origin, new Vector3(-1, 0), GraphicsMode.TwoD).Value, 3);
        Assert.Equal(90, Maths.AngleToTarget(origin, At(1, 0), GraphicsMode.ThreeD).Value, 3);
        Assert.Equal(0, Maths.AngleToTarget(origin, At(0, 0, 5), GraphicsMode.ThreeD).Value, 3);
        Assert.Null(Maths.AngleToTarget(origin, Vector3.one, (GraphicsMode)7));

        Assert.True(Maths.GetReflectedDirection2D(new Vector2(1, -1), Vector2.up) == new Vector2(1, 1));
        Assert.True(Maths.GetReflectedDirection(new Vector3(1, -1, 0), Vector3.up) == new Vector3(1, 1, 0));
        Assert.Equal(1, Maths.GetRandomDirection().magnitude, 4);
        Near(Vector3.up, Maths.RotateAroundPoint(Vector3.right, Vector3.zero, Quaternion.AngleAxis(90, Vector3.forward)));
    }

    [Fact]
    public void L4_Geometry()
    {
        Vector3 end = new Vector3(10, 0, 0);
        // (5, 3) drops onto the segment at (5, 0). (15, 3) lies past the end, so
        // ClosestPointOnLine clamps to the end while ProjectPointOnLine, which takes the point
        // first, stays on the infinite line at (15, 0).
        Near(new Vector3(5, 0, 0), Maths.ClosestPointOnLine(Vector3.zero, end, new Vector3(5, 3, 0)));
        Near(end, Maths.ClosestPointOnLine(Vector3.zero, end, new Vector3(15, 3, 0)));
        Near(new Vector3(15, 0, 0), Maths.ProjectPointOnLine(new Vector3(15, 3, 0), Vector3.zero, end));
        // The plane normal need not be unit length: up × 2 still just removes y.
        Near(new Vector3(1, 0, 2), Maths.ClosestPointOnPlane(Vector3.zero, Vector3.up * 2, new Vector3(1, 5, 2)));
        // The default box spans -0.5..0.5, so x = 5 clamps to 0.5 while y = 0.2 is kept.
        Near(new Vector3(0.5f, 0.2f, 0), Maths.ClosestPointOnSurface(Solid(0, 0, 0).GetComponent<BoxCollider>(), new Vector3(5, 0.2f, 0)));
        Near(new Vector2(5, 5), Maths.GetLineIntersection(Vector2.zero, new Vector2(10, 10), new Vector2(0, 10), new Vector2(10, 0)).Value);
        // The lines y = x and y = 5 - x meet at (2.5, 2.5), which lies outside both segments, so
        // the result is null; parallel lines also give null.
        Assert.Null(Maths.GetLineIntersection(Vector2.zero, new Vector2(1, 1), new Vector2(5, 0), new Vector2(6, -1)));
        Assert.Null(Maths.GetLineIntersection(Vector2.zero, Vector2.right, Vector2.up, new Vector2(1, 1)));
        // (right - origin) × (forward - origin) = (0, -1, 0), which is the expected down.
        Near(Vector3.down, Maths.GetPlaneNormal(Vector3.zero, Vector3.right, Vector3.forward));
        Near(Vector3.left, Maths.GetPerpendicularVector(Vector3.forward));
        Near(new Vector3(2, 6, 12), Maths.MultiplyVec3s(new Vector3(1, 2, 3), new Vector3(2, 3, 4)));
        Near(new Vector3(3, 0, 0), Maths.GetPointOnLineSegment(Vector3.zero, end, 0.3f));

        Transform[] points = { At(0, 0), At(4, 2), At(2, 4) };
        // The midpoint of (0, 0) and (4, 2) is (2, 1); the average of all three points is (6 / 3,
        // 6 / 3) = (2, 2).
        Near(new Vector3(2, 1), Maths.GetMidpoint(points[0], points[1]));
        Near(new Vector3(2, 2), Maths.GetAveragePosition(points));
        Near(new Vector3(2, 2), Maths.GetAveragePosition(points.ToList()));
        Vector3[] expected = { Vector3.zero, new Vector3(4, 2), new Vector3(2, 4) };
        Assert.Equal(expected, Maths.GetPositionsArray(points));
        Assert.Equal(expected, Maths.GetPositionsArray(points.ToList()));
        Assert.Equal(expected, Maths.GetPositionsList(points));
        Assert.Equal(expected, Maths.GetPositionsList(points.ToList()));
        for (int i = 0; i < 50; i++)
        {
            Vector3 v = Maths.GetRandomVectorInRange(Vector3.zero, new Vector3(1, 2, 3));
            Assert.True(v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 2 && v.z >= 0 && v.z <= 3);
            Assert.True(Vector3.Distance(Maths.GetRandomPointInRadius(Vector3.one * 5, 2), Vector3.one * 5) <= 2);
        }
    }

    [Fact]
    public void L5_SightAndSides()
    {
        Assert.True(Maths.IsInRange(1, 1.0004f, 0.001f));
        // A gap of 0.001 at tolerance 0.001 fails, while a gap of 0.0004 passes.
        Assert.False(Maths.IsInRange(1, 1.001f, 0.001f));
        Transform observer = At(0, 0, 0), ahead = Solid(0, 0, 5), aside = Solid(5, 0, 5);
        LayerMask walls = 1 << 3;
        // The observer has no rotation, so it faces +z. ahead gives a dot of 1, which passes 0.9.
        // aside at 45° gives 0.707, which fails. At(1, 0, 5) gives about 0.98, which passes the
        // default threshold.
        Assert.True(Maths.IsLookingAtTarget(observer, ahead, 0.9f) && Maths.IsLookingAtTarget(observer, ahead, 0.9f, true));
        Assert.False(Maths.IsLookingAtTarget(observer, aside, 0.9f));
        Assert.True(Maths.IsLookingAtTarget(observer, At(1, 0, 5)));
        // With the ray check on, a max distance of 3 cannot reach ahead at 5, and At(0, 0, 7) has
        // no collider for the ray to hit.
        Assert.False(Maths.IsLookingAtTarget(observer, ahead, 0.9f, true, 3) || Maths.IsLookingAtTarget(observer, At(0, 0, 7), 0.9f, true));
        // aside is 45° off forward, inside a 100° cone and outside an 80° one, which fits the
        // angle being the full width of the cone.
        Assert.True(Maths.IsInFieldOfView(observer, aside, 100));
        Assert.False(Maths.IsInFieldOfView(observer, aside, 80));
        Assert.True(Maths.IsInView(observer, ahead, 10, 60, walls) && Maths.IsTargetVisible(observer, ahead, walls));
        Assert.False(Maths.IsInView(observer, ahead, 3, 60, walls) || Maths.IsInView(observer, aside, 10, 60, walls));

        // A layer-3 wall at z = 2.5 blocks the line to ahead. The line to aside crosses z = 2.5 at
        // x = 2.5, beyond the box's -0.5..0.5, so aside stays visible.
        Solid(0, 0, 2.5f, 3);
        Assert.False(Maths.IsInView(observer, ahead, 10, 60, walls) || Maths.IsTargetVisible(observer, ahead, walls));
        Assert.False(Maths.IsLookingAtTarget(observer, ahead, 0.9f, true));
        Assert.True(Maths.IsTargetVisible(observer, aside, walls));

        // sides follows the IsDirection order that the cast relies on, in opposite pairs, so i ^ 1
        // picks the opposite side (0↔1, 2↔3, 4↔5).
        Transform[] sides = { ahead, Solid(0, 0, -5), Solid(-5, 0, 0), Solid(5, 0, 0), Solid(0, 5, 0), Solid(0, -5, 0) };
        for (int i = 0; i < sides.Length; i++)
        {
            var side = (IsDirection)i;
            Transform opposite = sides[i ^ 1];
            Assert.True(Maths.IsInDirection(observer, sides[i], side), side.ToString());
            Assert.False(Maths.IsInDirection(observer, opposite, side), side.ToString());
            Assert.False(Maths.IsInDirection(observer, sides[i], side, false, 4), side.ToString());
            // With the ray flag set, only ahead fails, because the wall added above stands between
            // it and the observer.
            Assert.Equal(i != 0, Maths.IsInDirection(observer, sides[i], side, true));
            Assert.False(Maths.IsInDirection(observer, opposite, side, true));
        }
        Transform facingBack = At(0, 0, 0);
        // Turning 180° about y leaves up unchanged, so above and below still hold.
        facingBack.rotation = Quaternion.Euler(0, 180, 0);
        Assert.True(Maths.IsAbove(facingBack, sides[4]) && Maths.IsBelow(facingBack, sides[5]));
    }

    [Fact]
    public void L6_TimeToImpactAndArrival()
    {
        // The gap is 10 and the closing speed 1, so impact comes at 10. For arrival only the speed
        // counts: the distance |(0, 6, 8)| = 10 over the speed |(2, 0, 0)| = 2 gives 5.
        Assert.Equal(10, Maths.GetTimeToImpact(Vector3.zero, Vector3.zero, new Vector3(10, 0, 0), new Vector3(-1, 0, 0)), 4);
        Assert.Equal(5, Maths.GetTimeToArrival(Vector3.zero, new Vector3(0, 6, 8), new Vector3(2, 0, 0)), 4);
    }

    /// <summary>
    /// Unary signs ignore b. Trigonometric results are in radians (ArcSine(1) = π/2), and Equals
    /// returns 1 or 0.
    /// </summary>
    [Theory]
    [InlineData(MathSign.Add, 2, 3, 5)]
    [InlineData(MathSign.Subtract, 2, 3, -1)]
    [InlineData(MathSign.Multiply, 2, 3, 6)]
    [InlineData(MathSign.Divide, 3, 2, 1.5f)]
    [InlineData(MathSign.Power, 2, 3, 8)]
    [InlineData(MathSign.Modulus, 7, 3, 1)]
    [InlineData(MathSign.SquareRoot, 9, 0, 3)]
    [InlineData(MathSign.Maximum, 2, 3, 3)]
    [InlineData(MathSign.Minimum, 2, 3, 2)]
    [InlineData(MathSign.LogNatural, 1, 0, 0)]
    [InlineData(MathSign.LogBase10, 100, 0, 2)]
    [InlineData(MathSign.Exponential, 0, 0, 1)]
    [InlineData(MathSign.Sine, 0, 0, 0)]
    [InlineData(MathSign.Cosine, 0, 0, 1)]
    [InlineData(MathSign.Tangent, 0, 0, 0)]
    [InlineData(MathSign.ArcSine, 1, 0, Mathf.PI / 2)]
    [InlineData(MathSign.ArcCosine, 1, 0, 0)]
    [InlineData(MathSign.ArcTangent, 0, 0, 0)]
    [InlineData(MathSign.Absolute, -3, 0, 3)]
    [InlineData(MathSign.Equals, 2, 2, 1)]
    [InlineData(MathSign.Equals, 2, 3, 0)]
    public void L7_CalculateOperation(MathSign sign, float a, float b, float expected) =>
        Assert.Equal(expected, Maths.CalculateOperation(a, b, sign).Value, 4);

    [Fact]
    public void L7_ExpressionsKeepPrecedence()
    {
        // Clamp takes extra min and max values: 5 clamped to 0..3 gives 3. Giving only min throws,
        // and none gives null.
        Assert.Equal(3, Maths.CalculateOperation(5, 0, MathSign.Clamp, 0, 3));
        Assert.Null(Maths.CalculateOperation(5, 0, MathSign.none));
        Assert.Throws<ArgumentException>(() => Maths.CalculateOperation(5, 0, MathSign.Clamp, 0));

        // After the first operation, each Operation has a null left operand and acts on the
        // previous right operand: Add 2, 3 then Multiply 4 reads 2 + (3 × 4) = 14, with RPN 2 3 4
        // × +, while Multiply 2, 3 then Add 4 is 10 with no brackets.
        var addThenTimes = new List<Operation> { new Operation(MathSign.Add, 2, 3), new Operation(MathSign.Multiply, 4, null) };
        var timesThenAdd = new List<Operation> { new Operation(MathSign.Multiply, 2, 3), new Operation(MathSign.Add, 4, null) };
        Assert.Equal("2 + (3 x 4)", Maths.BuildExpressionString(addThenTimes));
        Assert.Equal("2 x 3 + 4", Maths.BuildExpressionString(timesThenAdd));
        // An operation with no operands prints _ for each one.
        Assert.Equal("_ + _", Maths.BuildExpressionString(new List<Operation> { new Operation(MathSign.Add) }));
        Assert.Equal("2 x 3 + (4 x 5)", Maths.BuildExpressionString(new List<Operation> {
            new Operation(MathSign.Multiply, 2, 3), new Operation(MathSign.Add, 4, null), new Operation(MathSign.Multiply, 5, null) }));
        Assert.Equal("1 + (2 x (3 ^ 2))", Maths.BuildExpressionString(new List<Operation> {
            new Operation(MathSign.Add, 1, 2), new Operation(MathSign.Multiply, 3, null), new Operation(MathSign.Power, 2, null) }));
        Assert.Equal(new object[] { 2f, 3f, 4f, MathSign.Multiply, MathSign.Add }, Maths.ToRPN(addThenTimes));
        Assert.Equal(14, Maths.EvaluateRPN(Maths.ToRPN(addThenTimes)));
        Assert.Equal(10, Maths.EvaluateRPN(Maths.ToRPN(timesThenAdd)));
        var rootThenTimes = new List<Operation> { new Operation(MathSign.SquareRoot, 9, 0), new Operation(MathSign.Multiply, 2, null) };
        // Square root is written in binary form, 9 √ 0, yet still evaluates to √9 × 2 = 6.
        Assert.Equal("9 √ 0 x 2", Maths.BuildExpressionString(rootThenTimes));
        Assert.Equal(6, Maths.EvaluateRPN(Maths.ToRPN(rootThenTimes)));
        Assert.Equal("1 + (2 max 3)", Maths.BuildExpressionString(new List<Operation> { new Operation(MathSign.Add, 1, 2), new Operation(MathSign.Maximum, 3, null) }));

        // Power counts as an operator; Sine, a function, does not.
        Assert.True(Maths.HasOperator(MathSign.Power) && !Maths.HasOperator(MathSign.Sine));
        for (int i = 0; i < 50; i++) Assert.InRange(Maths.GetRandomMathSign(0, 4), MathSign.Add, MathSign.Divide);
    }

    /// <summary>
    /// A bare component that hosts the coroutines below.
    /// </summary>
    static Runner Routines() => Make("Runner").AddComponent<Runner>();

    [Fact]
    public void L8_TimedMoves()
    {
        Runner runner = Routines();
        Transform target = At(10, 0, 5);
        target.rotation = Quaternion.Euler(0, 0, 90);
        target.localScale = Vector3.one * 3;
        foreach (MoveType type in Enum.GetValues<MoveType>())
        {
            Transform observer = At(0, 0);
            bool done = false;
            // Under InQuad the midpoint gives 0.25 of the way: position 0.25 × (10, 0, 5) = (2.5,
            // 0, 1.25) and scale 1 + 0.25 × 2 = 1.5. The callback fires only after the 1 s end.
            runner.StartCoroutine(Moves.MoveOverSeconds(observer, target, 1, type, GraphicsMode.ThreeD, EasingFunc.InQuad, () => done = true));
            Run(0.5f);
            bool position = type.ToString().Contains("Position"), rotation = type.ToString().Contains("Rotation"), scale = type.ToString().Contains("Scale");
            Near(position ? new Vector3(2.5f, 0, 1.25f) : Vector3.zero, observer.position, 0.1f);
            Near(scale ? Vector3.one * 1.5f : Vector3.one, observer.localScale, 0.1f);
            Assert.False(done);
            Run(0.6f);
            Assert.True(done);
            Near(position ? target.position : Vector3.zero, observer.position);
            // The target's 90° turn about z carries up to (-1, 0, 0), so only rotating types end
            // with up equal to left.
            Near(rotation ? Vector3.left : Vector3.up, observer.up);
            Near(scale ? target.localScale : Vector3.one, observer.localScale);
        }
        Transform flat = At(0, 0);
        // TwoD mode drops z, so the move ends at (10, 0, 0), not (10, 0, 5).
        runner.StartCoroutine(Moves.MoveOverSeconds(flat, target, 1, MoveType.Position, GraphicsMode.TwoD, EasingFunc.Linear));
        Run(1.1f);
        Near(new Vector3(10, 0, 0), flat.position);

        GameObject grown = Make("Grown");
        runner.StartCoroutine(Moves.ScaleOverSeconds(grown, Vector3.one, Vector3.one * 3, 1));
        Run(0.5f);
        Near(Vector3.one * 2, grown.transform.localScale, 0.1f);
        Run(0.6f);
        Near(Vector3.one * 3, grown.transform.localScale);

        Transform walker = At(0, 0);
        // The expected values fit a speed of the closed loop's length over the duration: (10 + 10
        // + √200) / 3 ≈ 11.38 per second, so 5.69 along the first leg at 0.5 s, and x = 10 with y
        // ≈ 1.38 on the second leg at 1 s.
        runner.StartCoroutine(Moves.MoveOverSecondsByPoints(walker, new List<Transform> { At(0, 0), At(10, 0), At(10, 10) }, 3));
        Run(0.5f);
        Near(new Vector3((10 + 10 + Mathf.Sqrt(200)) / 6, 0), walker.position, 0.15f);
        Run(0.5f);
        Assert.Equal(10, walker.position.x, 4);
        Assert.InRange(walker.position.y, 1f, 2f);

        Material material = Add<SpriteRenderer>(Make("Colour")).material;
        Color red = new Color(1, 0, 0), blue = new Color(0, 0, 1);
        bool coloured = false;
        runner.StartCoroutine(Moves.ChangeColorOverTime(material, red, 1, blue, () => coloured = true));
        Run(0.5f);
        Assert.InRange(material.color.b, 0.4f, 0.6f);
        Run(0.6f);
        Assert.True(coloured && material.color == blue);
        // The static overload returns the halfway mix of red and blue.
        Assert.Equal(new Color(0.5f, 0, 0.5f), Moves.ChangeColorOverTime(red, blue, 0.25f, 2));
    }

    [Fact]
    public void L9_PerFrameMovesAndTurns()
    {
        // The loops below never run frames themselves; each MoveTo or RotateTo call is counted as
        // one step.
        Host.Frame(Step);
        Transform target = At(0, 5, 0);
        foreach (GraphicsMode mode in Enum.GetValues<GraphicsMode>())
        {
            foreach (TransitionType type in Enum.GetValues<TransitionType>())
            {
                Transform observer = At(1, 0, 0);
                int arrived = 0, frames = 0;
                while (!Moves.MoveTo(observer, target, 5, mode, type, () => arrived++) && frames++ < 500) { }
                // The arrival callback must fire exactly once, within 500 calls, and MoveTo
                // returns true on that same call.
                Assert.True(arrived == 1 && frames < 500, $"{mode} {type}");
                Near(target.position, observer.position, 0.05f);
            }
            foreach (RotationType type in Enum.GetValues<RotationType>())
            {
                bool flat = mode == GraphicsMode.TwoD;
                // In 2D the right axis is turned toward (3, -3), which is (1, -1) normalised; in
                // 3D forward is turned toward (5, 0, 0).
                Transform observer = At(0, 0, 0), aim = flat ? At(3, -3, 0) : At(5, 0, 0);
                int turned = 0;
                Assert.False(Moves.RotateTo(observer, aim, 20, mode, type, () => turned++), $"{mode} {type}");
                for (int frames = 0; frames < 200; frames++) Moves.RotateTo(observer, aim, 20, mode, type, () => turned++);
                Assert.True(turned > 0 && Moves.RotateTo(observer, aim, 20, mode, type), $"{mode} {type}");
                Near(flat ? new Vector3(1, -1).normalized : Vector3.right, flat ? observer.right : observer.forward);
            }
        }
    }

    [Fact]
    public void L10_Easing()
    {
        foreach (EasingFunc easing in Enum.GetValues<EasingFunc>())
        {
            Func<float, float> curve = Moves.GetEasingFunction(easing);
            // Each EasingFunc resolves to the EasingFunctions method of the same name, and every
            // curve runs from 0 to 1.
            Assert.Equal(easing.ToString(), curve.Method.Name);
            Assert.Equal(0, curve(0), 3);
            Assert.Equal(1, curve(1), 3);
        }
        Assert.Equal(new[] { 0.25f, 0.75f, 0.5f, 0.765625f, -0.087698f, 0.5f },
            new[] { EasingFunctions.InQuad(0.5f), EasingFunctions.OutQuad(0.5f), EasingFunctions.InOutCubic(0.5f), EasingFunctions.OutBounce(0.5f),
                EasingFunctions.InBack(0.5f), EasingFunctions.InOutElastic(0.5f) }.Select(v => MathF.Round(v, 6)));
        // An unknown value falls back to Linear.
        Assert.Equal(EasingFunctions.Linear, Moves.GetEasingFunction((EasingFunc)99));

        bool done = false;
        // Start 0, end 10 at t = 0.5 under InQuad gives 10 × 0.25 = 2.5 with no callback. Past the
        // duration, at 1.5, Linear gives 15, so the result is not clamped, and the callback fires.
        Assert.Equal(2.5f, Moves.EasingEffect(0, 10, EasingFunc.InQuad, 0.5f, 1, () => done = true));
        Assert.False(done);
        Assert.Equal(15, Moves.EasingEffect(0, 10, EasingFunc.Linear, 1.5f, 1, () => done = true));
        Assert.True(done);
    }

    [Fact]
    public void L11_MotionCurves()
    {
        float quarter = Mathf.PI / 2;
        // Worked cases include Exponential 2 × 3² = 18, Logarithm 2 × log10(100) = 4,
        // ConstantAcceleration 1 × 3 + ½ × 2 × 3² = 12, and Elastic e^-0.25 ≈ 0.7788.
        Assert.Equal(new[] { 2, 2, 2, 0.5f, 3, -3, 1, 2, 1, 0.7788f, 1, 18, 4, 12, 0 }, new[] {
            Moves.Pendulum(1, 2, quarter), Moves.SpringPendulum(2, 1, 1, 0), Moves.Harmonic(2, 1, 0.25f), Moves.Sawtooth(1, 1, 0.25f),
            Moves.BetweenPoints(3, 1, 0.5f), Moves.BetweenPoints(3, 1, 1.5f), Moves.Sigmoid(2, 1, 0), Moves.Bounce(2, 1, 0.25f),
            Moves.Bounce(2, 1, 0.25f, true), Moves.Elastic(1, 1, 0.25f), Moves.Spring(1, 1, 0), Moves.Exponential(2, 3, 2),
            Moves.Logarithm(2, 10, 100), Moves.ConstantAcceleration(1, 2, 3), Moves.Noise(2, 1, 3) }.Select(v => MathF.Round(v, 4)));
        float[] noise = Enumerable.Range(1, 40).Select(i => Moves.Noise(2, 1, i * 0.37f)).ToArray();
        Assert.All(noise, n => Assert.InRange(n, -2f, 2f));
        // Forty samples stay within ±amplitude, mostly differ, and take both signs; RandomNoise
        // gives the same value for the same inputs.
        Assert.True(noise.Distinct().Count() > 30 && noise.Min() < 0 && noise.Max() > 0);
        Assert.Equal(Moves.RandomNoise(1, 2, 0.3f), Moves.RandomNoise(1, 2, 0.3f));
        Assert.InRange(Moves.RandomNoise(1, 2, 0.3f), -1f, 1f);

        Near(new Vector3(0, 2, 0), Moves.Oscillate(2, 1, Vector3.up, quarter));
        Near(new Vector2(-2, -2), Moves.SquareMovement(4, 1, 0));
        Near(new Vector2(2, 0), Moves.SquareMovement(4, 1, 6));
        Near(new Vector2(1, -Mathf.Sqrt(3) / 3), Moves.TriangleMovement(2, 1, 2));
        Near(new Vector2(0, 1), Moves.PolygonMovement(4, 1, Mathf.PI / 2, 1));
        Near(new Vector2(-0.5f, Mathf.Sqrt(3) / 2), Moves.PolygonMovement(1, 1, 2 * Mathf.PI / 3, 1));
        // After 1 s at horizontal speed 10 the drop is ½ × 9.81 × 1² = 4.905.
        Near(new Vector2(10, -4.905f), Moves.Parabolic(10, 0, 1));
        Near(new Vector3(1, 3, 0), Moves.Parabolic(Vector3.zero, new Vector3(2, 2, 0), 3, 2)[1]);
        Near(new Vector2(1, 3), Moves.Parabolic(Vector2.zero, new Vector2(2, 2), 3, 2)[1]);
        Near(new Vector2(0, 2), Moves.Circular(2, 1, quarter));
        Near(new Vector2(0, quarter), Moves.Spiral(1, 1, quarter));
        Near(new Vector2(2, 0), Moves.Lissajous(2, 3, 1, 1, 0));
        Near(new Vector2(1, 0), Moves.Rose(1, 1, 0, 2));
        Near(new Vector2(5, 0), Moves.Hypotrochoid(5, 1, 0, 3));
        Near(new Vector2(0, 4 / Mathf.PI), Moves.Lituus(2, 1, quarter));
    }

    [Fact]
    public void L12_Effects()
    {
        Runner runner = Routines();
        int done = 0;
        Transform pulsed = At(0, 0), pulsedTwice = At(0, 0), shaken = At(1, 1), bounced = At(2, 0);
        Camera camera = Add<Camera>(Make("Camera"));
        // Each effect takes 1 s except the pulse with a count of 2, so by 1.1 s four callbacks
        // have fired and the fifth comes by 2.2 s.
        runner.StartCoroutine(Moves.PulseEffect(pulsed, 0.5f, 2, 1, () => done++));
        runner.StartCoroutine(Moves.PulseEffect(pulsedTwice, 0.5f, 2, 1, 2, () => done++));
        runner.StartCoroutine(Moves.ShakeEffect(shaken, 0.5f, 1, () => done++));
        runner.StartCoroutine(Moves.BounceObject(bounced, Vector3.up * 2, 1, () => done++));
        runner.StartCoroutine(Moves.SmoothChangeFOV(camera, 30, 1, () => done++));
        Run(0.5f);
        Near(Vector3.one * 2, pulsed.localScale, 0.1f);
        Assert.InRange(Vector3.Distance(shaken.position, new Vector3(1, 1)), 0.0001f, 0.5f);
        Near(new Vector3(2, 2), bounced.position, 0.1f);
        // The camera starts at 60 and moves toward 30, so it reads 45 at the midpoint.
        Assert.Equal(45, camera.fieldOfView, 0);
        Run(0.6f);
        Assert.Equal(4, done);
        Near(Vector3.one, pulsed.localScale);
        Assert.NotEqual(Vector3.one, pulsedTwice.localScale);
        Near(new Vector3(1, 1), shaken.position);
        Near(new Vector3(2, 0), bounced.position);
        Assert.Equal(30, camera.fieldOfView);
        Run(1.1f);
        Assert.Equal(5, done);
        Near(Vector3.one, pulsedTwice.localScale);

        Transform orbiting = At(1, 0, 0);
        // Turning (1, 0, 0) by 90° about forward around the origin gives (0, 1, 0).
        Moves.RotateAroundPoint(orbiting, Vector3.zero, Vector3.forward, 90);
        Near(Vector3.up, orbiting.position);
    }

    [Fact]
    public void L13_ExplosionPushesOnlyTheBodiesInItsRadiusAndMask()
    {
        Rigidbody Body(float x, float y, int layer) => Solid(x, y, 0, layer).gameObject.AddComponent<Rigidbody>();
        // Only near (2 away) and far (3 away) are on masked layer 2 within radius 5; the push
        // points away from the centre and weakens with distance. outside at 8 and otherLayer on
        // layer 0 must not move, and the layer-2 box at (0, 2) has no Rigidbody.
        Rigidbody near = Body(2, 0, 2), far = Body(0, -3, 2), outside = Body(8, 0, 2), otherLayer = Body(-2, 0, 0);
        Solid(0, 2, 0, 2);
        Moves.ApplyExplosionForce(Vector3.zero, 10, 5, 1 << 2);
        Assert.True(near.velocity.x > 0 && far.velocity.y < 0 && near.velocity.magnitude > far.velocity.magnitude);
        Assert.True(near.velocity.y == 0 && far.velocity.x == 0);
        Assert.True(outside.velocity == Vector3.zero && otherLayer.velocity == Vector3.zero);
    }

    /// <summary>
    /// Public fields carry the data through the save file; the player string holds &lt; and &amp;
    /// so the text must be escaped.
    /// </summary>
    public class SaveData
    {
        public string player;
        public int level;
        public List<float> scores;
    }

    [Theory]
    [InlineData(EncryptType.NONE)]
    [InlineData(EncryptType.AES)]
    [InlineData(EncryptType.DES)]
    [InlineData(EncryptType.MD5)]
    [InlineData(EncryptType.XOR)]
    public void L14_SaveThenLoadGivesTheObjectBack(EncryptType type)
    {
        string folder = Directory.CreateTempSubdirectory().FullName, path = Path.Combine(folder, "game.xml");
        var data = new SaveData { player = "Nina <3 & Yaya", level = 7, scores = new List<float> { 1.5f, 20 } };
        Saves.Save(data, path, type);
        SaveData loaded = Saves.Load<SaveData>(path);
        Assert.Equal((data.player, data.level), (loaded.player, loaded.level));
        Assert.Equal(data.scores, loaded.scores);
        // Every encrypted type writes a game_key.strkey file beside the save; only NONE leaves
        // readable XML. Load is given no type and must return the same data for every type.
        Assert.Equal(type != EncryptType.NONE, File.Exists(Path.Combine(folder, "game_key.strkey")));
        Assert.Equal(type == EncryptType.NONE, File.ReadAllText(path).Contains("<SaveData"));
        Directory.Delete(folder, true);
    }
}
