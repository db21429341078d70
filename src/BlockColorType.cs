/// <summary>
/// The five block colours, one per sprite in AssetReferences.
/// </summary>
public enum BlockColorType
{
    A,
    B,
    C,
    D,
    E
}
