/*
 * Feeds the rank list into a virtual scroll. Entries are read from the model on every access to
 * Contents, each created row is handed the same model, and a label is shown in place of the list
 * when there are no entries.
 */
using System;
using Modules.UI.VirtualScroll;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UniRx;
using JsonFx.Json;

using Extensions;
using Torrenia.Fc.UserBattle;

public class UserRankDetailScrollView : VirtualScroll<UserRankDetailInfo> 
{
	[SerializeField]
	Text emptyContentsText;

	UserRankDetailModel model;

	/// <summary>
	/// Not cached, so Initialize asks the model for the entries twice.
	/// </summary>
	protected override UserRankDetailInfo [] Contents { get { return model.GetUserRankDetailInfos(); } }

	public IObservable<Unit> Initialize (UserRankDetailModel model) 
	{
		this.model = model;

		// Subscribed before SetupContents is called, so every row created from then on already
		// holds the model.
		OnCreateItemAsObservable ()
			.Subscribe (x => {
			var item = UnityUtility.GetComponent<Torrenia.Fc.UserBattle.UserRankScrollItemView>(x);
			item.SetModel(model);
		}).AddTo (this);

		UnityUtility.SetActive(emptyContentsText.gameObject, Contents.IsEmpty());

		return SetupContents ();
	}
}
