// Stand-in for EasyTouch 3's Gesture (the plug-in can't be had here): what a touch event reports.
using UnityEngine;

public class Gesture
{
    public Vector2 position;
    public int fingerIndex;
    public float deltaPinch;
}
