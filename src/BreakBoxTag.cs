using UnityEngine;

/// <summary>
/// Marks a crate that breaks when shot; isBreak is true while it is whole.
/// </summary>
public class BreakBoxTag : MonoBehaviour
{
    // 木箱是否完好
    public bool isBreak = true;
}
