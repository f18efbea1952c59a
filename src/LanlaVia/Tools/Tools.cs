/*
 * Helpers that switch or destroy all children of a Transform, plus a coroutine that deactivates an
 * object after a delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace LanlaVia.Tools
{
    public static class Tools
    {
        public static void DestroyChildren(Transform parent)
        {
            // Counting down keeps the remaining indexes valid even if a destroyed child leaves the
            // list at once.
            for (int i = parent.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(parent.GetChild(i).gameObject);
            }
        }

        public static void ActiveAllChildren(Transform parent, bool active)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                parent.GetChild(i).gameObject.SetActive(active);
            }
        }

        /// <summary>
        /// Coroutine that waits, deactivates the object and then calls the action.
        /// </summary>
        public static IEnumerator DeactivateAfter(GameObject observer, float seconds, UnityAction action = null)
        {
            yield return new WaitForSeconds(seconds);
            // The action runs only after the object is switched off, and is skipped when null. A
            // caller must start this coroutine for any of it to happen.
            observer.SetActive(false);
            action?.Invoke();
        }
    }
}
