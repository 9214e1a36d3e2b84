/*
 * Sends exposure, channel balance and blend amount to the shader and renders the camera image
 * through it every frame.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Technicolor")]
public class CC_Technicolor : CC_Base {

	[Range(0f, 8f)]
	public float exposure = 4.0f;

	public Vector3 balance = new Vector3(0.25f,0.25f,0.25f);

	[Range(0f, 1f)]
	public float amount = 0.5f;

	protected virtual void OnRenderImage(RenderTexture source, RenderTexture destination) {

		// Both values are sent inverted: exposure 4 stays 4, exposure 8 becomes 0, and a balance
		// of 0.25 becomes 0.75 in each channel.
		material.SetFloat("_Exposure", 8.0f - exposure);
		material.SetVector("_Balance", Vector3.one - balance);
		material.SetFloat("_Amount", amount);
		Graphics.Blit(source, destination, material);
	}
}
