// Stand-in for NGUI's UITexture (the UI library can't be had here): a widget showing one texture.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}
