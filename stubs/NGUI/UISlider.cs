// Stand-in for NGUI's UISlider (the UI library can't be had here): a progress bar the player drags.
public class UISlider : UIProgressBar
{
}
