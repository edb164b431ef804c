/*
 * Named options for alignment, orientation, and whether a HUD value rises or falls.
 */
using UnityEngine;

public enum KGFAlignmentHorizontal
{
    Left, Middle, Right
}

public enum KGFAlignmentVertical
{
    Top, Middle, Bottom
}

public enum KGFOrientation
{
    Horizontal, Vertical
}

public enum TypeHud
{
    Increasing, Decreasing
}
