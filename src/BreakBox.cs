using UnityEngine;

/// <summary>
/// The broken crate put in place of a shot crate.
/// </summary>
public class BreakBox : MonoBehaviour
{
    public void setMaterials(Material material)
    {
        foreach (Renderer item in GetComponentsInChildren<Renderer>())
        {
            item.material = material;
        }
    }
}
