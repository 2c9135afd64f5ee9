// Stands in for UnityEngine.Material: a blank, named placeholder that knows its shader.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }
    }
}
