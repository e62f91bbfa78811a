/*
 * Serializable enum of nine positions: four corners, four edge midpoints and the middle.
 */
using UnityEngine;

[System.Serializable]
public enum SelectedPosition
{
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    InTheMiddle,
    BottomMiddle,
    TopMiddle,
    LeftMiddle,
    RightMiddle,
}
