/*
 * Defines an enum of four sides plus a trailing none member.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace LanlaVia.UI
{
    public enum PieceDirection
    {
        Top,
        Bottom,
        Left,
        Right,
        /// <summary>
        /// Its underlying value is 4, counting up from Top at 0.
        /// </summary>
        none
    }
}
