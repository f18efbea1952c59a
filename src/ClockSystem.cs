/*
 * Makes the clicked hand, via its collider, the one ClockControl drags.
 */
using UnityEngine;

public class ClockSystem : MonoBehaviour
{
    [SerializeField] private ClockControl clockControl;

    private void OnMouseDown()
    {
        clockControl.SelectClockHand(transform);
    }
}
