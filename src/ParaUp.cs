/*
 * Hides its own GameObject when disableObj is called.
 */
using UnityEngine;

public class ParaUp : MonoBehaviour {

	public void disableObj() {
		gameObject.SetActive(false);
	}
}
