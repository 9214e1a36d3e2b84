/*
 * Base of the CC_ screen effects. It makes the effect's material from its shader on first use and
 * tells whether the project renders in linear colour space, from which some effects pick a pass.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CC_Base : MonoBehaviour {

	public Shader shader;

	protected Material _material;

	protected Material material {
		get {
			if ( _material == null )
				_material = new Material(shader);

			return _material;
		}
	}

	protected bool IsLinear() {
		return QualitySettings.activeColorSpace == ColorSpace.Linear;
	}
}
