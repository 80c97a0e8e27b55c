/*
 * Plays the black fade-in or fade-out state on the attached Animator, which is fetched once and
 * cached, and returns when layer 0's normalized time reaches 1.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (Animator))]
public class LoginBonusFeadManager : MonoBehaviour {

	Animator _animator;

	Animator _GetAanimator {
		get {
			if (_animator == null) {
				_animator = gameObject.GetComponent<Animator> ();
			}
			return _animator;
		}
	}

	public IEnumerator startFeadInAnimation()
	{
		_GetAanimator.CrossFade ("BlackFadeInAnimation", 0);
		// The first frame is yielded before the check so that the CrossFade takes effect before
		// the state is read.
		do { yield return null;} while (isPlayAnimation());
	}

	public IEnumerator startFeadOutAnimation()
	{
		yield return new WaitForSeconds (0.3f);
		_GetAanimator.CrossFade ("BlackFadeOutAnimation", 0);
		do { yield return null;} while (isPlayAnimation());
	}

	public bool isPlayAnimation()
	{
		return _GetAanimator.GetCurrentAnimatorStateInfo (0).normalizedTime < 1.0f ? true : false;
	}
}
