/*
 * Blends a lookup texture over the camera image, weighted by amount. With no lookup texture it
 * copies the frame through unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Lookup Filter (Color Grading)")]
public class CC_LookupFilter : CC_Base {

	public Texture lookupTexture;

	[Range(0.0f, 1.0f)]
	public float amount = 1f;

	protected virtual void OnRenderImage(RenderTexture source, RenderTexture destination) {

		if ( lookupTexture == null ) {
			Graphics.Blit(source, destination);
			return;
		}

		//render the source to the destination using the material of our component
		material.SetTexture("_LookupTex", lookupTexture);
		material.SetFloat("_Amount", amount);
		// Pass 1 is used in linear colour space and pass 0 otherwise.
		Graphics.Blit(source, destination, material, IsLinear() ? 1 : 0);
	}
}
