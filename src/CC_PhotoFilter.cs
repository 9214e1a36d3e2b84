/*
 * Tints the camera image toward the chosen colour by the given density. A density of zero copies
 * the frame through untouched.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Photo Filter")]
public class CC_PhotoFilter : CC_Base {

	public Color color = new Color(1.0f, 0.5f, 0.2f, 1f);

	[Range(0.0f, 1.0f)]
	public float density = 0.35f;

	protected virtual void OnRenderImage(RenderTexture source, RenderTexture destination) {

		// Only an exact zero skips the shader, so even a very small density still runs it.
		if ( density == 0 ) {
			Graphics.Blit(source, destination);
			return;
		}

		//render the source to the destination using the material of our component
		material.SetColor("_RGB", color);
		material.SetFloat("_Density", density);
		Graphics.Blit(source, destination, material);
	}
}
