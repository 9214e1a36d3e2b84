/*
 * Reduces the camera image to a set number of colour levels. There is no pass-through case, so the
 * shader runs every frame.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Posterize")]
public class CC_Posterize : CC_Base {

	[Range(2, 255)]
	public int levels = 4;

	protected virtual void OnRenderImage(RenderTexture source, RenderTexture destination) {

		//render the source to the destination using the material of our component
		material.SetFloat("_Levels", levels);
		Graphics.Blit(source, destination, material);
	}
}
