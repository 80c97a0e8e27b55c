/*
 * Shows one how-to page image and passes slide commands to its MoveLaterallyAnimator. setSprite
 * looks up both components, so clear, isPlayAnimation and the move methods need it to have run
 * first.
 */
using Torrenia.Fc;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(MoveLaterallyAnimator))]
public class HowToImageView : MonoBehaviour {
	Image _image;
	MoveLaterallyAnimator _moveLaterallyAnimator;
	private void Start()
	{
	}

	public void setSprite(Sprite sprite, bool isLeft, bool isIn)
	{
		// Image is not listed in RequireComponent, so the prefab must carry one itself.
		_image = gameObject.GetComponent<Image>();
		_moveLaterallyAnimator = gameObject.GetComponent<MoveLaterallyAnimator>();
		_moveLaterallyAnimator.init(MoveLaterallyAnimator.LoadAnimationType.GachaRecommendAnimator);
		_moveLaterallyAnimator.setAnimetion(isLeft, isIn);
		_image.sprite = sprite;
	}

	public void clear()
	{
		_image.sprite = null;
	}

	public bool isPlayAnimation()
	{
		return _moveLaterallyAnimator._isPlayAnimation;
	}

	public void moveLeft()
	{
		_moveLaterallyAnimator.moveLeft();
	}

	public void moveRight()
	{
		_moveLaterallyAnimator.moveRight();
	}
}
