using UnityEngine;

public static class EnumUtility
{
    /// <summary>
    /// One of T's values, each as likely.
    /// </summary>
    public static T GetRandomEnum<T>()
    {
        var values = System.Enum.GetValues(typeof(T));
        return (T)values.GetValue(Random.Range(0, values.Length));
    }
}
