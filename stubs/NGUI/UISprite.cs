// Stand-in for NGUI's UISprite (the UI library can't be had here): a sprite from an atlas.
public class UISprite : UIWidget
{
    public UIAtlas atlas { get; set; }
}
