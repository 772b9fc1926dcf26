// Stand-in for the Unity engine: renderers, text meshes, animators and rigidbodies, which only hold state here.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>State is in public fields so Instantiate copies it like the game's own fields.</summary>
    public class Renderer : Component
    {
        [System.NonSerialized] Material own;
        MaterialPropertyBlock block = new MaterialPropertyBlock();

        public Material sharedMaterial;

        /// <summary>
        /// The first read gives this renderer its own copy of the shared material (or a new one when
        /// there is none); assigning sets the shared material, so the next read copies it again.
        /// </summary>
        public Material material
        {
            get
            {
                if (own == null || sharedMaterial != own)
                {
                    own = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
                    own.name = (sharedMaterial != null ? sharedMaterial.name : "Default") + " (Instance)";
                    sharedMaterial = own;
                }
                return own;
            }
            set { sharedMaterial = value; }
        }

        public int sortingOrder;
        public string sortingLayerName = "Default";

        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            Copy(block, properties);
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            Copy(properties, block);
        }

        static void Copy(MaterialPropertyBlock from, MaterialPropertyBlock to)
        {
            to.floats = new Dictionary<string, float>(from.floats);
            to.colors = new Dictionary<string, Color>(from.colors);
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class MeshRenderer : Renderer
    {
    }

    /// <summary>World-space text; the MeshRenderer beside it carries the sorting.</summary>
    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    /// <summary>Plays no clips: only enabled, which the game switches off on placed resources.</summary>
    public class Animator : Behaviour
    {
    }

    /// <summary>No simulation: velocity is only what scripts set.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
    }
}
