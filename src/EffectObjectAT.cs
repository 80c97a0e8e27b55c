/*
 * Shrinks the object once at start. Then, each frame, it fades its Image and shrinks it further
 * until alpha drops below 0 or x scale drops below −3.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectObjectAT : MonoBehaviour
{
	private float _size = 0.8f;

	private float _decrease = 0.2f;

	private void Start()
	{
		// Subtracts rather than sets, so a scale of 1 becomes 0.2. From there, 0.2 steps reach the
		// −3 limit after about 16 frames, before alpha, falling 0.05 per frame, reaches 0.
		base.gameObject.transform.localScale = new Vector3(base.transform.localScale.x - this._size, base.transform.localScale.y - this._size, base.transform.localScale.z - this._size);
	}

	private void Update()
	{
		if (GetComponent<Image>().color.a >= 0f && base.transform.localScale.x >= -3f)
		{
			float a = GetComponent<Image>().color.a;
			GetComponent<Image>().color = new Color(255f, 255f, 255f, a -= 0.05f);
			base.gameObject.transform.localScale = new Vector3(base.transform.localScale.x - this._decrease, base.transform.localScale.y - this._decrease, base.transform.localScale.z - this._decrease);
		}
	}
}
