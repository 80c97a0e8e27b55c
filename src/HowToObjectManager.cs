/*
 * Builds how-to pages from explanation sprites and steps through them in a loop. create collects
 * the sprites and shows page 0, and the left and right actions wrap the page index and show a new
 * image. clear must run before the next create, since create appends to the sprite list without
 * emptying it.
 */
using Torrenia.Fc;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class HowToObjectManager : MonoBehaviour {
	[SerializeField]
	GameObject _imageList;
	[SerializeField]
	GameObject _imagePrefab;
	List<Sprite> _howToImageList = new List<Sprite>();
	[SerializeField]
	PageViewsManager _pageViewsManager;
	HowToImageView _howToImage;
	int _nowPageCount;
	private void Start()
	{
	}

	public void create(EventAssetBundleManager eventAssetBundleManager)
	{
		// Sprite numbers 1 to 10 are tried and missing ones are skipped, so the list holds up to
		// ten pages with no gaps.
		for(int i = 1; i <= 10; i++)
		{
			Sprite sprite = eventAssetBundleManager.getExplanationSprite(i);
			if(sprite != null)
			{
				_howToImageList.Add(sprite);
			}
		}

		_pageViewsManager.Create(_howToImageList.Count);
		// If no sprite was found, the list is empty and no image is made.
		if(_howToImageList.Count == 0)
		{
			return;
		}
		createImage(true, true);
		_pageViewsManager.changePage(0);
	}

	public void clear()
	{
		_nowPageCount = 0;
		if(_howToImage != null)
		{
			_howToImage.clear();
			Destroy(_howToImage.gameObject);
		}
		_howToImageList.Clear();
		_pageViewsManager.clear();
	}

	public void leftButtonAction()
	{
		// Input is ignored when there are no pages or while the current image is still moving.
		if(_howToImage == null || _howToImage.isPlayAnimation())
		{
			return;
		}
		_howToImage.moveRight();
		_nowPageCount--;
		// Going below zero wraps to the last page: with 3 pages, page 0 goes to page 2.
		if(0 > _nowPageCount)
		{
			_nowPageCount = _howToImageList.Count - 1;
		}
		createImage(true, true);
		_pageViewsManager.changePage(_nowPageCount);
	}

	public void rightButtonAction()
	{
		if(_howToImage == null || _howToImage.isPlayAnimation())
		{
			return;
		}
		_howToImage.moveLeft();
		_nowPageCount++;
		// Going past the end wraps to the first page: with 3 pages, page 2 goes to page 0.
		if(_nowPageCount >= _howToImageList.Count)
		{
			_nowPageCount = 0;
		}
		createImage(false, true);
		_pageViewsManager.changePage(_nowPageCount);
	}

	void createImage(bool isLeft, bool isIn)
	{
		var obj = Instantiate(_imagePrefab);
		obj.GetComponent<RectTransform>().SetParent(_imageList.transform, false);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		_howToImage = obj.GetComponent<HowToImageView>();
		_howToImage.setSprite(_howToImageList[_nowPageCount], isLeft, isIn);
	}
}
