/*
 * Copies the inspector order value onto the renderer's sorting order each time the component is
 * enabled, including in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenderOrder : MonoBehaviour {
	public Renderer render;
	public int order;

	void OnEnable () {
		render.sortingOrder = order;
	}
}
