/// <summary>
/// Lazily creates one shared T per type argument on the first Instance read; the second null check
/// inside the lock stops two threads from both creating an instance.
/// </summary>
public class YYSingleton<T> where T : class, new()
{
    private static readonly object _synclock = new object();
    private static T _instance;
    public static T Instance
    {
        get
        {
            if (YYSingleton<T>._instance == null)
            {
                lock (YYSingleton<T>._synclock)
                {
                    if (YYSingleton<T>._instance == null)
                    {
                        YYSingleton<T>._instance = new T();
                    }
                }
            }
            return YYSingleton<T>._instance;
        }
    }
}
