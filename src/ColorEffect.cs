/*
 * Full-screen image effect that copies its inspector values into the shader properties on every
 * render, then draws the source image through that material.
 */
using UnityEngine;

/// <summary>
/// Because of this attribute the effect also runs in edit mode.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Color Effect")]
public class ColorEffect : ImageEffectBase {
	
	public Texture colorTexture;
	public float colorPower;
	public Color color;
	public Texture noiseTexture;
	public float noisePower;
	
	void OnRenderImage (RenderTexture source, RenderTexture destination) {

		material.SetTexture ("_ColorTex", colorTexture);
		material.SetFloat ("_ColorPower", colorPower);
		material.SetColor ("_Color", color);
		material.SetTexture ("_NoiseTex", noiseTexture);
		material.SetFloat ("_NoisePower", noisePower);
		// The sample distance is fixed here rather than exposed.
		material.SetFloat("_SampleDistance", 1.0f);

		
		Graphics.Blit (source, destination, this.material);
	}
}
