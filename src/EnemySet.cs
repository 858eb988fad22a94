using UnityEngine;

/// <summary>
/// Gives an enemy's renderers the thermal or the normal material.
/// </summary>
public class EnemySet : MonoBehaviour
{
    // 热成像材质
    public Material m_snooperMaterial;
    // 正常材质
    public Material m_normalMaterial;

    public void setSnooper(bool on)
    {
        foreach (Renderer item in GetComponentsInChildren<Renderer>())
        {
            item.material = on ? m_snooperMaterial : m_normalMaterial;
        }
    }
}
