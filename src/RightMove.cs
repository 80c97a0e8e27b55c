/*
 * Moves the object right at Speed units per second and snaps it back to the origin when x reaches
 * 200000.
 */
using UnityEngine;

public class RightMove : MonoBehaviour
{
	private bool _isPerlin = true;
	public float Speed = 20f;
	private static readonly int LOOP_BACK_POS = 200000;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
		transform.position += new Vector3(Speed * Time.deltaTime, 0f, 0f);

		Vector3 pos = transform.position;

		if (pos.x >= (LOOP_BACK_POS - 50))
		{
			if (this._isPerlin)
			{
				this._isPerlin = false;
			}

			if (transform.position.x >= LOOP_BACK_POS)
			{
				this._isPerlin = true;
				// This zeroes y and z as well as x.
				transform.position = Vector3.zero;
			}
		}
	}
}
