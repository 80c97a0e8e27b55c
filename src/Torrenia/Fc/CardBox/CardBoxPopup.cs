/*
 * A popup that shows a fixed set of card thumbnails and plays open and close animations.
 * CreateList must run once first: it puts one thumbnail into each parent slot. startOpenAnimation
 * fills the first slots with the given infos, hides the rest, turns on the popup camera and the
 * touch blocker, and starts the open state. startCloseAnimation plays the close state, waits for
 * it to finish on layer 0, then optionally turns off the camera and releases the touch blocker.
 */
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.CardBox
{
  public class CardBoxPopup : MonoBehaviour
  {
	[SerializeField]
	private Image _objTouchProtection = default;
	[SerializeField]
	private ButtonEx _okButton = default;
	public ButtonEx _OkButton { get { return _okButton; } }
	[SerializeField]
	private ButtonEx _closeButton = default;
	public ButtonEx _CloseButton { get { return _closeButton; } }
	[SerializeField]
	private Camera _popupCamera = default;
	[SerializeField]
	private Animator _animator = default;

	[SerializeField]
	private GameObject _thumbnailPrefab = default;

	[SerializeField]
	private List<RectTransform> _parentList = default;

	private List<Test.Thumbnail.Thumbnail> _itemViewList = new List<Test.Thumbnail.Thumbnail>();



	public void CreateList()
	{
	  createThumbnailList();
	}

	private void createThumbnailList()
	{
	  // Creates one thumbnail per parent slot, so the slot count caps how many infos the popup can
	  // show.
	  for (var i = 0; _parentList.Count > i; i++)
	  {
		GameObject tmp = Instantiate(_thumbnailPrefab) as GameObject;

		tmp.GetComponent<RectTransform>().SetParent(_parentList[i].transform, false);
		Test.Thumbnail.Thumbnail thumbnail = tmp.GetComponent<Test.Thumbnail.Thumbnail>();
		_itemViewList.Add(thumbnail);
	  }
	}

	public void startOpenAnimation(ThumbnailBaseInfo[] infoList)
	{
	  // Requires infoList.Length to be no more than the number of created thumbnails, or the
	  // indexing throws. Status and selection overlays are always hidden here.
	  for (var i = 0; infoList.Length > i; i++)
	  {
		_itemViewList[i].UpdateContents(infoList[i], false);
		_itemViewList[i].OtherExpansionController.UpdateContentsCard(infoList[i]._Card);
		_itemViewList[i].OtherExpansionController.HideStatus();
		_itemViewList[i].OtherExpansionController.HideSelection();
	  }

	  for (var i = 0; _itemViewList.Count > i; i++)
	  {
		if (infoList.Length > i)
		{
		  if (!_itemViewList[i].gameObject.activeSelf) _itemViewList[i].gameObject.SetActive(true);
		}
		else
		{
		  _itemViewList[i].gameObject.SetActive(false);
		}
	  }

	  openAnimation();
	}

	private void openAnimation()
	{
	  AnimatorStateInfo current = _animator.GetCurrentAnimatorStateInfo(0);

	  cameraActiveOn();

	  // Blocks touches on the screen behind while the popup is open.
	  _objTouchProtection.enabled = true;

	  SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_021);

	  // Starts the open state only from the closed or default state, so a second open call during
	  // or after opening does not restart it.
	  if (current.IsName("AnimationClose") || current.IsName("Default"))
		_animator.CrossFade("AnimationOpen", 0.0f);
	}

	public void startCloseAnimation(bool isCameraActive)
	{
	  StartCoroutine(closeAnimation(isCameraActive));
	}

	private IEnumerator closeAnimation(bool isCameraActive)
	{
	  AnimatorStateInfo current = _animator.GetCurrentAnimatorStateInfo(0);

	  // When the popup is not in the open state, nothing is cross-faded, but the wait below still
	  // runs on the current state.
	  if (current.IsName("AnimationOpen")) _animator.CrossFade("AnimationClose", 0.0f);

	  //待つ
	  yield return StartCoroutine(waitAnimation());

	  // Passing true keeps the popup camera on after closing.
	  if (!isCameraActive)
	  {
		cameraActiveOff();
	  }

	  _objTouchProtection.enabled = false;
	}

	private void cameraActiveOn()
	{
	  if (_popupCamera != null)
	  {
		_popupCamera.gameObject.SetActive(true);
	  }
	  else
	  {
		Lg.d("カメラがセットされていません。");
	  }
	}

	private void cameraActiveOff()
	{
	  if (_popupCamera != null)
	  {
		_popupCamera.gameObject.SetActive(false);
	  }
	  else
	  {
		Lg.d("カメラがセットされていません。");
	  }
	}

	private IEnumerator waitAnimation()
	{
	  // Yields a frame before the first check, so the wait always lasts at least one frame, then
	  // polls until normalizedTime on layer 0 reaches 1.
	  do
	  {

		yield return null;

	  } while (isPlayAnimation());
	}

	private bool isPlayAnimation()
	{
	  return _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f ? true : false;
	}

  }
}
