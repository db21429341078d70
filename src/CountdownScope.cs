/// <summary>
/// The clock a timer counts down on.
/// </summary>
public enum CountdownScope
{
    Game
}
