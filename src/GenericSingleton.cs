/// <summary>
/// Makes one T on first use and keeps it for the rest of the program.
/// </summary>
public class GenericSingleton<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
