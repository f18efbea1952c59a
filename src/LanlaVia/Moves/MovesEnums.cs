/*
 * Option enums for moves: 2D or 3D, which transform parts move, how position and rotation are
 * interpolated, and which easing curve shapes the progress.
 */
namespace LanlaVia.Moves
{
    public enum GraphicsMode
    {
        TwoD,
        ThreeD
    }

    public enum MoveType
    {
        Position,
        Rotation,
        Scale,
        PositionRotation,
        PositionScale,
        RotationScale,
        PositionRotationScale
    }

    public enum TransitionType
    {
        MoveTowards,
        Lerp,
        LerpUnclamped,
        Slerp,
        SlerpUnclamped,
        SmoothStep
    }

    public enum RotationType
    {
        RotateTowards,
        Lerp,
        LerpUnclamped,
        Slerp,
        SlerpUnclamped
    }

    // Same order as Moves.GetEasingFunction
    public enum EasingFunc
    {
        /// <summary>
        /// 31 values, each named like an EasingFunctions method. Linear is at 0, then ten families,
        /// each in the order In, Out, InOut.
        /// </summary>
        Linear,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InSine, OutSine, InOutSine,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }
}
