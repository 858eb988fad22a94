using UnityEngine;

/// <summary>
/// The gun in hand for the HUD's gun panel: its type and picture.
/// </summary>
public class GunInfo
{
    public enGunInfoType m_GunInfo_Type;
    public Texture m_GunInfo_Texture;

    public GunInfo(enGunInfoType type, Texture texture)
    {
        m_GunInfo_Type = type;
        m_GunInfo_Texture = texture;
    }
}
