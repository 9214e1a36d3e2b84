/*
 * Sharpens the camera image from a strength and a clamp value passed to the shader. A strength of
 * zero copies the frame through unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Sharpen")]
public class CC_Sharpen : CC_Base {

	[Range(0.0f, 5.0f)]
	public float strength = 0.6f;

	[Range(0.0f, 1f)]
	public float clamp = 0.05f;

	protected virtual void OnRenderImage(RenderTexture source, RenderTexture destination) {

		if (strength == 0) {
			Graphics.Blit(source, destination);
			return;
		}

		//render the source to the destination using the material of our component
		material.SetFloat("_PX", 1f / Screen.width);
		material.SetFloat("_PY", 1f / Screen.height);
		material.SetFloat("_Strength", strength);
		material.SetFloat("_Clamp", clamp);
		Graphics.Blit(source, destination, material);
	}
}
