/*
 * Distorts the camera image over time. When autoTimer is on, Update advances timer by speed per
 * second, and each rendered frame sends timer and scale to the shader.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Colorful/Wiggle")]
public class CC_Wiggle : CC_Base {

	public float timer = .0f;
	public float speed = 1.0f;
	public float scale = 12f;

	public bool autoTimer = true;

	protected virtual void Update() {
		if (autoTimer)
			timer += speed * Time.deltaTime;
	}

	protected virtual void OnRenderImage(RenderTexture source, RenderTexture destination) {

		material.SetFloat("_Timer", timer);
		material.SetFloat("_Scale", scale);
		Graphics.Blit(source, destination, material);
	}
	
}
