/*
 * Inverts the camera image's colours, blended in by amount. At exactly zero the material is
 * skipped and the frame is copied straight through.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Negative")]
public class CC_Negative : CC_Base {

	[Range(0.0f, 1.0f)]
	public float amount = 1f;

	protected virtual void OnRenderImage(RenderTexture source, RenderTexture destination) {

		if ( amount == 0f ) {
			Graphics.Blit(source, destination);
			return;
		}

		//render the source to the destination using the material of our component
		material.SetFloat("_Amount", amount);
		Graphics.Blit(source, destination, material);
	}
}
