/*
 * One virtual-scroll row that holds a fixed set of thumbnails and shows up to six card infos.
 * Initialize creates the thumbnails and wires their click and long-press events to the model.
 * UpdateContents and the Reload calls redraw the row, but nothing is drawn until changeEndFlg has
 * been called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;
using Modules.UI;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.CardBox
{
  public class CardBoxThumbnailScrollItemView : VirtualScrollItem<ThumbnailBaseListInfo>
  {

	[SerializeField]
	private List<RectTransform> _parentList = default;

	[SerializeField]
	private GameObject _prefab = default;



	//model
	private CardBoxModel _model;

	private ThumbnailBaseListInfo _listInfo;

	private bool isEndAnim;

	public void setModel(CardBoxModel model)
	{
	  // Only the first model is kept. It must be set before a thumbnail is tapped, because the
	  // event handlers read it then.
	  if (_model == null) _model = model;
	}

	public override IObservable<Unit> Initialize()
	{
	  return Observable.FromCoroutine(() => createThumbnailViewList());
	}

	protected override void UpdateContents(ThumbnailBaseListInfo content)
	{
	  _listInfo = content;
	  UpdateViews();
	}

	public void Reload()
	{
	  UpdateViews();
	}

	public void changeEndFlg()
	{
	  isEndAnim = true;
	  UpdateViews();
	}

	/// <summary>
	/// Redraws only when this row holds the card with the given user card id, so one changed card
	/// does not redraw every row.
	/// </summary>
	public void Reload(int userCardId)
	{
	  if (_listInfo != null)
	  {
		foreach (ThumbnailBaseInfo tmp in _listInfo._getInfoList)
		{
		  if (tmp._Card._UserCard._UserCardId == userCardId)
		  {
			UpdateViews();
			break;
		  }
		}
	  }
	}

	private void UpdateViews()
	{
	  // Until changeEndFlg sets this flag, content updates are stored but not drawn.
	  if (isEndAnim)
	  {
		if (_listInfo != null)
		{
		  // A row can hold up to six infos, so at least that many parent slots are needed or the
		  // indexing throws.
		  for (var i = 0; _listInfo._getInfoList.Length > i; i++)
		  {
			_thumbnailViewList[i].UpdateContents(_listInfo._getInfoList[i], false);
			_thumbnailViewList[i].OtherExpansionController.UpdateContentsCard(_listInfo._getInfoList[i]._Card);
		  }


		  for (var i = 0; _thumbnailViewList.Count > i; i++)
		  {
			if (_listInfo._getInfoList.Length > i)
			{
			  if (!_thumbnailViewList[i].gameObject.activeSelf) _thumbnailViewList[i].gameObject.SetActive(true);
			}
			else
			{
			  _thumbnailViewList[i].gameObject.SetActive(false);
			}
		  }
		}
	  }

	}

	private List<Test.Thumbnail.Thumbnail> _thumbnailViewList = new List<Test.Thumbnail.Thumbnail>();
	public IEnumerator createThumbnailViewList()
	{
	  int count = 0;
	  while (_parentList.Count > count)
	  {
		GameObject tmp = Instantiate(_prefab) as GameObject;

		tmp.GetComponent<RectTransform>().SetParent(_parentList[count].transform, false);
		Test.Thumbnail.Thumbnail thumbnail = tmp.GetComponent<Test.Thumbnail.Thumbnail>();

		// A tap raises the detail event on the model and redraws the row. A long press only raises
		// the model's click event. AddTo ties both subscriptions to this component's lifetime.
		thumbnail.OnSetClickAction().Subscribe(x => {
		  _model.openThumbnailDetail(x);
		  UpdateViews();
		}).AddTo(this);

		thumbnail.OnSetLongPressAction().Subscribe(x => {
		  _model.clickThumbnail(x);
		}).AddTo(this);

		_thumbnailViewList.Add(thumbnail);
		count++;
	  }

	  yield return null;
	}

  }
}
