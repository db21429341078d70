/// <summary>
/// Scenes by their build index.
/// </summary>
public enum SceneName
{
    MAIN = 0
}
