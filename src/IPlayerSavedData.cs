/// <summary>
/// Saved data that PlayerData keeps; Initialize gives a new player's values.
/// </summary>
public interface IPlayerSavedData
{
    void Initialize();
}
