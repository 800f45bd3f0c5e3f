/// <summary>
/// Holds one T, created when the type initializes and shared through Instance.
/// </summary>
public class TF_Singleton<T> where T : new()
{
    private static readonly T instance = new T();
    public static T Instance
    {
        get { return instance; }
    }
}
