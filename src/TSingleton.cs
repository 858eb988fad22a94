/// <summary>
/// 普通类的单例: 第一次取 Instance 时创建.
/// </summary>
public class TSingleton<T> where T : class, new()
{
    /// <summary>
    /// The first read of Instance builds a T with its parameterless constructor, and every later
    /// read returns that same object.
    /// </summary>
    private static T mInstance = null;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new T();
            }
            return mInstance;
        }
    }
}
