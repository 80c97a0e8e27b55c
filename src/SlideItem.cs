/*
 * Drives an item's Animator among a default position and move-in and move-out states. Each
 * transition happens only from the expected previous state. The out and again methods return the
 * current state's length so callers can wait on it.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class SlideItem : MonoBehaviour
{
	private Animator _animator = new Animator();
	
	private void Start()
	{
		// Replaces the field with the attached Animator; the methods below depend on Start having
		// run.
		_animator = gameObject.GetComponent<Animator>();
		gameObject.GetComponent<Animator>().CrossFade("DefaultPosition", 0f);
	}

	public void animetionInSide()
	{
		if(_animator.GetCurrentAnimatorStateInfo(0).IsName("DefaultPosition"))
		{
			_animator.CrossFade("ItemMoveInSide", 0f);
		}
	}

	public float animetionOutSide()
	{
		AnimatorStateInfo currentAnimatorStateInfo = _animator.GetCurrentAnimatorStateInfo(0);

		// Only an item in ItemMoveInSide switches out; from any other state nothing changes.
		if(currentAnimatorStateInfo.IsName("ItemMoveInSide"))
		{
			_animator.CrossFade("ItemMoveOutSide", 0f);
		}
		
		// The length belongs to the state read before the cross-fade, not to ItemMoveOutSide.
		return currentAnimatorStateInfo.length;
	}

	public float animetionInSideAgain()
	{
		AnimatorStateInfo currentAnimatorStateInfo = _animator.GetCurrentAnimatorStateInfo(0);

		if(currentAnimatorStateInfo.IsName("ItemMoveOutSide"))
		{
			_animator.CrossFade("ItemMoveInSide", 0f);
		}
		
		return currentAnimatorStateInfo.length;
	}

	public void outSideDestory()
	{
		Destroy(gameObject);
	}

	public bool _isPlayAnimation
	{
		get
		{
			if(_animator != null)
			{
				// Counts as playing while layer 0's current state has not finished one pass,
				// meaning its normalized time is below 1.
				if(_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
				{
					return true;
				}
			}
			return false;
		}
	}
}
