/// <summary>
/// A two-value choice between a horizontal and a vertical direction.
/// </summary>
public enum CarDirection
{
    Horizontal,
    Vertical
}
