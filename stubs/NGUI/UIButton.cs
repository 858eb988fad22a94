// Stand-in for NGUI's UIButton (the UI library can't be had here): only Behaviour.enabled is used.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
