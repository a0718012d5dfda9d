using System.Collections.Generic;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// Shader and colour effects on models and effects: the shaders of a loaded model are put back
    /// to the running build's shaders of the same names, and the materials of a model are tinted or
    /// faded as a whole.
    /// </summary>
    public static class ModelEffectManager
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>Starts with no shader found yet; each is found by name on first use.</summary>
        public static void Init()
        {
            shaders.Clear();
        }

        public static void ReloadShader(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
            {
                foreach (Material material in renderer.materials)
                {
                    if (material != null && material.shader != null)
                    {
                        material.shader = GetShader(material.shader.name);
                    }
                }
            }
        }

        private static Shader GetShader(string name)
        {
            Shader shader;
            if (!shaders.TryGetValue(name, out shader))
            {
                shader = Shader.Find(name);
                shaders[name] = shader;
            }
            return shader;
        }

        /// <summary>Tints every material of the model (white is the model's own look).</summary>
        public static void ShowSpriteColorEffect(GameObject go, Color color)
        {
            if (go == null)
            {
                return;
            }
            foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
            {
                foreach (Material material in renderer.materials)
                {
                    if (material != null)
                    {
                        material.color = color;
                    }
                }
            }
        }

        /// <summary>Sets the alpha of every material of the model, of its shown parts or all of them.</summary>
        public static void ChangeAlpha(GameObject go, float alpha, bool includeInactive)
        {
            if (go == null)
            {
                return;
            }
            foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(includeInactive))
            {
                foreach (Material material in renderer.materials)
                {
                    if (material != null)
                    {
                        Color color = material.color;
                        color.a = alpha;
                        material.color = color;
                    }
                }
            }
        }
    }
}
