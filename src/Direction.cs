/// <summary>
/// A step from a tile to one of its eight neighbours; None is no step.
/// </summary>
public enum Direction
{
    None,
    North,
    NorthEast,
    East,
    SouthEast,
    South,
    SouthWest,
    West,
    NorthWest
}
