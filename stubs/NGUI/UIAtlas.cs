// Stand-in for NGUI's UIAtlas (the UI library can't be had here): a sprite atlas, no contents.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
