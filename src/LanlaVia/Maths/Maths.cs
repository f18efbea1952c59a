/*
 * Static geometry, weighted-selection and expression helpers for Unity scripts, plus small
 * serializable range and operation types. Most methods are independent one-shot calculations on
 * vectors and transforms. Overloads that take lists, parent transforms or range structs convert
 * their input and forward to one core version. The balance-testing section is a pipeline: a list
 * of Operation objects is rendered as text by BuildExpressionString, converted to postfix by ToRPN
 * using the precedence table, and computed by EvaluateRPN, which calls CalculateOperation for each
 * sign. No state is kept between calls except the two static lookup tables.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LanlaVia.Moves;
using UnityEngine;

namespace LanlaVia.Maths
{
    /// <summary>
    /// Stateless helper class; every member is static and either pure or reads Unity's global
    /// random generator, transforms or physics scene.
    /// </summary>
    public static class Maths
    {
        #region Mapping
        /// <summary>
        /// Linear remap with no clamping, so values outside the source range extrapolate: Map(5, 0,
        /// 10, 100, 200) = 5*100/10 + 100 = 150, and Map(15, 0, 10, 100, 200) = 250. If fromMin
        /// equals fromMax the float division yields infinity or NaN instead of throwing.
        /// </summary>
        public static float Map(float value, float fromMin, float fromMax, float toMin, float toMax)
        {
            return (((value - fromMin) * (toMax - toMin)) / (fromMax - fromMin)) + toMin;
        }
        /// <summary>
        /// Normalizes value to the fraction of the way through the source range, so 0 at fromMin
        /// and 1 at fromMax: Map(7, 2, 12) = 5/10 = 0.5.
        /// </summary>
        public static float Map(float value, float fromMin, float fromMax)
        {
            return (((value - fromMin)) / (fromMax - fromMin));
        }
        public static float Map(float value, FloatRange fromRange, FloatRange toRange)
        {
            return (((value - fromRange.min) * (toRange.max - toRange.min)) / (fromRange.max - fromRange.min)) + toRange.min;
        }
        public static float Map(float value, FloatRange fromRange)
        {
            return (((value - fromRange.min)) / (fromRange.max - fromRange.min));
        }
        public static float Map(float value, float fromMin, float fromMax, FloatRange toRange)
        {
            return (((value - fromMin) * (toRange.max - toRange.min)) / (fromMax - fromMin)) + toRange.min;
        }
        public static float Map(float value, FloatRange fromRange, float toMin, float toMax)
        {
            return (((value - fromRange.min) * (toMax - toMin)) / (fromRange.max - fromRange.min)) + toMin;
        }
        #endregion
        #region Mapping with ints
        /// <summary>
        /// The int range fields are promoted to float before the division, so the result keeps its
        /// fraction: Map(1.5f, IntRange(0,3), IntRange(0,6)) = 1.5*6/3 = 3.
        /// </summary>
        public static float Map(float value, IntRange fromRange, IntRange toRange)
        {
            return (((value - fromRange.min) * (toRange.max - toRange.min)) / (fromRange.max - fromRange.min)) + toRange.min;
        }
        public static float Map(float value, IntRange fromRange)
        {
            return (((value - fromRange.min)) / (fromRange.max - fromRange.min));
        }
        public static float Map(float value, int fromMin, int fromMax, IntRange toRange)
        {
            return (((value - fromMin) * (toRange.max - toRange.min)) / (fromMax - fromMin)) + toRange.min;
        }
        public static float Map(float value, IntRange fromRange, int toMin, int toMax)
        {
            return (((value - fromRange.min) * (toMax - toMin)) / (fromRange.max - fromRange.min)) + toMin;
        }
        #endregion

        #region Percent

        /// <summary>
        /// Weighted pick in which each element's percent acts as a weight; the weights need not add
        /// up to 100. Passing a percent other than -1 replaces the random draw with that value,
        /// which makes the choice repeatable.
        /// </summary>
        public static UnityEngine.Object GetPercentItem(List<PercentElement> elements, int percent = -1, bool debug = false)
        {
            int totalWeight = 0;

            UnityEngine.Object selectedItem = null;

            // Calculate total weight
            for (int i = 0; i < elements.Count; i++)
            {
                totalWeight += elements[i].percent;
            }

            int randomValue = percent;
            if (percent == -1)
            {
                // Unity's int Random.Range excludes its upper bound, so the +1 makes the draw run
                // from 1 to totalWeight inclusive.
                randomValue = UnityEngine.Random.Range(1, totalWeight + 1);
            }

            int drawnValue = randomValue;

            // Subtracts weights in list order until the value drops to zero or below. With weights
            // 30, 50, 20 and a draw of 75, the steps give 45 and then -5, so the second item is
            // chosen. A draw above the total, or an empty list, leaves selectedItem null.
            for (int i = 0; i < elements.Count; i++)
            {
                randomValue -= elements[i].percent;
                if (randomValue <= 0)
                {
                    selectedItem = elements[i].item;

                    if (debug)
                    {
                        UnityEngine.Debug.Log($"Percent: {drawnValue} - Item: {selectedItem.name}");
                    }
                    break;
                }
            }

            return selectedItem;
        }
        #endregion
        #region Near objects

        /// <summary>
        /// Linear scan by straight-line distance. The strict &lt; keeps the earliest of equally
        /// distant objects, and an empty array returns null.
        /// </summary>
        public static GameObject GetNearObject(Vector3 pointPosition, GameObject[] nearObjects)
        {
            GameObject closestObject = null;
            float smallestDistance = Mathf.Infinity;

            foreach (GameObject obj in nearObjects)
            {
                float distance = Vector3.Distance(pointPosition, obj.transform.position);
                if (distance < smallestDistance)
                {
                    smallestDistance = distance;
                    closestObject = obj;
                }
            }

            return closestObject;
        }
        public static GameObject GetNearObject(Vector3 primaryObject, List<GameObject> nearObjects)
        {
            return GetNearObject(primaryObject, nearObjects.ToArray());
        }
        public static GameObject GetNearObject(Transform pointPosition, GameObject[] nearObjects)
        {
            return GetNearObject(pointPosition.position, nearObjects);
        }
        public static GameObject GetNearObject(Transform pointPosition, List<GameObject> nearObjects)
        {
            return GetNearObject(pointPosition.position, nearObjects.ToArray());
        }
        /// <summary>
        /// Only the direct children of parentObjects are candidates; deeper descendants are not
        /// visited.
        /// </summary>
        public static GameObject GetNearObject(Transform pointPosition, Transform parentObjects)
        {
            List<GameObject> objects = new();

            for (int i = 0; i < parentObjects.childCount; i++)
            {
                objects.Add(parentObjects.GetChild(i).gameObject);
            }

            return GetNearObject(pointPosition, objects.ToArray());
        }


        #endregion
        #region Direction/Angle

        public static Vector2 GetDirection(Vector2 from, Vector2 to)
        {
            // Unity returns a zero vector when normalizing a near-zero vector, so identical points
            // give (0,0) instead of NaN.
            return (to - from).normalized;
        }

        public static Vector3 GetDirection(Vector3 from, Vector3 to)
        {
            return (to - from).normalized;
        }

        /// <summary>
        /// T must be exactly the vector type produced by the chosen case, because unboxing through
        /// object to any other type throws InvalidCastException.
        /// </summary>
        public static T GetDirection<T>(Transform from, Transform to, VectorDirection vector)
        {
            switch (vector)
            {
                case VectorDirection.Vector2:
                    // The implicit Vector3 to Vector2 conversion drops z, so the 2D direction
                    // ignores depth.
                    Vector2 from2D = from.position;
                    Vector2 to2D = to.position;
                    return (T)(object)GetDirection(from2D, to2D);
                case VectorDirection.Vector3:
                    return (T)(object)GetDirection(from.position, to.position);
            }
            // Enum values not handled above fall back to the 3D direction.
            return (T)(object)GetDirection(from.position, to.position);
        }

        public static Vector3 GetRandomDirection()
        {
            return UnityEngine.Random.onUnitSphere;
        }

        public static Vector2 GetReflectedDirection2D(Vector2 direction, Vector2 normal)
        {
            // Standard reflection r = d - 2(d·n)n, which assumes a unit-length normal: d=(1,-1),
            // n=(0,1) gives dot -1 and r=(1,1).
            return direction - 2 * Vector2.Dot(direction, normal) * normal;
        }

        public static Vector3 GetReflectedDirection(Vector3 direction, Vector3 normal)
        {
            return Vector3.Reflect(direction, normal);
        }


        /// <summary>
        /// Calculates the angle between the observer and the position of the target.
        /// </summary>
        /// <param name="observer">The Transform representing the observer.</param>
        /// <param name="target">The Transform representing the target.</param>
        /// <returns>Returns the angle in degrees towards the target, or null for an unknown graphics mode.</returns>
        public static float? AngleToTarget(Transform observer, Transform target, GraphicsMode graphicsMode)
        {
            return AngleToTarget(observer, target.position, graphicsMode);
        }

        /// <summary>
        /// Calculates the angle between the observer and the specified target position.
        /// In 2D this is the angle of the direction towards the target; in 3D it is measured from the observer's forward direction.
        /// </summary>
        /// <param name="observer">The Transform representing the observer.</param>
        /// <param name="target">The target position in world space.</param>
        /// <returns>Returns the angle in degrees towards the target, or null for an unknown graphics mode.</returns>
        public static float? AngleToTarget(Transform observer, Vector3 target, GraphicsMode graphicsMode)
        {
            switch (graphicsMode)
            {
                case GraphicsMode.TwoD:
                    // 2D angle from world +x, counterclockwise, in the range -180 to 180; the
                    // observer's rotation plays no part. A target straight above gives 90.
                    Vector2 direction2D = GetDirection((Vector2)observer.position, (Vector2)target);
                    return Mathf.Atan2(direction2D.y, direction2D.x) * Mathf.Rad2Deg;
                case GraphicsMode.ThreeD:
                    // Vector3.Angle is unsigned (0 to 180), so a target 30° to the left and one
                    // 30° to the right give the same value.
                    return Vector3.Angle(observer.forward, GetDirection(observer.position, target));
            }

            return null;
        }


        #endregion
        #region Calculate Rotations
        public static Vector3 RotateAroundPoint(Vector3 point, Vector3 pivot, Quaternion angle)
        {
            // Moves the point into pivot-relative space, rotates it, then moves it back. Rotating
            // (2,0,0) by 90° about y around pivot (1,0,0) gives (1,0,-1).
            return angle * (point - pivot) + pivot;
        }
        #endregion
        #region Multiply Vec3

        /// <summary>
        /// Component-wise product, not a dot or cross product: (1,2,3) and (4,5,6) give (4,10,18).
        /// </summary>
        public static Vector3 MultiplyVec3s(Vector3 v1, Vector3 v2)
        {
            return new Vector3(v1.x * v2.x, v1.y * v2.y, v1.z * v2.z);
        }

        #endregion
        #region Get Position
        /// <summary>
        /// Collects world-space positions in the same order as the input transforms.
        /// </summary>
        public static Vector3[] GetPositionsArray(Transform[] transforms)
        {
            var positions = new List<Vector3>();

            for (int i = 0; i < transforms.Length; i++)
            {
                positions.Add(transforms[i].position);
            }

            return positions.ToArray();
        }

        public static Vector3[] GetPositionsArray(List<Transform> transforms)
        {
            return GetPositionsArray(transforms.ToArray());
        }

        public static List<Vector3> GetPositionsList(Transform[] transforms)
        {
            var positions = new List<Vector3>();

            for (int i = 0; i < transforms.Length; i++)
            {
                positions.Add(transforms[i].position);
            }

            return positions;
        }

        public static List<Vector3> GetPositionsList(List<Transform> transforms)
        {
            return GetPositionsList(transforms.ToArray());
        }
        #endregion
        #region Vector Utilities

        /// <summary>
        /// Each axis is drawn independently, so the result lies in the axis-aligned box between min
        /// and max; float Random.Range includes both ends.
        /// </summary>
        public static Vector3 GetRandomVectorInRange(Vector3 min, Vector3 max)
        {
            return new Vector3(
                UnityEngine.Random.Range(min.x, max.x),
                UnityEngine.Random.Range(min.y, max.y),
                UnityEngine.Random.Range(min.z, max.z)
            );
        }

        public static Vector3 GetRandomPointInRadius(Vector3 center, float radius)
        {
            // insideUnitSphere scaled by radius gives a point anywhere in the solid ball, not only
            // on its surface.
            return center + UnityEngine.Random.insideUnitSphere * radius;
        }

        public static Vector3 GetPointOnLineSegment(Vector3 start, Vector3 end, float time)
        {
            // Vector3.Lerp clamps time to 0..1, so the result never leaves the segment.
            return Vector3.Lerp(start, end, time);
        }

        public static Vector3 GetMidpoint(Transform a, Transform b)
        {
            return (a.position + b.position) / 2;
        }

        public static Vector3 GetAveragePosition(Transform[] objects)
        {
            Vector3 sum = Vector3.zero;
            foreach (Transform obj in objects)
            {
                sum += obj.position;
            }
            // An empty array divides a zero sum by zero and yields NaN components.
            return sum / objects.Length;
        }

        public static Vector3 GetAveragePosition(List<Transform> objects)
        {
            return GetAveragePosition(objects.ToArray());
        }

        /// <summary>
        /// Closest point on the finite segment, unlike ProjectPointOnLine. With start (0,0,0), end
        /// (10,0,0) and point (15,3,0) the projection length 15 is clamped to 10, giving (10,0,0).
        /// When start equals end the direction is zero and start is returned.
        /// </summary>
        public static Vector3 ClosestPointOnLine(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
        {
            Vector3 lineDirection = (lineEnd - lineStart).normalized;
            float distance = Vector3.Dot(point - lineStart, lineDirection);
            distance = Mathf.Clamp(distance, 0f, Vector3.Distance(lineStart, lineEnd));
            return lineStart + lineDirection * distance;
        }

        public static Vector3 ClosestPointOnPlane(Vector3 planePoint, Vector3 planeNormal, Vector3 point)
        {
            // planeNormal is a value-type parameter, so normalizing it here changes only the local
            // copy. A unit normal is needed for distance to be the true signed distance.
            planeNormal.Normalize();
            float distance = Vector3.Dot(planeNormal, point - planePoint);
            return point - distance * planeNormal;
        }

        public static Vector3 ClosestPointOnSurface(Collider collider, Vector3 point)
        {
            return collider.ClosestPoint(point);
        }

        /// <summary>
        /// Projects onto the infinite line through both points with no clamping: point (15,3,0) on
        /// the line from (0,0,0) to (10,0,0) gives (15,0,0).
        /// </summary>
        public static Vector3 ProjectPointOnLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd)
        {
            Vector3 lineDirection = (lineEnd - lineStart).normalized;
            float projectedLength = Vector3.Dot(point - lineStart, lineDirection);
            return lineStart + lineDirection * projectedLength;
        }

        public static Vector3 GetPerpendicularVector(Vector3 vector)
        {
            // The result lies in the horizontal plane; for (0,0,1) it is (-1,0,0). A vector
            // parallel to world up gives zero.
            return Vector3.Cross(vector, Vector3.up);
        }

        /// <summary>
        /// Intersection of the segments p0–p1 and p2–p3, or null when they do not cross. d,e and
        /// f,g are the two segment direction vectors.
        /// </summary>
        public static Vector2? GetLineIntersection(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3)
        {
            float d = (p1.x - p0.x);
            float e = (p1.y - p0.y);
            float f = (p3.x - p2.x);
            float g = (p3.y - p2.y);

            // The shared denominator is the 2D cross product of the two directions. For parallel
            // or collinear segments it is zero, so s and t become infinity or NaN, fail the range
            // test below and give null. Example: p0(0,0), p1(2,2), p2(0,2), p3(2,0) give
            // denominator -8 and s = t = 0.5.
            float s = (-e * (p0.x - p2.x) + d * (p0.y - p2.y)) / (-f * e + d * g);
            float t = (f * (p0.y - p2.y) - g * (p0.x - p2.x)) / (-f * e + d * g);

            // Both parameters must fall within 0..1 so the crossing lies on both segments and not
            // just on the extended lines. The point is then rebuilt from t along the first
            // segment: (1,1) in the example above.
            if (s >= 0 && s <= 1 && t >= 0 && t <= 1)
            {
                return new Vector2(p0.x + (t * d), p0.y + (t * e));
            }

            return null;
        }

        public static Vector3 GetPlaneNormal(Vector3 p0, Vector3 p1, Vector3 p2)
        {
            // The winding order of the points sets the normal's sign, and collinear points give a
            // zero vector.
            return Vector3.Cross(p1 - p0, p2 - p0).normalized;
        }

        #endregion
        #region Condition

        /// <summary>
        /// range is the full width centred on checkValue, bounds inclusive: checkValue 10 and range
        /// 4 accept 8 through 12.
        /// </summary>
        public static bool IsInRange(float checkValue, float value, float range)
        {
            var halfRange = range / 2;
            var min = checkValue - halfRange;
            var max = checkValue + halfRange;

            return value >= min && value <= max;
        }

        /// <summary>
        /// threshold is compared with the cosine of the angle off forward; the default 0.5 accepts
        /// targets within about 60°.
        /// </summary>
        public static bool IsLookingAtTarget(Transform observer, Transform target, float threshold = .5f, bool useRay = false, float maxDistance = float.MaxValue)
        {
            Vector3 direction = (target.position - observer.position).normalized;
            float dotProduct = Vector3.Dot(observer.forward, direction);
            // With useRay the target must also be within maxDistance, and the first collider on
            // the line from observer to target, on any layer, must belong to it.
            if (dotProduct > threshold && useRay && IsWithinRange(observer, target, maxDistance) && Physics.Linecast(observer.position, target.position, out RaycastHit hit))
            {
                return hit.transform == target;
            }
            // This line runs when the ray branch fails as well, and then returns false because
            // useRay is true.
            return !useRay && dotProduct > threshold;
        }

        public static bool IsInFieldOfView(Transform observer, Transform target, float fieldOfViewAngle)
        {
            Vector3 directionToTarget = (target.position - observer.position).normalized;
            // Strict comparison against half the angle: a 90° field of view accepts targets under
            // 45° from forward.
            return Vector3.Angle(observer.forward, directionToTarget) < fieldOfViewAngle / 2;
        }

        public static bool IsInView(Transform observer, Transform target, float viewDistance, float viewAngle, LayerMask obstacleMask)
        {
            Vector3 directionToTarget = (target.position - observer.position).normalized;

            // Check if the target is within the observer's field of view angle
            if (Vector3.Angle(observer.forward, directionToTarget) < viewAngle / 2)
            {
                // The ray length is the exact distance to the target, so obstacles beyond the
                // target do not block it. Only layers in obstacleMask count as blockers.
                float distanceToTarget = Vector3.Distance(observer.position, target.position);

                // Check if the target is within the maximum view distance
                if (distanceToTarget <= viewDistance)
                {
                    // Check if there are no obstacles blocking the observer's view of the target
                    if (!Physics.Raycast(observer.position, directionToTarget, distanceToTarget, obstacleMask))
                    {
                        // Target is in view
                        return true;
                    }
                }
            }

            // Target is not in view
            return false;
        }

        /// <summary>
        /// Checks if the target is visible in the line of sight from the observer, considering obstacles.
        /// </summary>
        /// <param name="observer">The Transform representing the observer.</param>
        /// <param name="target">The Transform representing the target.</param>
        /// <param name="obstacleMask">The LayerMask of objects that block the observer's view of the target.</param>
        /// <returns>Returns true if the target is visible in the line of sight from the observer, considering obstacles; otherwise, returns false.</returns>
        public static bool IsTargetVisible(Transform observer, Transform target, LayerMask obstacleMask)
        {
            // Unlike IsInView, there is no angle or distance limit; only obstacles on obstacleMask
            // between the two positions matter.
            Vector3 directionToTarget = (target.position - observer.position).normalized;
            float distanceToTarget = Vector3.Distance(observer.position, target.position);

            // Check if there are any obstacles blocking the observer's view of the target
            if (Physics.Raycast(observer.position, directionToTarget, out RaycastHit hit, distanceToTarget, obstacleMask))
            {
                // If the raycast hits an obstacle before reaching the target, the target is not visible
                return false;
            }

            // If the raycast doesn't hit any obstacles, the target is visible
            return true;
        }

        public static bool IsWithinRange(Transform observer, Transform target, float range)
        {
            // Inclusive; the default float.MaxValue used by the direction checks makes this always
            // pass.
            return Vector3.Distance(observer.position, target.position) <= range;
        }

        #endregion
        #region Direction Condition

        /// <summary>
        /// Dispatches to the matching directional check; an unhandled enum value returns false.
        /// </summary>
        public static bool IsInDirection(Transform observer, Transform target, IsDirection direction, bool useRay = false, float maxDistance = float.MaxValue)
        {
            switch (direction)
            {
                case IsDirection.InFront:
                    return IsFront(observer, target, useRay, maxDistance);
                case IsDirection.InBack:
                    return IsBehind(observer, target, useRay, maxDistance);
                case IsDirection.InLeft:
                    return IsLeft(observer, target, useRay, maxDistance);
                case IsDirection.InRight:
                    return IsRight(observer, target, useRay, maxDistance);
                case IsDirection.InAbove:
                    return IsAbove(observer, target, useRay, maxDistance);
                case IsDirection.InBelow:
                    return IsBelow(observer, target, useRay, maxDistance);
            }

            return false;
        }

        /// <summary>
        /// Checks if the target is in front of the observer.
        /// </summary>
        /// <param name="observer">The Transform representing the observer.</param>
        /// <param name="target">The Transform representing the target.</param>
        /// <returns>Returns true if the target is in front of the observer, otherwise returns false.</returns>
        public static bool IsFront(Transform observer, Transform target, bool useRay = false, float maxDistance = float.MaxValue)
        {
            if (useRay)
            {
                // In ray mode the target's position is not tested: the method succeeds only if the
                // first collider hit along the observer's forward axis within maxDistance belongs
                // to the target. The other directional checks follow the same pattern along their
                // own axes.
                return Physics.Raycast(observer.position, observer.forward, out RaycastHit hit, maxDistance) && hit.transform == target;
            }

            Vector3 directionToTarget = (target.position - observer.position).normalized;
            // A positive dot product means the target is in the half-space ahead, up to 90° to
            // either side. A target exactly beside the observer gives 0 and counts as neither
            // front nor behind.
            return Vector3.Dot(observer.forward, directionToTarget) > 0 && IsWithinRange(observer, target, maxDistance);
        }

        /// <summary>
        /// Checks if the target is behind the observer.
        /// </summary>
        /// <param name="observer">The Transform representing the observer.</param>
        /// <param name="target">The Transform representing the target.</param>
        /// <returns>Returns true if the target is behind the observer, otherwise returns false.</returns>
        public static bool IsBehind(Transform observer, Transform target, bool useRay = false, float maxDistance = float.MaxValue)
        {
            if (useRay)
            {
                return Physics.Raycast(observer.position, -observer.forward, out RaycastHit hit, maxDistance) && hit.transform == target;
            }

            Vector3 directionToTarget = (target.position - observer.position).normalized;
            return Vector3.Dot(observer.forward, directionToTarget) < 0 && IsWithinRange(observer, target, maxDistance);
        }

        /// <summary>
        /// Checks if the target is to the left of the observer.
        /// </summary>
        /// <param name="observer">The Transform representing the observer.</param>
        /// <param name="target">The Transform representing the target.</param>
        /// <returns>Returns true if the target is to the left of the observer, otherwise returns false.</returns>
        public static bool IsLeft(Transform observer, Transform target, bool useRay = false, float maxDistance = float.MaxValue)
        {
            if (useRay)
            {
                return Physics.Raycast(observer.position, -observer.right, out RaycastHit hit, maxDistance) && hit.transform == target;
            }

            Vector3 directionToTarget = (target.position - observer.position).normalized;
            // Uses the world y of the cross product, so left and right are judged in the
            // horizontal plane whatever the observer's tilt. With forward (0,0,1) and the target
            // at (-1,0,0), y is -1, which means left.
            return Vector3.Cross(observer.forward, directionToTarget).y < 0 && IsWithinRange(observer, target, maxDistance);
        }

        /// <summary>
        /// Checks if the target is to the right of the observer.
        /// </summary>
        /// <param name="observer">The Transform representing the observer.</param>
        /// <param name="target">The Transform representing the target.</param>
        /// <returns>Returns true if the target is to the right of the observer, otherwise returns false.</returns>
        public static bool IsRight(Transform observer, Transform target, bool useRay = false, float maxDistance = float.MaxValue)
        {
            if (useRay)
            {
                return Physics.Raycast(observer.position, observer.right, out RaycastHit hit, maxDistance) && hit.transform == target;
            }

            Vector3 directionToTarget = (target.position - observer.position).normalized;
            return Vector3.Cross(observer.forward, directionToTarget).y > 0 && IsWithinRange(observer, target, maxDistance);
        }

        /// <summary>
        /// Checks if the target is above the observer.
        /// </summary>
        /// <param name="observer">The Transform representing the observer.</param>
        /// <param name="target">The Transform representing the target.</param>
        /// <returns>Returns true if the target is above the observer, otherwise returns false.</returns>
        public static bool IsAbove(Transform observer, Transform target, bool useRay = false, float maxDistance = float.MaxValue)
        {
            if (useRay)
            {
                return Physics.Raycast(observer.position, observer.up, out RaycastHit hit, maxDistance) && hit.transform == target;
            }

            Vector3 directionToTarget = (target.position - observer.position).normalized;
            // Above and below are measured against the observer's own up axis, not world up, so a
            // tilted observer tilts the test.
            return Vector3.Dot(observer.up, directionToTarget) > 0 && IsWithinRange(observer, target, maxDistance);
        }

        /// <summary>
        /// Checks if the target is below the observer.
        /// </summary>
        /// <param name="observer">The Transform representing the observer.</param>
        /// <param name="target">The Transform representing the target.</param>
        /// <returns>Returns true if the target is below the observer, otherwise returns false.</returns>
        public static bool IsBelow(Transform observer, Transform target, bool useRay = false, float maxDistance = float.MaxValue)
        {
            if (useRay)
            {
                return Physics.Raycast(observer.position, -observer.up, out RaycastHit hit, maxDistance) && hit.transform == target;
            }

            Vector3 directionToTarget = (target.position - observer.position).normalized;
            return Vector3.Dot(observer.up, directionToTarget) < 0 && IsWithinRange(observer, target, maxDistance);
        }

        #endregion
        #region Misc Utilities

        /// <summary>
        /// Time of closest approach, t = -(r·v)/|v|², which does not check whether the objects
        /// actually touch. Example: A still at the origin and B at (10,0,0) moving (-2,0,0) give
        /// -(-20)/4 = 5. A negative result means the closest point lies in the past, and zero
        /// relative velocity gives NaN.
        /// </summary>
        public static float GetTimeToImpact(Vector3 positionA, Vector3 velocityA, Vector3 positionB, Vector3 velocityB)
        {
            Vector3 relativePosition = positionB - positionA;
            Vector3 relativeVelocity = velocityB - velocityA;

            float speed = relativeVelocity.magnitude;
            return -Vector3.Dot(relativePosition, relativeVelocity) / Mathf.Pow(speed, 2);
        }

        /// <summary>
        /// Uses only the speed and ignores the velocity's direction, so it assumes motion straight
        /// at the target. Zero speed gives infinity, or NaN when already there.
        /// </summary>
        public static float GetTimeToArrival(Vector3 currentPosition, Vector3 targetPosition, Vector3 velocity)
        {
            float distance = (targetPosition - currentPosition).magnitude;
            float speed = velocity.magnitude;
            return distance / speed;
        }

        #endregion
        #region Balance Testing
        /// <summary>
        /// Display symbols used by BuildExpressionString. Indexing it with a sign missing from the
        /// table, such as none, throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<MathSign, string> signTranslate = new Dictionary<MathSign, string>
        {
            { MathSign.Add, "+" },
            { MathSign.Subtract, "-" },
            { MathSign.Multiply, "x" },
            { MathSign.Divide, "/" },
            { MathSign.Power, "^" },
            { MathSign.Modulus, "%" },
            { MathSign.SquareRoot, "√" },
            { MathSign.Maximum, "max" },
            { MathSign.Minimum,"min"},
            { MathSign.LogNatural, "ln" },
            { MathSign.LogBase10, "log" },
            { MathSign.Exponential, "exp" },
            { MathSign.Sine, "sin" },
            { MathSign.Cosine, "cos" },
            { MathSign.Tangent, "tan" },
            { MathSign.ArcSine, "asin" },
            { MathSign.ArcCosine, "acos" },
            { MathSign.ArcTangent, "atan" },
            { MathSign.Absolute, "abs" },
            { MathSign.Equals, "=" },
            { MathSign.Clamp, "clamp" }
        };


        /// <summary>
        /// Holds only the binary infix operators; every other sign is treated as a function.
        /// HasOperator and ToRPN use the presence of a key to tell the two apart.
        /// </summary>
        public static readonly Dictionary<MathSign, int> precedence = new Dictionary<MathSign, int>
        {
            { MathSign.Add, 1 },
            { MathSign.Subtract, 1 },
            { MathSign.Multiply, 2 },
            { MathSign.Divide, 2 },
            { MathSign.Modulus, 2 },
            { MathSign.Power, 3 }
        };

        // A function sign (sin, max, clamp...) binds tighter than any operator
        private const int functionPrecedence = 4;

        /// <summary>
        /// Signs absent from the table get functionPrecedence, so functions outrank every operator
        /// when grouping and stacking.
        /// </summary>
        private static int GetPrecedence(MathSign sign) => precedence.GetValueOrDefault(sign, functionPrecedence);

        public static MathSign GetRandomMathSign(int startIndex, int endIndex)
        {
            // The int overload excludes endIndex, so the signs drawn are those whose enum values
            // run from startIndex to endIndex - 1.
            return (MathSign)UnityEngine.Random.Range(startIndex, endIndex);
        }

        /// <summary>
        /// The one-argument signs (square root, logs, exp, trig, abs) read only value1, and trig
        /// works in radians. Float division by zero returns infinity instead of throwing.
        /// </summary>
        public static float? CalculateOperation(float value1, float value2, MathSign sign, float? clampMin = null, float? clampMax = null)
        {
            if (sign == MathSign.none)
                return null;

            // Perform the calculation based on the selected sign
            switch (sign)
            {
                case MathSign.Add:
                    return value1 + value2;
                case MathSign.Subtract:
                    return value1 - value2;
                case MathSign.Multiply:
                    return value1 * value2;
                case MathSign.Divide:
                    return value1 / value2;
                case MathSign.Power:
                    return Mathf.Pow(value1, value2);
                case MathSign.Modulus:
                    return value1 % value2;
                case MathSign.SquareRoot:
                    return Mathf.Sqrt(value1);
                case MathSign.Maximum:
                    return Mathf.Max(value1, value2);
                case MathSign.Minimum:
                    return Mathf.Min(value1, value2);
                case MathSign.LogNatural:
                    return Mathf.Log(value1);
                case MathSign.LogBase10:
                    return Mathf.Log10(value1);
                case MathSign.Exponential:
                    return Mathf.Exp(value1);
                case MathSign.Sine:
                    return Mathf.Sin(value1);
                case MathSign.Cosine:
                    return Mathf.Cos(value1);
                case MathSign.Tangent:
                    return Mathf.Tan(value1);
                case MathSign.ArcSine:
                    return Mathf.Asin(value1);
                case MathSign.ArcCosine:
                    return Mathf.Acos(value1);
                case MathSign.ArcTangent:
                    return Mathf.Atan(value1);
                case MathSign.Absolute:
                    return Mathf.Abs(value1);
                case MathSign.Equals:
                    // Encodes equality as a number so the result can feed later operations; the
                    // comparison is exact, with no tolerance.
                    return value1 == value2 ? 1 : 0; // Returns 1 if the operands are equal, otherwise 0
                case MathSign.Clamp:
                    // The clamp bounds are needed only for Clamp; the other signs ignore them.
                    if (!clampMin.HasValue || !clampMax.HasValue)
                        throw new ArgumentException("Clamp operation requires minimum and maximum values.");
                    return Mathf.Clamp(value1, clampMin.Value, clampMax.Value);
                default:
                    throw new ArgumentOutOfRangeException(nameof(sign), sign, null);
            }
        }

        /// <summary>
        /// Renders a chain in which the first operation gives "a sign b" and each later one adds
        /// "sign a", reading only its operand1. A missing operand prints as "_". The stack holds
        /// the precedence of each operation that opened a bracket.
        /// </summary>
        public static string BuildExpressionString(List<Operation> operations)
        {
            StringBuilder expression = new();
            var groups = new Stack<int>(); // precedence of the operation outside each open "("

            for (int i = 0; i < operations.Count; i++)
            {
                if (i == 0)
                {
                    if (operations[i].operand1.HasValue)
                        expression.Append(operations[i].operand1.Value);
                    else
                        expression.Append("_");

                    // Check if the next operation has lower precedence and should be grouped
                    if (operations.Count > 1 && GetPrecedence(operations[i].sign) < GetPrecedence(operations[i + 1].sign))
                    {
                        // A bracket opens when the next sign binds tighter, so [Add 2,3],[Multiply
                        // 4] renders as "2 + (3 x 4)".
                        expression.Append(" " + signTranslate[operations[i].sign] + " (");
                        groups.Push(GetPrecedence(operations[i].sign));
                    }
                    else
                        expression.Append(" " + signTranslate[operations[i].sign] + " ");

                    if (operations[i].operand2.HasValue)
                        expression.Append(operations[i].operand2.Value);
                    else
                        expression.Append("_");
                }
                else
                {
                    // Later operations write their sign first, so a bracket opened here wraps this
                    // operand together with the following tighter operations.
                    expression.Append(" " + signTranslate[operations[i].sign] + " ");

                    // Check if the next operation has lower precedence and should be grouped
                    if (i < operations.Count - 1 && GetPrecedence(operations[i].sign) < GetPrecedence(operations[i + 1].sign))
                    {
                        expression.Append("(");
                        groups.Push(GetPrecedence(operations[i].sign));
                    }

                    if (operations[i].operand1.HasValue)
                        expression.Append(operations[i].operand1.Value);
                    else
                        expression.Append("_");

                    // Close each group that the next operation does not bind tighter than
                    while (groups.Count > 0 && (i == operations.Count - 1 || GetPrecedence(operations[i + 1].sign) <= groups.Peek()))
                    {
                        // Runs after each later operand: a group closes at the end of the chain,
                        // or when the next sign does not bind tighter than the one that opened it.
                        // [Multiply 2,3],[Add 4],[Multiply 5] gives "2 x 3 + (4 x 5)".
                        expression.Append(")");
                        groups.Pop();
                    }
                }
            }

            return expression.ToString();
        }

        public static bool HasOperator(MathSign sign)
        {
            // True only for infix operators in the precedence table; function signs return false.
            return precedence.ContainsKey(sign);
        }

        /// <summary>
        /// Shunting-yard conversion to postfix; the output mixes boxed float operands and MathSign
        /// values. [Add 2,3],[Multiply 4] becomes 2 3 4 Multiply Add, which evaluates to 14.
        /// </summary>
        public static List<object> ToRPN(List<Operation> operations)
        {
            var output = new List<object>();
            var stack = new Stack<MathSign>();

            foreach (var operation in operations)
            {
                // Only an incoming infix operator pops the stack. Because equal precedence pops,
                // same-level operators, Power included, run left to right, and a stacked function
                // sign (precedence 4) is popped by any operator.
                while (stack.Count > 0 && precedence.ContainsKey(operation.sign) && precedence[operation.sign] <= GetPrecedence(stack.Peek()))
                {
                    output.Add(stack.Pop());
                }

                // operand1 is output before the sign is pushed and operand2 after, so each value
                // lands in postfix order next to its own sign.
                if (operation.operand1.HasValue)
                {
                    output.Add(operation.operand1.Value);
                }

                stack.Push(operation.sign);

                if (operation.operand2.HasValue)
                {
                    output.Add(operation.operand2.Value);
                }
            }

            // Remaining signs are output from the top down, so the most recently pushed, tighter
            // ones are applied first.
            while (stack.Count > 0)
            {
                output.Add(stack.Pop());
            }

            return output;
        }

        /// <summary>
        /// Every sign pops two values: b is the top and the deeper value becomes value1.
        /// One-argument signs therefore use the deeper value and discard b. Too few values makes
        /// Stack.Pop throw InvalidOperationException.
        /// </summary>
        public static float EvaluateRPN(List<object> rpn)
        {
            var stack = new Stack<float>();

            foreach (var element in rpn)
            {
                if (element is float value)
                {
                    stack.Push(value);
                }
                else if (element is MathSign sign)
                {
                    var b = stack.Pop();
                    var result = CalculateOperation(stack.Pop(), b, sign);
                    // A null result, which CalculateOperation returns only for the none sign,
                    // pushes nothing, so both popped values are lost.
                    if (result != null)
                    {
                        stack.Push(result.Value);
                    }
                }
            }

            // The top of the stack after all elements is the result of the whole expression.
            return stack.Pop();
        }

        #endregion
    }

    /// <summary>
    /// One weighted entry for GetPercentItem; percent is a relative weight, not a share of 100.
    /// </summary>
    [Serializable]
    public class PercentElement
    {
        public int percent;
        public UnityEngine.Object item;
    }

    /// <summary>
    /// Serializable so it can be edited in the Unity inspector; it is also used as a Map source or
    /// target range.
    /// </summary>
    [Serializable]
    public struct FloatRange
    {
        public float min;
        public float max;
        public float randomValue;

        public FloatRange(float minValue, float maxValue)
        {
            min = minValue;
            max = maxValue;
            // Only this constructor pre-fills randomValue; a default or inspector-made instance
            // holds 0 until GetRandomValue is called. Float Random.Range includes both ends.
            randomValue = UnityEngine.Random.Range(min, max);
        }

        public float range => max - min;

        public bool IsInRange(float value)
        {
            return value >= min && value <= max;
        }

        public float GetRandomValue()
        {
            // Stores the draw in this instance, so calling it on a copy of the struct leaves the
            // original's randomValue unchanged.
            randomValue = UnityEngine.Random.Range(min, max);
            return randomValue;
        }
    }

    /// <summary>
    /// Int counterpart of FloatRange, used by the IntRange Map overloads.
    /// </summary>
    [Serializable]
    public struct IntRange
    {
        public int min;
        public int max;
        public int randomValue;

        public IntRange(int minValue, int maxValue)
        {
            min = minValue;
            max = maxValue;
            // Unity's int Random.Range excludes max: IntRange(1,4) draws 1, 2 or 3, while
            // IsInRange also accepts 4. When min equals max, min is returned.
            randomValue = UnityEngine.Random.Range(min, max);
        }

        public int range => max - min;

        public bool IsInRange(int value)
        {
            return value >= min && value <= max;
        }

        public int GetRandomValue()
        {
            randomValue = UnityEngine.Random.Range(min, max);
            return randomValue;
        }
    }


    /// <summary>
    /// One step of a balance-testing expression. BuildExpressionString reads operand2 only from the
    /// first operation in a list, while ToRPN outputs operand2 from any operation that has one.
    /// </summary>
    public class Operation
    {
        public MathSign sign { get; set; }
        public float? operand1 { get; set; }
        public float? operand2 { get; set; }

        /// <summary>
        /// Leaves both operands null, so the expression shows "_" for them and ToRPN outputs
        /// nothing for them.
        /// </summary>
        public Operation(MathSign sign)
        {
            this.sign = sign;
        }

        public Operation(MathSign sign, float? operand1, float? operand2)
        {
            this.sign = sign;
            this.operand1 = operand1;
            this.operand2 = operand2;
        }

        /// <summary>
        /// Sets only operand1; any existing operand2 is kept.
        /// </summary>
        public void SetValuesOperation(float? operand1)
        {
            this.operand1 = operand1;
        }

        public void SetValuesOperation(float? operand1, float? operand2)
        {
            this.operand1 = operand1;
            this.operand2 = operand2;
        }

    }
}
