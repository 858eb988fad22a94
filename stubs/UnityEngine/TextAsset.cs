// Stand-in for Unity's TextAsset (the engine can't be had here): a text file from the Resources folder.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }
}
