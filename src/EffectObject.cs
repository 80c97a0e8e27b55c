/*
 * Picks one of five star sprites at random on start. Then, each frame, it fades the Image and
 * shrinks the object until it is transparent or well past zero scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectObject : MonoBehaviour
{
	[SerializeField]
	private Sprite star1;

	[SerializeField]
	private Sprite star2;

	[SerializeField]
	private Sprite star3;

	[SerializeField]
	private Sprite star4;

	[SerializeField]
	private Sprite star5;

	private float _decrease = 0.15f;

	private void Start()
	{
		Sprite[] array = new Sprite[5]
		{
			this.star1,
			this.star2,
			this.star3,
			this.star4,
			this.star5
		};
		// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to 4.
		base.gameObject.GetComponent<Image>().sprite = array[Random.Range(0, 5)];
	}

	private void Update()
	{
		// Steps are per frame, not per second. From alpha 1 and scale 1, about 20 frames pass
		// before alpha drops below 0, leaving x scale near 1 − 20 × 0.15 = −2, still above the −3
		// limit.
		if (GetComponent<Image>().color.a >= 0f && base.transform.localScale.x >= -3f)
		{
			float a = GetComponent<Image>().color.a;
			GetComponent<Image>().color = new Color(255f, 255f, 255f, a -= 0.05f);
			base.gameObject.transform.localScale = new Vector3(base.transform.localScale.x - this._decrease, base.transform.localScale.y - this._decrease, base.transform.localScale.z - this._decrease);
		}
	}
}
