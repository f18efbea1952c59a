/*
 * Easing curves that map a progress value t to an eased fraction. They hold no state, so they can
 * be called at any time and in any order. Each In form starts slow and each Out form ends slow.
 * Each InOut form joins a half-scaled In and Out at t = 0.5. Elastic and Back pass below 0 or
 * above 1 between the ends.
 */
using UnityEngine;

namespace LanlaVia.Moves
{
    /// <summary>
    /// Easing curves: t goes from 0 to 1, each curve is 0 at 0 and 1 at 1.
    /// </summary>
    public static class EasingFunctions
    {
        /// <summary>
        /// Overshoot constant for the Back curves. backInOut scales it so that InOutBack's halves
        /// dip by about the same amount.
        /// </summary>
        private const float back = 1.70158f;
        private const float backInOut = back * 1.525f;
        /// <summary>
        /// With 2π/3, the sine repeats each time 10t advances by 3. Over 0..1, InElastic swings
        /// about 3.3 times.
        /// </summary>
        private const float elastic = 2 * Mathf.PI / 3;
        private const float elasticInOut = 2 * Mathf.PI / 4.5f;

        public static float Linear(float t) => t;

        public static float InQuad(float t) => t * t;
        public static float OutQuad(float t) => 1 - (1 - t) * (1 - t);
        /// <summary>
        /// At t = 0.25 the first branch gives 0.125. At 0.75 the second gives 1 - 0.25/2 = 0.875,
        /// which mirrors it. Both branches give 0.5 at t = 0.5.
        /// </summary>
        public static float InOutQuad(float t) => t < 0.5f ? 2 * t * t : 1 - Mathf.Pow(-2 * t + 2, 2) / 2;

        public static float InCubic(float t) => t * t * t;
        public static float OutCubic(float t) => 1 - Mathf.Pow(1 - t, 3);
        public static float InOutCubic(float t) => t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 3) / 2;

        public static float InQuart(float t) => t * t * t * t;
        public static float OutQuart(float t) => 1 - Mathf.Pow(1 - t, 4);
        public static float InOutQuart(float t) => t < 0.5f ? 8 * Mathf.Pow(t, 4) : 1 - Mathf.Pow(-2 * t + 2, 4) / 2;

        public static float InQuint(float t) => Mathf.Pow(t, 5);
        public static float OutQuint(float t) => 1 - Mathf.Pow(1 - t, 5);
        public static float InOutQuint(float t) => t < 0.5f ? 16 * Mathf.Pow(t, 5) : 1 - Mathf.Pow(-2 * t + 2, 5) / 2;

        public static float InSine(float t) => 1 - Mathf.Cos(t * Mathf.PI / 2);
        public static float OutSine(float t) => Mathf.Sin(t * Mathf.PI / 2);
        public static float InOutSine(float t) => -(Mathf.Cos(Mathf.PI * t) - 1) / 2;

        /// <summary>
        /// 2^(10t-10) is about 0.001 at t = 0, so that end is forced to exactly 0. OutExpo pins t =
        /// 1 for the same reason.
        /// </summary>
        public static float InExpo(float t) => t == 0 ? 0 : Mathf.Pow(2, 10 * t - 10);
        public static float OutExpo(float t) => t == 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
        public static float InOutExpo(float t) => t == 0 ? 0 : t == 1 ? 1 : t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, -20 * t + 10)) / 2;

        /// <summary>
        /// For t beyond ±1, 1 - t*t is negative and Sqrt returns NaN.
        /// </summary>
        public static float InCirc(float t) => 1 - Mathf.Sqrt(1 - t * t);
        public static float OutCirc(float t) => Mathf.Sqrt(1 - (t - 1) * (t - 1));
        public static float InOutCirc(float t) => t < 0.5f ? (1 - Mathf.Sqrt(1 - 4 * t * t)) / 2 : (Mathf.Sqrt(1 - Mathf.Pow(-2 * t + 2, 2)) + 1) / 2;

        /// <summary>
        /// At t = 0 the formula alone gives about -0.0005, so both ends are pinned to exact values.
        /// </summary>
        public static float InElastic(float t) => t == 0 ? 0 : t == 1 ? 1 : -Mathf.Pow(2, 10 * t - 10) * Mathf.Sin((10 * t - 10.75f) * elastic);
        public static float OutElastic(float t) => t == 0 ? 0 : t == 1 ? 1 : Mathf.Pow(2, -10 * t) * Mathf.Sin((10 * t - 0.75f) * elastic) + 1;
        public static float InOutElastic(float t) => t == 0 ? 0 : t == 1 ? 1 : t < 0.5f
            ? -(Mathf.Pow(2, 20 * t - 10) * Mathf.Sin((20 * t - 11.125f) * elasticInOut)) / 2
            : Mathf.Pow(2, -20 * t + 10) * Mathf.Sin((20 * t - 11.125f) * elasticInOut) / 2 + 1;

        /// <summary>
        /// Dips to about -0.1 near t = 0.42 before rising to 1.
        /// </summary>
        public static float InBack(float t) => (back + 1) * t * t * t - back * t * t;
        public static float OutBack(float t) => 1 + (back + 1) * Mathf.Pow(t - 1, 3) + back * Mathf.Pow(t - 1, 2);
        public static float InOutBack(float t) => t < 0.5f
            ? Mathf.Pow(2 * t, 2) * ((backInOut + 1) * 2 * t - backInOut) / 2
            : (Mathf.Pow(2 * t - 2, 2) * ((backInOut + 1) * (2 * t - 2) + backInOut) + 2) / 2;

        public static float InBounce(float t) => 1 - OutBounce(1 - t);
        public static float InOutBounce(float t) => t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;

        /// <summary>
        /// Four parabolas, with n = d², each meet 1 at the segment boundaries. The later three sag
        /// to 0.75, 0.9375 and 0.984375 in their middles, so the bounces shrink. Example: t = 0.5
        /// falls in the second segment, t becomes -0.0455, and the result is 0.015625 + 0.75 =
        /// 0.765625.
        /// </summary>
        public static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;

            if (t < 1 / d)
            {
                return n * t * t;
            }
            if (t < 2 / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
