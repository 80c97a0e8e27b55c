/*
 * Hosts the friend rows in a virtual scroll whose Contents are read from
 * FriendListModel.GetFriendInfoList on every access. Initialize stores the model and passes it to
 * each row as it is created. It shows the empty text when the list has no entries. changeFlg lets
 * every current row start drawing its thumbnails.
 */
using UnityEngine;
using UniRx;
using Extensions;
using System;
using Modules.UI.VirtualScroll;
using UnityEngine.UI;

namespace Torrenia.Fc.FriendList
{
	public class FriendScrollView : VirtualScroll<FriendInfo>
	{
		[SerializeField] private Text _emptyContentsText;
		protected override FriendInfo[] Contents
		{
			get { return _model.GetFriendInfoList(); }
		}

		private FriendListModel _model;

		///<summary>
		///profile情報更新
		///</summary>
		public void changeFlg()
		{
			foreach (GameObject item in ListItems)
			{
				FriendScrollItemView itemView = item.GetComponent<FriendScrollItemView>();
				itemView.changeEndFlg();
			}
		}

		public IObservable<Unit> Initialize(FriendListModel model)
		{
			_model = model;

			// The subscription is made before SetupContents, so rows created from then on receive
			// the model through setModel.
			OnCreateItemAsObservable()
				.Subscribe(x =>
				{
					var friendScrollItemView = UnityUtility.GetComponent<FriendScrollItemView>(x);
					friendScrollItemView.setModel(_model);
				})
				.AddTo(this);

			UnityUtility.SetActive(_emptyContentsText.gameObject.gameObject, Contents.IsEmpty());

			return SetupContents();
		}
	}
}
