/*
 * Shifts the camera image's hue in degrees and its saturation and value by percent. CameraEffect
 * drives all three: saturation from happiness, hue and value through the day and night fades.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Hue, Saturation, Value")]
public class CC_HueSaturationValue : CC_Base {

	[Range(-180.0f, 180.0f)]
	public float hue = 0.0f;

	[Range(-100.0f, 100.0f)]
	public float saturation = 0.0f;

	[Range(-100.0f, 100.0f)]
	public float value = 0.0f;

	protected virtual void OnRenderImage(RenderTexture source, RenderTexture destination) {

		//render the source to the destination using the material of our component
		material.SetFloat("_Hue", hue);
		material.SetFloat("_Saturation", saturation);
		material.SetFloat("_Value", value);
		Graphics.Blit(source, destination, material);
	}
}
