/*
 * Pixelates the camera image by scale, which the shader receives every frame. CameraEffect raises
 * scale with fame; the intro and the teleporter lower it.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Pixelate")]
public class CC_Pixelate : CC_Base {

	[Range(1.0f, 1024.0f)]
	public float scale = 80.0f;

	protected virtual void OnRenderImage(RenderTexture source, RenderTexture destination) {

		//render the source to the destination using the material of our component
		material.SetFloat("_Scale", scale);
		Graphics.Blit(source, destination, material);
	}
}
