/*
 * Choice enums for vector kind, relative position and maths operation; only MathSign's order
 * carries a rule.
 */
namespace LanlaVia.Maths
{
    public enum VectorDirection
    {
        Vector2,
        Vector3
    }

    public enum IsDirection
    {
        InFront,
        InBack,
        InLeft,
        InRight,
        InAbove,
        InBelow
    }

    // Same order as Maths.signTranslate; GetRandomMathSign casts indexes
    public enum MathSign
    {
        Add,
        Subtract,
        Multiply,
        Divide,
        Power,
        Modulus,
        SquareRoot,
        Maximum,
        Minimum,
        LogNatural,
        LogBase10,
        Exponential,
        Sine,
        Cosine,
        Tangent,
        ArcSine,
        ArcCosine,
        ArcTangent,
        Absolute,
        Equals,
        Clamp,
        /// <summary>
        /// none comes last, so the 21 operations take indexes 0 to 20 and none takes 21.
        /// </summary>
        none
    }
}
