// Stand-in for Unity's Material (the engine can't be had here): a shader and named colour/texture properties.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps colours and textures in two dictionaries keyed by name; a name never set gives the
    /// default colour or null.
    /// </summary>
    public class Material : Object
    {
        Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; }

        public Shader shader { get; set; }

        public Color GetColor(string propertyName)
        {
            Color c;
            return m_colors.TryGetValue(propertyName, out c) ? c : default(Color);
        }
        public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return m_textures.TryGetValue(propertyName, out t) ? t : null;
        }
        public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }
    }
}
