// Stand-in for Unity's LayerMask (the engine can't be had here): bit mask with the project's fixed layer table.
namespace UnityEngine
{
    public struct LayerMask
    {
        int m_Mask;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                case "UIInput": return 8;
                case "Enemy": return 9;
                case "Scene": return 10;
                default: return -1;
            }
        }
    }
}
