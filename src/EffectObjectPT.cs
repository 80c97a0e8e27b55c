/*
 * Starts small and white and shrinks every frame; once x scale reaches 0.4, it also fades the
 * Image. Nothing here ever stops the updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectObjectPT : MonoBehaviour
{
	private bool flg;

	private bool flg2;

	private Color _color;

	private float _decrease = 0.018f;

	private void Start()
	{
		base.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
		_color = Color.white;
		GetComponent<Image>().color = _color;
	}

	private void Update()
	{
		// flg is set true every frame, so the first shrink always runs. From 0.6 at 0.018 per
		// frame, x reaches 0.4 or less on about the twelfth frame, which turns flg2 on for good.
		flg = true;
		if (flg)
		{
			base.gameObject.transform.localScale = new Vector3(base.transform.localScale.x - this._decrease, base.transform.localScale.y - this._decrease, base.transform.localScale.z - this._decrease);
			if (base.transform.localScale.x <= 0.4f)
			{
				flg = false;
				flg2 = true;
			}
		}
		if (flg2)
		{
			// From then on, the object shrinks twice per frame, 0.036 in all, while x is at least
			// 0. Alpha drops 0.09 per frame.
			alp();
			if (base.transform.localScale.x >= 0f)
			{
				base.gameObject.transform.localScale = new Vector3(base.transform.localScale.x - this._decrease, base.transform.localScale.y - this._decrease, base.transform.localScale.z - this._decrease);
			}
		}
	}

	private void alp()
	{
		float a = GetComponent<Image>().color.a;
		GetComponent<Image>().color = new Color(25f, 201f, 121f, a -= 0.09f);
	}
}
