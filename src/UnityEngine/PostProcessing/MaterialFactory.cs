/*
 * Caches one post-processing Material per shader name. Get builds the material on the first
 * request and returns that same instance on later calls. Dispose destroys every cached material
 * and empties the cache, so a later Get builds a new one.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);

                // When the shader is missing, Get throws and caches nothing, so the next call
                // searches for the shader again.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // The name keeps only the text after the last slash, so "Hidden/FX/Bloom" becomes
                // "PostFX - Bloom". With no slash, LastIndexOf gives -1 and the whole name is
                // kept. DontSave keeps the material out of saved scenes.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            foreach (var kvp in m_Materials)
                GraphicsUtils.Destroy(kvp.Value);

            m_Materials.Clear();
        }
    }
}
