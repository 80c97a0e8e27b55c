using UnityEngine;

public class StarAnim : MonoBehaviour
{
	private Vector3 targetPos;
	[SerializeField] private Transform target;
	public float angle = 30f;

	// Use this for initialization
	void Start ()
	{
		// The pivot is captured once in Start, so later movement of the target is not followed.
		targetPos = target.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 axis = transform.TransformDirection(Vector3.forward);
		// Orbits around the pivot on the z axis, then rotates back by the same angle. This keeps
		// the star's orientation fixed while it circles.
		transform.RotateAround(targetPos, new Vector3(0, 0, 0.1f), angle * Time.deltaTime);
		transform.Rotate(0, 0, -angle * Time.deltaTime);
	}
}
