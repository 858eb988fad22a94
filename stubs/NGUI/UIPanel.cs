// Stand-in for NGUI's UIPanel (the UI library can't be had here): a group of widgets with an alpha.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha { get; set; } = 1f;
}
