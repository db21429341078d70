/// <summary>
/// How many blocks of the goal colour a goal asks for.
/// </summary>
public enum GoalType
{
    Five,
    Ten,
    Fifteen
}
