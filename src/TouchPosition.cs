/// <summary>
/// Names nine screen regions: top, middle and bottom, each with left and right sides.
/// </summary>
public enum TouchPosition
{
    Top,
    Middle,
    Bottom,
    TopLeft,
    TopRight,
    MiddleLeft,
    MiddleRight,
    BottomLeft,
    BottomRight
}
