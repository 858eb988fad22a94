// Stand-in for Unity's AndroidJavaClass (the engine can't be had here): throws as off Android.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
