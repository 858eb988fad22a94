// Stand-in for Umeng's analytics (the service can't be had here): the online configuration holds no key.
namespace Umeng
{
    public class Analytics
    {
        public static string GetConfigParamForKey(string key) { return null; }
    }
}
