// Stand-in for NGUI's UIWidget (the UI library can't be had here): base of labels, sprites and textures.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
}
