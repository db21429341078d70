/// <summary>
/// The ten piece shapes, in PieceFactory's band order.
/// </summary>
public enum PieceType
{
    Single,
    DoubleVertical,
    DoubleHorizontal,
    TripleVertical,
    TripleHorizontal,
    TripleL1,
    TripleL2,
    TripleL3,
    TripleL4,
    QuadrupleFat
}
