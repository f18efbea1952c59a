using LanlaVia.Maths;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace LanlaVia.Moves
{
    /// <summary>
    /// Static helper methods for movement logic.
    /// </summary>
    public class Moves
    {
        /// <summary>
        /// Coroutine that moves the transform towards the target over the specified duration.
        /// </summary>
        /// <param name="observer">The Transform to move.</param>
        /// <param name="target">The Transform to move towards.</param>
        /// <param name="seconds">The duration of the movement in seconds.</param>
        /// <param name="moveType">The type of movement (position, rotation, or scale).</param>
        /// <param name="graphicsMode">The graphics mode (2D or 3D).</param>
        /// <param name="easing">The easing function to use for the movement.</param>
        /// <param name="action">An optional action to be performed after the movement is completed.</param>
        /// <returns>An IEnumerator representing the coroutine.</returns>
        public static IEnumerator MoveOverSeconds(Transform observer, Transform target, float seconds, MoveType moveType, GraphicsMode graphicsMode, EasingFunc easing, UnityAction action = null)
        {
            // Resolved once before the loop. Unlisted easing values fall back to Linear.
            Func<float, float> easingFunction = GetEasingFunction(easing);
            float elapsedTime = 0f;
            // Start and end values are captured once. If the target moves during the coroutine,
            // that movement is not followed.
            Vector3 initPosision = observer.position;
            Quaternion initRotation = observer.rotation;
            Vector3 initScale = observer.localScale;
            Vector3 endPosition = target.position;
            Quaternion endRotation = target.rotation;
            Vector3 endScale = target.localScale;

            // Casting to Vector2 and back to Vector3 sets z to 0. In 2D the observer is moved on
            // the z = 0 plane and ends there, whatever its starting z.
            if (graphicsMode == GraphicsMode.TwoD)
            {
                initPosision = (Vector2)observer.position;
                endPosition = (Vector2)target.position;
            }

            // If seconds is zero or negative the loop never runs and no frame is yielded. The end
            // values and the action are applied inside the same call that starts the coroutine.
            while (elapsedTime < seconds)
            {
                // Progress goes from 0 towards 1 but never reaches 1 inside the loop.
                // LerpUnclamped lets easings that return values outside [0,1] overshoot the start
                // or end.
                float t = easingFunction(elapsedTime / seconds);

                switch (moveType)
                {
                    case MoveType.Position:
                        observer.position = Vector3.LerpUnclamped(initPosision, endPosition, t);
                        break;
                    case MoveType.Rotation:
                        observer.rotation = Quaternion.LerpUnclamped(initRotation, endRotation, t);
                        break;
                    case MoveType.Scale:
                        observer.localScale = Vector3.LerpUnclamped(initScale, endScale, t);
                        break;
                    case MoveType.PositionRotation:
                        observer.position = Vector3.LerpUnclamped(initPosision, endPosition, t);
                        observer.rotation = Quaternion.LerpUnclamped(initRotation, endRotation, t);
                        break;
                    case MoveType.PositionScale:
                        observer.position = Vector3.LerpUnclamped(initPosision, endPosition, t);
                        observer.localScale = Vector3.LerpUnclamped(initScale, endScale, t);
                        break;
                    case MoveType.RotationScale:
                        observer.rotation = Quaternion.LerpUnclamped(initRotation, endRotation, t);
                        observer.localScale = Vector3.LerpUnclamped(initScale, endScale, t);
                        break;
                    case MoveType.PositionRotationScale:
                        observer.position = Vector3.LerpUnclamped(initPosision, endPosition, t);
                        observer.rotation = Quaternion.LerpUnclamped(initRotation, endRotation, t);
                        observer.localScale = Vector3.LerpUnclamped(initScale, endScale, t);
                        break;
                    default:
                        break;
                }


                elapsedTime += Time.deltaTime;
                yield return null;
            }
            // Snaps to the exact end values, because the last loop frame stops short of t = 1.
            // MoveType values not listed here leave the transform unchanged, both here and in the
            // loop.
            switch (moveType)
            {
                case MoveType.Position:
                    observer.position = endPosition;
                    break;
                case MoveType.Rotation:
                    observer.rotation = endRotation;
                    break;
                case MoveType.Scale:
                    observer.localScale = endScale;
                    break;
                case MoveType.PositionRotation:
                    observer.position = endPosition;
                    observer.rotation = endRotation;
                    break;
                case MoveType.PositionScale:
                    observer.position = endPosition;
                    observer.localScale = endScale;
                    break;
                case MoveType.RotationScale:
                    observer.rotation = endRotation;
                    observer.localScale = endScale;
                    break;
                case MoveType.PositionRotationScale:
                    observer.position = endPosition;
                    observer.rotation = endRotation;
                    observer.localScale = endScale;
                    break;
                default:
                    break;
            }

            // Runs only after the final values have been written.
            action?.Invoke();
        }

        /// <summary>
        /// Coroutine that scales the GameObject over the specified duration.
        /// </summary>
        /// <param name="observer">The GameObject to scale.</param>
        /// <param name="from">The starting scale.</param>
        /// <param name="to">The target scale.</param>
        /// <param name="duration">The duration of the scaling in seconds.</param>
        /// <returns>An IEnumerator representing the coroutine.</returns>
        public static IEnumerator ScaleOverSeconds(GameObject observer, Vector3 from, Vector3 to, float duration)
        {
            // from is not read from the object, so the first frame jumps to it. With duration at
            // zero or below the object is set straight to the target scale.
            float elapsed = 0f;

            while (elapsed < duration)
            {
                observer.transform.localScale = Vector3.Lerp(from, to, elapsed / duration);
                elapsed += Time.deltaTime;

                yield return null;
            }

            observer.transform.localScale = to;
        }

        /// <summary>
        /// Coroutine that moves the Transform over the specified total duration by traversing the given waypoints.
        /// </summary>
        /// <param name="observer">The Transform to move.</param>
        /// <param name="waypoints">The list of waypoints to traverse.</param>
        /// <param name="totalDuration">The total duration of the movement in seconds.</param>
        /// <returns>An IEnumerator representing the coroutine.</returns>
        public static IEnumerator MoveOverSecondsByPoints(Transform observer, List<Transform> waypoints, float totalDuration)
        {
            // The path is a closed loop. Segment i runs from waypoint i to waypoint i + 1, and the
            // last segment wraps back to waypoint 0, so totalDistance is the full loop length.
            // Example: points (0,0), (3,0), (3,4) give segments 3, 4 and 5, for a total of 12.
            // With a single waypoint the only segment runs from that point to itself and has
            // length 0. The list must not be empty, because distances[0] is read on the first
            // frame.
            float totalDistance = 0f;

            List<float> distances = new List<float>();
            for (int i = 0; i < waypoints.Count; i++)
            {
                Transform currentPoint = waypoints[i];
                Transform nextPoint = waypoints[(i + 1) % waypoints.Count];
                float distance = Vector3.Distance(currentPoint.position, nextPoint.position);
                distances.Add(distance);
                totalDistance += distance;
            }

            float startTime = Time.time;

            // Never finishes on its own, so the caller has to stop the coroutine. Waypoint
            // positions are read every frame, but segment lengths were measured once, before the
            // loop.
            while (true)
            {
                // Uses absolute scaled time since the start rather than summed deltas. The modulo
                // keeps the offset in [0, totalDuration), so the loop repeats. Example:
                // totalDuration 6 at 7.5 s gives an offset of 1.5.
                float timeOffset = (Time.time - startTime) % totalDuration;

                // Distance along the loop grows linearly with time, so speed is constant across
                // segments of different lengths. Example: 1.5 / 6 * 12 = 3 units.
                float distanceCovered = (timeOffset / totalDuration) * totalDistance;

                float accumulatedDistance = 0f;
                int segmentIndex = 0;
                // Walks the closed loop segment by segment until reaching the one that holds
                // distanceCovered. Because of the strict <, a point exactly on a segment boundary
                // stays at the end of the earlier segment. Continuing the example: 3 is not below
                // 0 + 3, so segment 0 is chosen with interpolation 1, placing the observer at
                // (3,0). A segment of length zero is skipped unless the covered distance lands
                // exactly on its start.
                while (accumulatedDistance + distances[segmentIndex] < distanceCovered)
                {
                    accumulatedDistance += distances[segmentIndex];
                    segmentIndex = (segmentIndex + 1) % waypoints.Count;
                }

                float segmentInterpolation = (distanceCovered - accumulatedDistance) / distances[segmentIndex];

                Transform segmentStart = waypoints[segmentIndex];
                Transform segmentEnd = waypoints[(segmentIndex + 1) % waypoints.Count];

                observer.position = Vector3.Lerp(segmentStart.position, segmentEnd.position, segmentInterpolation);

                yield return null;
            }
        }

        /// <summary>
        /// Change color of Material Object.
        /// </summary>
        /// <param name="material">Object to change color</param>
        /// <param name="startColor">Color initial</param>
        /// <param name="seconds">Total time of change color</param>
        /// <param name="endColor">Color final</param>
        /// <param name="action">if needed add a new action</param>
        /// <returns></returns>
        public static IEnumerator ChangeColorOverTime(Material material, Color startColor, float seconds, Color endColor, UnityAction action = null)
        {
            float elapsedTime = 0f;
            while (elapsedTime < seconds)
            {
                // startColor is not read from the material, so the first frame jumps to it.
                material.color = Color.Lerp(startColor, endColor, elapsedTime / seconds);
                elapsedTime += Time.deltaTime;
                yield return null;
            }
            material.color = endColor;
            action?.Invoke();
        }

        /// <summary>
        /// Return color based on velocity and time.
        /// </summary>
        /// <param name="startColor">Initial color</param>
        /// <param name="endColor">final color</param>
        /// <param name="velocity">velocity on changing color</param>
        /// <param name="time">total time</param>
        /// <returns></returns>
        public static Color ChangeColorOverTime(Color startColor, Color endColor, float velocity, float time)
        {
            // Color.Lerp clamps its fraction, so the end colour is reached at time = 1 / velocity
            // and held after that. Example: velocity 0.5 gives halfway at time 1 and the full end
            // colour at time 2.
            return Color.Lerp(startColor, endColor, velocity * time);
        }

        #region Move
        /// <summary>
        /// Moves the observer transform towards the target transform over time using the specified movement type and graphics mode.
        /// </summary>
        /// <param name="observer">The observer transform.</param>
        /// <param name="target">The target transform.</param>
        /// <param name="time">The time factor for movement.</param>
        /// <param name="graphicsMode">The graphics mode.</param>
        /// <param name="movementType">The movement type.</param>
        /// <param name="action">An optional action to be performed when the movement is complete.</param>
        /// <returns>
        /// <c>true</c> if the observer transform has reached the target transform, <c>false</c> otherwise.
        /// </returns>
        public static bool MoveTo(Transform observer, Transform target, float time, GraphicsMode graphicsMode, TransitionType movementType, UnityAction action = null)
        {
            switch (graphicsMode)
            {
                case GraphicsMode.TwoD:
                    Vector3 from = (Vector2)observer.position;
                    Vector3 to = (Vector2)target.position;

                    switch (movementType)
                    {
                        case TransitionType.MoveTowards:
                            // The Vector3 positions convert implicitly to Vector2, so z is dropped
                            // here and the result is written back with z = 0. The same holds for
                            // the Lerp and LerpUnclamped cases below.
                            observer.position = Vector2.MoveTowards(observer.position, target.position, (time) * Time.deltaTime);
                            break;
                        case TransitionType.Lerp:
                            // Meant to be called every frame. The Lerp types move a fixed fraction
                            // of the remaining gap per frame, so the observer only approaches the
                            // target, which is why arrival is tested against a distance. Example:
                            // time 5 with deltaTime 0.02 closes 10% of the gap each frame. For
                            // MoveTowards, time is units per second.
                            observer.position = Vector2.Lerp(observer.position, target.position, (time) * Time.deltaTime);
                            break;
                        case TransitionType.LerpUnclamped:
                            observer.position = Vector2.LerpUnclamped(observer.position, target.position, (time) * Time.deltaTime);
                            break;
                        case TransitionType.Slerp:
                            // Slerp treats both positions as vectors from the world origin. The
                            // path arcs around the origin instead of following the straight line
                            // between the points, and it uses the z-flattened copies.
                            observer.position = Vector3.Slerp(from, to, (time) * Time.deltaTime); // slerp its a spherical lerp
                            break;
                        case TransitionType.SlerpUnclamped:
                            observer.position = Vector3.SlerpUnclamped(from, to, (time) * Time.deltaTime);
                            break;
                        case TransitionType.SmoothStep:
                            // SmoothStep is applied to the per-frame fraction, which is clamped to
                            // [0,1]. Small fractions shrink a lot. Example: 0.1 becomes 0.028, so
                            // this approach is much slower than Lerp at the same rate.
                            float _t = Mathf.SmoothStep(0f, 1f, (time) * Time.deltaTime);
                            observer.position = Vector2.Lerp(observer.position, target.position, _t);
                            break;
                    }
                    // The 2D check ignores z. The action runs on every call that ends within 0.05
                    // units, not just once, so calling on after arrival invokes it again each
                    // time.
                    bool isEqual2D = Vector2.Distance(observer.position, target.position) < 0.05f;
                    if (isEqual2D && action != null) action();
                    return isEqual2D;

                case GraphicsMode.ThreeD:
                    switch (movementType)
                    {
                        case TransitionType.MoveTowards:
                            observer.position = Vector3.MoveTowards(observer.position, target.position, (time) * Time.deltaTime);
                            break;
                        case TransitionType.Lerp:
                            observer.position = Vector3.Lerp(observer.position, target.position, (time) * Time.deltaTime);
                            break;
                        case TransitionType.LerpUnclamped:
                            observer.position = Vector3.LerpUnclamped(observer.position, target.position, (time) * Time.deltaTime);
                            break;
                        case TransitionType.Slerp:
                            observer.position = Vector3.Slerp(observer.position, target.position, (time) * Time.deltaTime); // slerp its a spherical lerp
                            break;
                        case TransitionType.SlerpUnclamped:
                            observer.position = Vector3.SlerpUnclamped(observer.position, target.position, (time) * Time.deltaTime);
                            break;
                        case TransitionType.SmoothStep:
                            float t = Mathf.SmoothStep(0f, 1f, (time) * Time.deltaTime);
                            observer.position = Vector3.Lerp(observer.position, target.position, t);
                            break;
                    }
                    bool isEqual3d = Vector3.Distance(observer.position, target.position) < 0.05f;
                    if (isEqual3d && action != null) action();
                    return isEqual3d;

                // Any other graphics mode leaves the observer unmoved and reports false.
                default:
                    return false;
            }
        }

        #endregion

        #region Rotate
        /// <summary>
        /// Rotates the observer transform towards the target transform over time using the specified rotation type, graphics mode, and optional action.
        /// </summary>
        /// <param name="observer">The observer transform.</param>
        /// <param name="target">The target transform.</param>
        /// <param name="rotationSpeed">The speed of rotation.</param>
        /// <param name="graphicsMode">The graphics mode (2D or 3D).</param>
        /// <param name="rotationType">The type of rotation.</param>
        /// <param name="action">An optional action to be performed when the rotation is complete.</param>
        /// <returns>True if the rotation is complete, false otherwise.</returns>
        public static bool RotateTo(Transform observer, Transform target, float rotationSpeed, GraphicsMode graphicsMode, RotationType rotationType, UnityAction action = null)
        {
            switch (graphicsMode)
            {
                case GraphicsMode.TwoD:
                    Vector2 direction2D = Maths.Maths.GetDirection(observer.position, target.position);
                    // Atan2 gives the direction's angle from +x in degrees. Rotating about z by
                    // that angle points the observer's right axis at the target. Example:
                    // direction (0,1) gives 90.
                    float rotationAngle2D = Mathf.Atan2(direction2D.y, direction2D.x) * Mathf.Rad2Deg;
                    Quaternion targetRotation2D = Quaternion.Euler(0f, 0f, rotationAngle2D);
                    switch (rotationType)
                    {
                        case RotationType.RotateTowards:
                            // The step is in degrees, rotationSpeed * 10 per second. Example:
                            // rotationSpeed 9 turns up to 90 degrees per second.
                            observer.rotation = Quaternion.RotateTowards(observer.rotation, targetRotation2D, (rotationSpeed * 10f) * Time.deltaTime);
                            break;
                        case RotationType.Lerp:
                            // The Lerp and Slerp types use rotationSpeed * deltaTime as the
                            // fraction of the remaining angle covered this frame, so turning slows
                            // as it nears the target.
                            observer.rotation = Quaternion.Lerp(observer.rotation, targetRotation2D, rotationSpeed * Time.deltaTime);
                            break;
                        case RotationType.LerpUnclamped:
                            observer.rotation = Quaternion.LerpUnclamped(observer.rotation, targetRotation2D, rotationSpeed * Time.deltaTime);
                            break;
                        case RotationType.Slerp:
                            observer.rotation = Quaternion.Slerp(observer.rotation, targetRotation2D, rotationSpeed * Time.deltaTime);
                            break;
                        case RotationType.SlerpUnclamped:
                            observer.rotation = Quaternion.SlerpUnclamped(observer.rotation, targetRotation2D, rotationSpeed * Time.deltaTime);
                            break;
                    }
                    break;
                case GraphicsMode.ThreeD:
                    // LookRotation points the observer's forward (z) axis at the target.
                    Quaternion targetRotation3D = Quaternion.LookRotation(Maths.Maths.GetDirection(observer.position, target.position));
                    switch (rotationType)
                    {
                        case RotationType.RotateTowards:
                            observer.rotation = Quaternion.RotateTowards(observer.rotation, targetRotation3D, (rotationSpeed * 10f) * Time.deltaTime);
                            break;
                        case RotationType.Lerp:
                            observer.rotation = Quaternion.Lerp(observer.rotation, targetRotation3D, rotationSpeed * Time.deltaTime);
                            break;
                        case RotationType.LerpUnclamped:
                            observer.rotation = Quaternion.LerpUnclamped(observer.rotation, targetRotation3D, rotationSpeed * Time.deltaTime);
                            break;
                        case RotationType.Slerp:
                            observer.rotation = Quaternion.Slerp(observer.rotation, targetRotation3D, rotationSpeed * Time.deltaTime);
                            break;
                        case RotationType.SlerpUnclamped:
                            observer.rotation = Quaternion.SlerpUnclamped(observer.rotation, targetRotation3D, rotationSpeed * Time.deltaTime);
                            break;
                    }
                    break;
            }

            // In 2D the observer faces the target along its right (x) axis
            bool isEquals = ((graphicsMode == GraphicsMode.TwoD ? Vector3.Angle(observer.right, (Vector2)Maths.Maths.GetDirection(observer.position, target.position)) : Maths.Maths.AngleToTarget(observer, target, graphicsMode)) < 0.1f);
            // The action runs on every call that ends within 0.1 degrees, not just once. Another
            // graphics mode leaves the rotation unchanged but still runs this check.
            if (isEquals && action != null) action();

            return isEquals;
        }
        #endregion

        #region Easing
        /// <summary>
        /// Calculates the interpolated value between the initial and final values based on the specified easing function, current time, and duration.
        /// </summary>
        /// <param name="init">The initial value.</param>
        /// <param name="end">The final value.</param>
        /// <param name="easing">The easing function to apply.</param>
        /// <param name="ct">The current time.</param>
        /// <param name="t">The total duration.</param>
        /// <param name="action">An optional action to be performed when the interpolation is complete.</param>
        /// <returns>The interpolated value.</returns>
        public static float EasingEffect(float init, float end, EasingFunc easing, float ct, float t, UnityAction action = null)
        {
            Func<float, float> easingFunction = GetEasingFunction(easing);
            // ct / t is normalized progress. With t at zero the division yields an infinity or
            // NaN. The eased result goes to LerpUnclamped, so values outside [0,1] extrapolate
            // past init or end. Example: an eased value of 1.25 with init 0 and end 10 gives 12.5.
            float result = easingFunction(ct / t);

            // Fires on every call where ct is strictly greater than t, and not at ct == t. The
            // caller must stop calling to avoid repeated invocations.
            if (ct > t && action != null) action();

            return Mathf.LerpUnclamped(init, end, result);
        }


        #endregion

        #region Fisics

        /// <summary>
        /// Calculates the position of an object that is moving in a pendulum motion over time.
        /// </summary>
        /// <param name="speed">The speed of the pendulum.</param>
        /// <param name="limit">The maximum amplitude of the pendulum.</param>
        /// <param name="time">The current time.</param>
        /// <param name="offset">The starting offset in radians.</param>
        /// <returns>The position of the object.</returns>
        public static float Pendulum(float speed, float limit, float time, float offset = 0f)
        {
            // speed is in radians per time unit and offset in radians. One swing cycle takes 2π /
            // speed.
            return limit * Mathf.Sin(time * speed + offset);
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a spring pendulum motion over time.
        /// </summary>
        /// <param name="amplitude">The maximum amplitude of the spring pendulum.</param>
        /// <param name="damping">The damping factor of the spring.</param>
        /// <param name="speed">The angular frequency of the spring.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static float SpringPendulum(float amplitude, float damping, float speed, float time)
        {
            // cos(0) = 1, so the motion starts at full amplitude. The envelope decays by
            // e^(-damping·time). Example: damping 1 at time 1 leaves about 0.37 of amplitude.
            return amplitude * Mathf.Exp(-damping * time) * Mathf.Cos(time * speed);
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a harmonic motion over time.
        /// </summary>
        /// <param name="amplitude">The maximum amplitude of the harmonic motion.</param>
        /// <param name="speed">The frequency of the harmonic motion.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static float Harmonic(float amplitude, float speed, float time)
        {
            // The 2π factor makes speed a frequency in cycles per time unit. Example: speed 0.5
            // gives a period of 2.
            return amplitude * Mathf.Sin(2 * Mathf.PI * speed * time);
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a sawtooth motion over time.
        /// </summary>
        /// <param name="amplitude">The maximum amplitude of the sawtooth motion.</param>
        /// <param name="speed">The speed of the sawtooth motion.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static float Sawtooth(float amplitude, float speed, float time)
        {
            // The bracket stays in [-0.5, 0.5), so the result is in [-amplitude, amplitude) with
            // the jump at half cycles. Example: speed 1 at time 0.25 gives 0.5 * amplitude, and at
            // time 0.5 gives -amplitude.
            return amplitude * (2 * (speed * time - Mathf.Floor(speed * time + 0.5f)));
        }

        /// <summary>
        /// Calculates the position of an object that is moving between two points in a continuous motion over time.
        /// </summary>
        /// <param name="amplitude">The maximum amplitude of the motion.</param>
        /// <param name="frequency">The frequency of the motion.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static float BetweenPoints(float amplitude, float frequency, float time)
        {
            // Halving the frequency makes each sign last 1 / frequency. Mathf.Sign returns 1 for
            // 0, so time 0 gives +amplitude. Only ±amplitude is ever returned.
            return amplitude * Mathf.Sign(Mathf.Sin(2 * Mathf.PI * (frequency / 2) * time));
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a random-looking but deterministic motion over time.
        /// </summary>
        /// <param name="amplitude">The maximum amplitude of the noise.</param>
        /// <param name="frequency">The speed of the noise.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static float Noise(float amplitude, float frequency, float time)
        {
            float noise = Mathf.PerlinNoise(frequency * time, 0);
            // Maps Perlin output of about [0,1] to about [-amplitude, amplitude]. The same time
            // always gives the same value.
            return amplitude * (noise - 0.5f) * 2;
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a random-looking but deterministic motion over time.
        /// </summary>
        /// <param name="amplitude">The maximum amplitude of the noise.</param>
        /// <param name="frequency">The speed of the noise.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static float RandomNoise(float amplitude, float frequency, float time)
        {
            // Samples along the diagonal of the noise field. It is still deterministic for a given
            // time.
            float noise = Mathf.PerlinNoise(frequency * time, frequency * time);
            return amplitude * (noise - 0.5f) * 2;
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a sigmoid motion over time.
        /// </summary>
        /// <param name="amplitude">The maximum amplitude of the sigmoid motion.</param>
        /// <param name="frequency">The frequency of the sigmoid motion.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static float Sigmoid(float amplitude, float frequency, float time)
        {
            // Returns amplitude/2 at time 0, approaches amplitude as time grows for positive
            // frequency, and approaches 0 as time goes negative.
            return amplitude * (1 / (1 + Mathf.Exp(-frequency * time)));
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a bouncing motion over time.
        /// </summary>
        /// <param name="amplitude">The maximum amplitude of the bouncing motion.</param>
        /// <param name="frequency">The frequency of the bouncing motion.</param>
        /// <param name="time">The current time.</param>
        /// <param name="centered">If true, the bounce will be centered around zero; otherwise, it will be above zero.</param>
        /// <returns>The position of the object.</returns>
        public static float Bounce(float amplitude, float frequency, float time, bool centered = false)
        {
            if (centered)
            {
                // |sin| lies in [0,1], so the centred result spans -amplitude/2 to amplitude/2.
                // The absolute value folds the wave, so one bounce takes 1 / (2 * frequency).
                return amplitude * (Mathf.Abs(Mathf.Sin(2f * Mathf.PI * frequency * time)) - 0.5f);
            }
            return Mathf.Abs(amplitude * Mathf.Sin(2 * Mathf.PI * frequency * time));
        }

        /// <summary>
        /// Calculates the position of an object that is moving in an elastic motion over time.
        /// </summary>
        /// <param name="amplitude">The maximum amplitude of the elastic motion.</param>
        /// <param name="frequency">The frequency of the elastic motion.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static float Elastic(float amplitude, float frequency, float time)
        {
            // The decay is fixed at e^(-time), whatever the frequency, and the motion starts from
            // 0.
            return amplitude * Mathf.Sin(2 * Mathf.PI * frequency * time) * Mathf.Exp(-time);
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a spring motion over time.
        /// </summary>
        /// <param name="amplitude">The maximum amplitude of the spring motion.</param>
        /// <param name="frequency">The frequency of the spring motion.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static float Spring(float amplitude, float frequency, float time)
        {
            // Same fixed e^(-time) decay as Elastic, but starting at full amplitude because cos(0)
            // = 1.
            return amplitude * Mathf.Exp(-time) * Mathf.Cos(2 * Mathf.PI * frequency * time);
        }

        /// <summary>
        /// Calculates the position of an object that is moving in an exponential motion over time.
        /// </summary>
        /// <param name="baseValue">The base value of the exponential motion.</param>
        /// <param name="exponent">The exponent of the exponential motion.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static float Exponential(float baseValue, float exponent, float time)
        {
            // exponent is the base raised to time, so time 0 returns baseValue.
            return baseValue * Mathf.Pow(exponent, time);
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a logarithmic motion over time.
        /// </summary>
        /// <param name="baseValue">The base value of the logarithmic motion.</param>
        /// <param name="exponent">The exponent of the logarithmic motion.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static float Logarithm(float baseValue, float exponent, float time)
        {
            // Log of time in base exponent. Time 1 gives 0, and zero or negative time gives
            // -infinity or NaN. Example: exponent 2 at time 8 gives 3 * baseValue.
            return baseValue * Mathf.Log(time, exponent);
        }

        /// <summary>
        /// Calculates the position of an object that is moving with a constant acceleration over time.
        /// </summary>
        /// <param name="initialVelocity">The initial velocity of the object.</param>
        /// <param name="acceleration">The acceleration of the object.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static float ConstantAcceleration(float initialVelocity, float acceleration, float time)
        {
            // Displacement from the start. Example: velocity 2, acceleration 4, time 3 gives 6 +
            // 18 = 24.
            return initialVelocity * time + 0.5f * acceleration * time * time;
        }

        /// <summary>
        /// Calculates the position of an object that is moving in an oscillatory motion over time in a specified direction.
        /// </summary>
        /// <param name="amplitude">The maximum amplitude of the oscillation.</param>
        /// <param name="frequency">The frequency of the oscillation.</param>
        /// <param name="direction">The direction of the oscillation.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static Vector3 Oscillate(float amplitude, float frequency, Vector3 direction, float time)
        {
            // Unlike Harmonic there is no 2π, so frequency is in radians per time unit. direction
            // is not normalized, so its length scales the amplitude.
            return direction * Mathf.Sin(time * frequency) * amplitude;
        }

        /// <summary>
        /// Returns a point on a square path centred on the origin. speed is in units per second
        /// along the edge.
        /// </summary>
        public static Vector2 SquareMovement(float sideLength, float speed, float time)
        {
            // This is the time for one side, so a full loop takes four times as long. Example:
            // side 2, speed 1 and time 5 give side index 2, t 0.5 and position (0, 1). The square
            // is centred on the origin and traced counter-clockwise from the bottom-left corner.
            // For negative time the index is negative, no case matches and the origin is returned.
            float totalTimePerCycle = sideLength / speed;
            int cycleIndex = Mathf.FloorToInt(time / totalTimePerCycle) % 4;
            float currentTime = time % totalTimePerCycle;
            float t = currentTime / totalTimePerCycle;
            float x = 0;
            float y = 0;

            float halfSideLength = sideLength / 2;

            switch (cycleIndex)
            {
                case 0:
                    x = Mathf.Lerp(-halfSideLength, halfSideLength, t);
                    y = -halfSideLength;
                    break;
                case 1:
                    x = halfSideLength;
                    y = Mathf.Lerp(-halfSideLength, halfSideLength, t);
                    break;
                case 2:
                    x = Mathf.Lerp(halfSideLength, -halfSideLength, t);
                    y = halfSideLength;
                    break;
                case 3:
                    x = -halfSideLength;
                    y = Mathf.Lerp(halfSideLength, -halfSideLength, t);
                    break;
            }

            return new Vector2(x, y);
        }

        /// <summary>
        /// Returns a point on an equilateral triangle whose centroid is at the origin. Each side
        /// takes sideLength / speed, and the corners are visited counter-clockwise from the
        /// bottom-left.
        /// </summary>
        public static Vector2 TriangleMovement(float sideLength, float speed, float time)
        {
            float totalTimePerCycle = sideLength / speed;
            int cycleIndex = Mathf.FloorToInt(time / totalTimePerCycle) % 3;
            float currentTime = time % totalTimePerCycle;
            float t = currentTime / totalTimePerCycle;

            float x = 0;
            float y = 0;

            // With the centroid at the origin, the base lies at -sqrt(3)/6 * side and the apex at
            // sqrt(3)/3 * side, together one full height sqrt(3)/2 * side. Example: side 6 gives
            // (-3,-1.73), (3,-1.73) and (0,3.46).
            Vector2 vertex1 = new Vector2(-sideLength / 2, -Mathf.Sqrt(3) / 6 * sideLength);
            Vector2 vertex2 = new Vector2(sideLength / 2, -Mathf.Sqrt(3) / 6 * sideLength);
            Vector2 vertex3 = new Vector2(0, Mathf.Sqrt(3) / 3 * sideLength);

            switch (cycleIndex)
            {
                case 0:
                    x = Mathf.Lerp(vertex1.x, vertex2.x, t);
                    y = Mathf.Lerp(vertex1.y, vertex2.y, t);
                    break;
                case 1:
                    x = Mathf.Lerp(vertex2.x, vertex3.x, t);
                    y = Mathf.Lerp(vertex2.y, vertex3.y, t);
                    break;
                case 2:
                    x = Mathf.Lerp(vertex3.x, vertex1.x, t);
                    y = Mathf.Lerp(vertex3.y, vertex1.y, t);
                    break;
            }

            return new Vector2(x, y);
        }

        /// <summary>
        /// Returns a point on a regular polygon inscribed in a circle of the given radius. It
        /// starts at (radius, 0) and moves counter-clockwise.
        /// </summary>
        public static Vector2 PolygonMovement(int sides, float radius, float speed, float time)
        {
            if (sides < 3)
            {
                sides = 3; // Un polígono debe tener al menos 3 lados
            }

            // Edge time uses the circle's arc per side. The straight edge is the shorter chord
            // 2r·sin(π/sides), so each edge is covered slightly below speed. Example: radius 1
            // with 4 sides gives an arc of 1.571 and a chord of 1.414.
            float perimeter = 2 * Mathf.PI * radius;
            float totalTimePerCycle = perimeter / sides / speed;
            int cycleIndex = Mathf.FloorToInt(time / totalTimePerCycle) % sides;
            float currentTime = time % totalTimePerCycle;
            float t = currentTime / totalTimePerCycle;

            float angleStep = 2 * Mathf.PI / sides;
            float startAngle = cycleIndex * angleStep;
            float endAngle = startAngle + angleStep;

            Vector2 startPoint = new Vector2(radius * Mathf.Cos(startAngle), radius * Mathf.Sin(startAngle));
            Vector2 endPoint = new Vector2(radius * Mathf.Cos(endAngle), radius * Mathf.Sin(endAngle));

            float x = Mathf.Lerp(startPoint.x, endPoint.x, t);
            float y = Mathf.Lerp(startPoint.y, endPoint.y, t);

            return new Vector2(x, y);
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a parabolic motion over time.
        /// </summary>
        /// <param name="speed">The speed of the object.</param>
        /// <param name="angle">The angle of the object's launch.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static Vector2 Parabolic(float speed, float angle, float time)
        {
            // angle is in degrees. Gravity is fixed at 9.81 with y up and the launch at the
            // origin. Example: speed 10, angle 90, time 1 gives y = 10 - 4.905 = 5.095.
            float angleRad = Mathf.Deg2Rad * angle;
            float horizontalPosition = speed * time * Mathf.Cos(angleRad);
            float verticalPosition = speed * time * Mathf.Sin(angleRad) - 0.5f * 9.81f * time * time;

            return new Vector2(horizontalPosition, verticalPosition);
        }

        /// <summary>
        /// Returns secments points from start to end, both included, lifted along world y. angle is
        /// the peak height added at the midpoint. One point makes t 0 / 0, and zero or fewer points
        /// give an empty array.
        /// </summary>
        public static Vector3[] Parabolic(Vector3 start, Vector3 end, int secments, float angle)
        {
            List<Vector3> points = new List<Vector3>();

            for (int i = 0; i < secments; i++)
            {
                float t = (float)i / (secments - 1);
                Vector3 point = Vector3.Lerp(start, end, t);

                // 4t(1-t) is 0 at both ends and 1 at t = 0.5. Example: 5 points with angle 2 give
                // offsets 0, 1.5, 2, 1.5, 0.
                float yOffset = 4 * angle * t * (1 - t);

                Vector3 curvedPoint = new Vector3(point.x, point.y + yOffset, point.z);
                points.Add(curvedPoint);
            }

            return points.ToArray();
        }
        /// <summary>
        /// Same as the Vector3 overload, in 2D. Only y is lifted.
        /// </summary>
        public static Vector2[] Parabolic(Vector2 start, Vector2 end, int secments, float angle)
        {
            List<Vector2> points = new List<Vector2>();

            for (int i = 0; i < secments; i++)
            {
                float t = (float)i / (secments - 1);
                Vector2 point = Vector2.Lerp(start, end, t);

                float yOffset = 4 * angle * t * (1 - t);

                Vector2 curvedPoint = new Vector2(point.x, point.y + yOffset);
                points.Add(curvedPoint);
            }

            return points.ToArray();
        }

        /// <summary>
        /// Counter-clockwise from (radius, 0). speed is in radians per second, so one lap takes 2π
        /// / speed.
        /// </summary>
        public static Vector2 Circular(float radius, float speed, float time)
        {
            float horizontalPosition = radius * Mathf.Cos(time * speed);
            float verticalPosition = radius * Mathf.Sin(time * speed);

            return new Vector2(horizontalPosition, verticalPosition);
        }


        public static Vector2 Spiral(float radius, float speed, float time)
        {
            // The distance from the origin grows linearly with time, radius * time, starting at
            // the origin.
            float horizontalPosition = radius * Mathf.Cos(time * speed) * time;
            float verticalPosition = radius * Mathf.Sin(time * speed) * time;

            return new Vector2(horizontalPosition, verticalPosition);
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a Lissajous curve over time.
        /// </summary>
        /// <param name="radiusX">The radius of the Lissajous curve in the x-axis.</param>
        /// <param name="radiusY">The radius of the Lissajous curve in the y-axis.</param>
        /// <param name="speedX">The speed of the curve in the x-axis.</param>
        /// <param name="speedY">The speed of the curve in the y-axis.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static Vector2 Lissajous(float radiusX, float radiusY, float speedX, float speedY, float time)
        {
            // At time 0 the point is (radiusX, 0). The ratio speedX : speedY sets the shape of the
            // figure.
            float horizontalPosition = radiusX * Mathf.Cos(time * speedX);
            float verticalPosition = radiusY * Mathf.Sin(time * speedY);

            return new Vector2(horizontalPosition, verticalPosition);
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a rose curve over time.
        /// </summary>
        /// <param name="radius">The radius of the rose curve.</param>
        /// <param name="speed">The speed of the curve.</param>
        /// <param name="time">The current time.</param>
        /// <param name="petals">The number of petals in the rose curve.</param>
        /// <returns>The position of the object.</returns>
        public static Vector2 Rose(float radius, float speed, float time, float petals)
        {
            // Polar rose r = radius·cos(petals·θ) with θ = time * speed. An odd integer gives that
            // many petals, and an even one gives twice as many.
            float horizontalPosition = radius * Mathf.Cos(petals * time * speed) * Mathf.Cos(time * speed);
            float verticalPosition = radius * Mathf.Cos(petals * time * speed) * Mathf.Sin(time * speed);

            return new Vector2(horizontalPosition, verticalPosition);
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a hypotrochoid curve over time.
        /// </summary>
        /// <param name="radius">The radius of the outer circle.</param>
        /// <param name="speed">The speed of the rotation.</param>
        /// <param name="time">The current time.</param>
        /// <param name="radiusHypotrochoid">The radius of the inner circle.</param>
        /// <returns>The position of the object.</returns>
        public static Vector2 Hypotrochoid(float radius, float speed, float time, float radiusHypotrochoid)
        {
            // The pen offset equals radiusHypotrochoid, so the curve touches the outer circle at
            // its cusps. Example: radius 3 with inner radius 1 traces a three-cusped curve. At
            // time 0 the point is (radius, 0). The inner radius must be non-zero because it is a
            // divisor.
            float horizontalPosition = (radius - radiusHypotrochoid) * Mathf.Cos(time * speed) + radiusHypotrochoid * Mathf.Cos((radius - radiusHypotrochoid) / radiusHypotrochoid * time * speed);
            float verticalPosition = (radius - radiusHypotrochoid) * Mathf.Sin(time * speed) - radiusHypotrochoid * Mathf.Sin((radius - radiusHypotrochoid) / radiusHypotrochoid * time * speed);

            return new Vector2(horizontalPosition, verticalPosition);
        }

        /// <summary>
        /// Calculates the position of an object that is moving in a lituus curve over time.
        /// </summary>
        /// <param name="radius">The radius of the lituus curve.</param>
        /// <param name="speed">The speed of the curve.</param>
        /// <param name="time">The current time.</param>
        /// <returns>The position of the object.</returns>
        public static Vector2 Lituus(float radius, float speed, float time)
        {
            // The distance from the origin is radius / time, shrinking as time grows. At time 0
            // this divides by zero.
            float horizontalPosition = radius * Mathf.Cos(time * speed) / time;
            float verticalPosition = radius * Mathf.Sin(time * speed) / time;

            return new Vector2(horizontalPosition, verticalPosition);
        }
        #endregion

        #region Camera
        /// <summary>
        /// Coroutine that smoothly changes the field of view (FOV) of the camera over the specified duration.
        /// </summary>
        /// <param name="camera">The camera to change the FOV of.</param>
        /// <param name="targetFOV">The target FOV value.</param>
        /// <param name="duration">The duration of the FOV change in seconds.</param>
        /// <param name="action">An optional action to be performed after the FOV change is completed.</param>
        /// <returns>An IEnumerator representing the coroutine.</returns>
        public static IEnumerator SmoothChangeFOV(Camera camera, float targetFOV, float duration, UnityAction action = null)
        {
            float initialFOV = camera.fieldOfView;
            float elapsedTime = 0f;

            while (elapsedTime < duration)
            {
                // Reads the starting FOV when the coroutine begins. With duration at zero or below
                // the target FOV is set at once.
                camera.fieldOfView = Mathf.Lerp(initialFOV, targetFOV, elapsedTime / duration);
                elapsedTime += Time.deltaTime;
                yield return null;
            }

            camera.fieldOfView = targetFOV;
            action?.Invoke();
        }

        /// <summary>
        /// Moves the transform's position about a world-space point and axis by angle degrees. Its
        /// orientation is left unchanged. Example: position (1,0,0) around the origin with axis up
        /// and angle 90 ends at (0,0,-1).
        /// </summary>
        public static void RotateAroundPoint(Transform transform, Vector3 point, Vector3 axis, float angle)
        {
            Vector3 position = transform.position - point;
            position = Quaternion.AngleAxis(angle, axis) * position;
            transform.position = point + position;
        }

        #endregion

        #region Effect
        /// <summary>
        /// Coroutine that applies a pulse effect to the transform over the specified duration.
        /// </summary>
        /// <param name="transform">The transform to apply the pulse effect to.</param>
        /// <param name="minScale">The minimum scale of the pulse effect.</param>
        /// <param name="maxScale">The maximum scale of the pulse effect.</param>
        /// <param name="duration">The duration of the pulse effect in seconds.</param>
        /// <param name="action">An optional action to be performed after the pulse effect is completed.</param>
        /// <returns>An IEnumerator representing the coroutine.</returns>
        public static IEnumerator PulseEffect(Transform transform, float minScale, float maxScale, float duration, UnityAction action = null)
        {
            Vector3 initialScale = transform.localScale;
            float elapsedTime = 0f;

            while (elapsedTime < duration)
            {
                // PingPong rises from 0 to 1 over the first half of duration and falls back over
                // the second half, so one duration is one pulse. minScale and maxScale multiply
                // the starting scale. Example: duration 1 at 0.25 s gives halfway between the two.
                float scale = Mathf.Lerp(minScale, maxScale, Mathf.PingPong(elapsedTime * 2f / duration, 1f));
                transform.localScale = initialScale * scale;
                elapsedTime += Time.deltaTime;
                yield return null;
            }

            transform.localScale = initialScale;
            action?.Invoke();
        }

        /// <summary>
        /// Coroutine that applies a pulse effect to the transform a specified number of times over the specified duration.
        /// </summary>
        /// <param name="transform">The transform to apply the pulse effect to.</param>
        /// <param name="minScale">The minimum scale of the pulse effect.</param>
        /// <param name="maxScale">The maximum scale of the pulse effect.</param>
        /// <param name="duration">The duration of each pulse effect in seconds.</param>
        /// <param name="times">The number of times to repeat the pulse effect.</param>
        /// <param name="action">An optional action to be performed after the pulse effect is completed.</param>
        /// <returns>An IEnumerator representing the coroutine.</returns>
        public static IEnumerator PulseEffect(Transform transform, float minScale, float maxScale, float duration, int times, UnityAction action = null)
        {
            Vector3 initialScale = transform.localScale;
            float elapsedTime = 0f;
            int currentTimes = 0;

            while (currentTimes < times)
            {
                float scale = Mathf.Lerp(minScale, maxScale, Mathf.PingPong(elapsedTime * 2f / duration, 1f));
                transform.localScale = initialScale * scale;
                elapsedTime += Time.deltaTime;

                // The timer is reset to 0 instead of carrying the overshoot, so each pulse lasts
                // at least duration. With times at zero or below no pulse runs, and the action
                // fires at once.
                if (elapsedTime > duration)
                {
                    elapsedTime = 0f;
                    currentTimes++;
                }

                yield return null;
            }

            transform.localScale = initialScale;
            action?.Invoke();
        }

        /// <summary>
        /// Coroutine that applies a shake effect to the transform over the specified duration.
        /// </summary>
        /// <param name="transform">The transform to apply the shake effect to.</param>
        /// <param name="intensity">The intensity of the shake effect.</param>
        /// <param name="duration">The duration of the shake effect in seconds.</param>
        /// <param name="action">An optional action to be performed after the shake effect is completed.</param>
        /// <returns>An IEnumerator representing the coroutine.</returns>
        public static IEnumerator ShakeEffect(Transform transform, float intensity, float duration, UnityAction action = null)
        {
            Vector3 initialPosition = transform.position;
            float elapsedTime = 0f;

            while (elapsedTime < duration)
            {
                // Each frame's offset comes from the saved start, so offsets never accumulate. It
                // also moves z, and any other movement during the shake is overwritten.
                transform.position = initialPosition + UnityEngine.Random.insideUnitSphere * intensity;
                elapsedTime += Time.deltaTime;
                yield return null;
            }

            transform.position = initialPosition;
            action?.Invoke();
        }

        /// <summary>
        /// Coroutine that applies a bounce effect to the transform over the specified duration.
        /// </summary>
        /// <param name="transform">The transform to apply the bounce effect to.</param>
        /// <param name="bounceHeight">The height of the bounce effect.</param>
        /// <param name="duration">The duration of the bounce effect in seconds.</param>
        /// <param name="action">An optional action to be performed after the bounce effect is completed.</param>
        /// <returns>An IEnumerator representing the coroutine.</returns>
        public static IEnumerator BounceObject(Transform transform, Vector3 bounceHeight, float duration, UnityAction action = null)
        {
            Vector3 initialPosition = transform.position;
            float elapsedTime = 0f;

            while (elapsedTime < duration)
            {
                float t = Mathf.PingPong(elapsedTime * 2f / duration, 1f);
                // Only bounceHeight.y is used. The object rises and returns once per duration, and
                // its start position is restored at the end.
                transform.position = initialPosition + Vector3.up * Mathf.Lerp(0f, bounceHeight.y, t);
                elapsedTime += Time.deltaTime;
                yield return null;
            }

            transform.position = initialPosition;
            action?.Invoke();
        }
        /// <summary>
        /// Applies an explosion force to all rigidbodies within the specified explosion radius and layer mask, originating from the given explosion position.
        /// </summary>
        /// <param name="explosionPosition">The position of the explosion.</param>
        /// <param name="explosionForce">The force of the explosion.</param>
        /// <param name="explosionRadius">The radius of the explosion effect.</param>
        /// <param name="layerMask">The layer mask to determine which rigidbodies are affected by the explosion.</param>
        public static void ApplyExplosionForce(Vector3 explosionPosition, float explosionForce, float explosionRadius, LayerMask layerMask)
        {
            // Force is applied only to a Rigidbody on the same GameObject as the overlapping
            // collider. A body with several colliders in range is pushed once per collider.
            Collider[] colliders = Physics.OverlapSphere(explosionPosition, explosionRadius, layerMask);

            foreach (Collider collider in colliders)
            {
                Rigidbody rb = collider.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    rb.AddExplosionForce(explosionForce, explosionPosition, explosionRadius);
                }
            }
        }
        #endregion
        #region Easing Functions
        /// <summary>
        /// Returns the easing function corresponding to the specified easing type.
        /// </summary>
        /// <param name="easing">The easing type.</param>
        /// <returns>The easing function.</returns>
        public static Func<float, float> GetEasingFunction(EasingFunc easing)
        {
            // Any value not listed falls back to Linear.
            switch (easing)
            {
                case EasingFunc.Linear:
                    return EasingFunctions.Linear;
                case EasingFunc.InQuad:
                    return EasingFunctions.InQuad;
                case EasingFunc.OutQuad:
                    return EasingFunctions.OutQuad;
                case EasingFunc.InOutQuad:
                    return EasingFunctions.InOutQuad;
                case EasingFunc.InCubic:
                    return EasingFunctions.InCubic;
                case EasingFunc.OutCubic:
                    return EasingFunctions.OutCubic;
                case EasingFunc.InOutCubic:
                    return EasingFunctions.InOutCubic;
                case EasingFunc.InQuart:
                    return EasingFunctions.InQuart;
                case EasingFunc.OutQuart:
                    return EasingFunctions.OutQuart;
                case EasingFunc.InOutQuart:
                    return EasingFunctions.InOutQuart;
                case EasingFunc.InQuint:
                    return EasingFunctions.InQuint;
                case EasingFunc.OutQuint:
                    return EasingFunctions.OutQuint;
                case EasingFunc.InOutQuint:
                    return EasingFunctions.InOutQuint;
                case EasingFunc.InSine:
                    return EasingFunctions.InSine;
                case EasingFunc.OutSine:
                    return EasingFunctions.OutSine;
                case EasingFunc.InOutSine:
                    return EasingFunctions.InOutSine;
                case EasingFunc.InExpo:
                    return EasingFunctions.InExpo;
                case EasingFunc.OutExpo:
                    return EasingFunctions.OutExpo;
                case EasingFunc.InOutExpo:
                    return EasingFunctions.InOutExpo;
                case EasingFunc.InCirc:
                    return EasingFunctions.InCirc;
                case EasingFunc.OutCirc:
                    return EasingFunctions.OutCirc;
                case EasingFunc.InOutCirc:
                    return EasingFunctions.InOutCirc;
                case EasingFunc.InElastic:
                    return EasingFunctions.InElastic;
                case EasingFunc.OutElastic:
                    return EasingFunctions.OutElastic;
                case EasingFunc.InOutElastic:
                    return EasingFunctions.InOutElastic;
                case EasingFunc.InBack:
                    return EasingFunctions.InBack;
                case EasingFunc.OutBack:
                    return EasingFunctions.OutBack;
                case EasingFunc.InOutBack:
                    return EasingFunctions.InOutBack;
                case EasingFunc.InBounce:
                    return EasingFunctions.InBounce;
                case EasingFunc.OutBounce:
                    return EasingFunctions.OutBounce;
                case EasingFunc.InOutBounce:
                    return EasingFunctions.InOutBounce;
                default:
                    return EasingFunctions.Linear;
            }
        }
        #endregion
    }
}
