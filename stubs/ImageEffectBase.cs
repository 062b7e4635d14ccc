// Stand-in for Standard Assets' ImageEffectBase: the shader, and a material made from it on first use.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material effectMaterial;

	public Material material => effectMaterial ??= new Material (shader);
}
