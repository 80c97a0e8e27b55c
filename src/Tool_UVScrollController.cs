using UnityEngine;

/// <summary>
/// Scrolls the main texture of this object's renderer along U by MainMapSpeedU per second.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class Tool_UVScrollController : MonoBehaviour
{
	public float MainMapSpeedU = 0;

	private Renderer _renderer;

	void Awake()
	{
		_renderer = GetComponent<Renderer>();
	}

	void Update()
	{
		// The offset wraps at 1, as texture UVs repeat.
		Vector2 offset = _renderer.material.mainTextureOffset;
		offset.x = (offset.x + MainMapSpeedU * Time.deltaTime) % 1f;
		_renderer.material.mainTextureOffset = offset;
	}
}
