/*
 * The scrolling card list. It pulls its rows from CardBoxModel, gives each new row item the model,
 * and rebuilds when the model reports a sort update. Initialize must be called before Contents is
 * read, because Contents goes through _model.
 */
using System;
using Torrenia.Fc.Test.Thumbnail;
using Extensions;
using JsonFx.Json;
using Modules.UI.VirtualScroll;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.CardBox
{
  public class CardBoxThumbnailScrollView : VirtualScroll<ThumbnailBaseListInfo>
  {
	[SerializeField]
	private Text _emptyContentsText = null;

	private CardBoxModel _model;

	protected override ThumbnailBaseListInfo[] Contents
	{
	  get
	  {
		// Rebuilds the rows from the model on every read rather than caching them.
		return _model.GetThumbnailListInfos();
	  }
	}

	public void Reload(ThumbnailBaseInfo userCardInfo)
	{
	  foreach (var item in ListItems)
	  {
		var view = item.GetComponent<CardBoxThumbnailScrollItemView>();
		view.Reload(userCardInfo._Card._UserCard._UserCardId);
	  }
	}

	public void changeFlg()
	{
	  foreach (var item in ListItems)
	  {
		var view = item.GetComponent<CardBoxThumbnailScrollItemView>();
		view.changeEndFlg();
	  }
	}

	public IObservable<Unit> Initialize(CardBoxModel model)
	{
	  _model = model;

	  _model.OnUpdateSortTypeAsObservable()
		.Subscribe(x =>
		{
		  // Shows the empty-list text whenever the filtered result has no rows, then refreshes the
		  // list.
		  _emptyContentsText.gameObject.SetActive(Contents.IsEmpty());
		  UpdateContents().Subscribe().AddTo(this);
		}).AddTo(this);

	  OnCreateItemAsObservable()
		.Subscribe(
			x =>
			{

			  var thumbnail = x.GetComponent<CardBoxThumbnailScrollItemView>();
			  thumbnail.setModel(_model);

			}
		).AddTo(this);

	  _emptyContentsText.gameObject.SetActive(Contents.IsEmpty());
	  // The empty text is also set once here, for the data already loaded.
	  return SetupContents();
	}
  }
}
