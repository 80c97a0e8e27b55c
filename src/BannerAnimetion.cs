using System.Collections;
using UnityEngine;

//バナーの出入りのスライド
public class BannerAnimetion : MonoBehaviour
{
	public AnimationCurve _animCurve		= AnimationCurve.Linear(0, 0, 1, 1);
	public float	_duration   			= 0.3f;
	private bool	_isPlay					= false;

	/// <summary>
	/// The first banner stays where it was placed. Any other slides in from one banner width to
	/// the left (isLeftDirection) or to the right.
	/// </summary>
	public void setAnimetion(bool isLeftDirection, bool isFirst)
	{
		if(isFirst)
		{
			return;
		}
		Vector3 endPos	 = transform.localPosition;
		Vector3 startPos = endPos;
		startPos.x		+= isLeftDirection ? -getWidth() : getWidth();
		transform.localPosition = startPos;
		StartCoroutine(slide(startPos, endPos, false));
	}

	//左へ出て消える
	public void moveOutSideLeft()
	{
		moveOutSide(-getWidth());
	}

	//右へ出て消える
	public void moveOutSideRight()
	{
		moveOutSide(getWidth());
	}

	public bool isPlayAnimation()
	{
		return _isPlay;
	}

	void moveOutSide(float distance)
	{
		Vector3 startPos = transform.localPosition;
		Vector3 endPos	 = startPos;
		endPos.x		+= distance;
		StartCoroutine(slide(startPos, endPos, true));
	}

	float getWidth()
	{
		return gameObject.GetComponent<RectTransform>().rect.width;
	}

	IEnumerator slide(Vector3 startPos, Vector3 endPos, bool isDestroy)
	{
		_isPlay			= true;
		float startTime = Time.time;
		while(Time.time - startTime < _duration)
		{
			transform.localPosition = startPos + (endPos - startPos) * _animCurve.Evaluate((Time.time - startTime) / _duration);
			yield return null;
		}
		transform.localPosition = endPos;
		_isPlay			= false;
		if(isDestroy)
		{
			Destroy(gameObject);
		}
	}
}
