/*
 * Swaps a material's shader for the one Shader.Find returns by name, leaving the material
 * unchanged when it has no shader or the name is not found.
 */
using UnityEngine;

namespace Com.Game.Utils
{
    public class ShaderUtils
    {
        public static void RefreshShader(Material material, string shaderName)
        {
            Shader shader = material.shader;
            if (shader != null)
            {
                Shader news = Shader.Find(shaderName);
                if (news != null)
                {
                    material.shader = news; 
                }
            }
        }
    }
}
