// Stand-in for NGUI's UILabel (the UI library can't be had here): a text that is never drawn.
public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}
