/*
 * Swaps the renderer's shader at start. A non-empty sShaderName is looked up by name and takes
 * priority; otherwise shaderToChange is used, and if neither is set the material is left
 * unchanged.
 */
using UnityEngine;

public class CSChangeShader : MonoBehaviour
{

    public Shader shaderToChange;
    public string sShaderName;
    void Start()
    {
        if (!string.IsNullOrEmpty(sShaderName))
        {
            renderer.material.shader = Shader.Find(sShaderName);
        }
        else if (shaderToChange != null)
        {
            renderer.material.shader = shaderToChange;
        }
    }

}
