/*
 * Plays a particle burst where the user touches or clicks, placed 2.5 units in front of the
 * assigned camera. Only the first touch's Began phase or a left mouse press triggers it.
 */
using UnityEngine;

[RequireComponent (typeof (ParticleSystem))]

public class TouchEffect: MonoBehaviour {

	[SerializeField]
	Camera _camera;

	ParticleSystem _effect;

	void Awake()
	{
		_effect = gameObject.GetComponent<ParticleSystem>();
		// Stopped here so the effect does not play before the first input.
		_effect.Stop();
	}

	void Update()
	{

		Vector3 position = new Vector3();
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began)
			{
				// This converts screen pixels to world coordinates through the camera, like the
				// mouse branch.
				_effect.GetComponent<Transform>().position = _camera.ScreenToWorldPoint( new Vector3(touch.position.x , touch.position.y, 2.5f) );
				_effect.Play();
			}
		}

		position = _camera.ScreenToWorldPoint ( new Vector3(Input.mousePosition.x , Input.mousePosition.y, 2.5f) );

		if(Input.GetMouseButtonDown(0))
		{
			_effect.GetComponent<Transform>().position = new Vector3(position.x , position.y, position.z);
			_effect.Play();
		}

	}

}
