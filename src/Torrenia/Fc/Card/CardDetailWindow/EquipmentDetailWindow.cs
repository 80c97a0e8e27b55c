/*
 * Runs the equipment detail popup. The open coroutine requests detail from the server, caches the
 * master data, and fetches the card the equipment is set on if there is one. A follow-up coroutine
 * then fills EquipmentStatusView and plays the open animation. The book variant requests master
 * detail instead and hides the lock button. initialize must run first, because it gets the
 * Animator and the lock sprites; the lock button then flips the shared flag, notifies subscribers
 * and sends the new state.
 */
namespace Torrenia.Fc.Card.CardDetailWindow
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using System;
	using UnityEngine.UI;
	using UniRx;
	using Torrenia.Fc.Test.Thumbnail;

	public class EquipmentDetailWindow : MonoBehaviour
	{
		[SerializeField] Camera				_popupCamera;
		[SerializeField] EquipmentStatusView		_statusView;
		[SerializeField] Image				_rockButtonImage;
		[SerializeField] CardDetailEquipmentImage	_carddetailequipmentimage;
		[SerializeField] Image				_touchProtection;
		[SerializeField] GameObject			_detailWindow;
		[SerializeField] ButtonEx			_statusButton;
		[SerializeField] ButtonEx			_profileButton;
		
		/// <summary>
		/// None marks a fresh open, so OnClickStatus knows to load the equipment image.
		/// </summary>
		private enum Type
		{
			Status,
			Profiel,
			None,
		}

		private Type					_nowtype					= Type.None;
		private ThumbnailBaseInfo			_selectInfo;
		private UserEquipmentDetailModel		_detailModel;
		private Subject<ThumbnailBaseInfo>		_onUpdateKeyLock;
		private Animator				_animator;
		/// <summary>
		/// True from the start of SetLock until its request returns.
		/// </summary>
		private bool					_isLockingProcess;
		/// <summary>
		/// When false, SetData disables the lock button image.
		/// </summary>
		private bool					_isLockFunction;
		private bool					_lockFlg;

		private Sprite[]				_commonSprites;
		private Sprite					_keyLockSprite;
		private Sprite					_keyUnLockSprite;

		/// <summary>
		/// Reset to null on each open, and filled only when the equipment has a set card id.
		/// </summary>
		private ThumbnailBaseInfo			setUserCardInfo;

		public bool _SetProtectionEnabled
		{
			get{return _touchProtection.enabled;}
			set{_touchProtection.enabled = value;}
		}

		/// <summary>
		/// Initializes the window.
		/// </summary>
		public void initialize(bool isLockFunction = true)
		{
			_isLockFunction	= isLockFunction;
			_animator	= this.gameObject.GetComponent<Animator>();
			_commonSprites	= Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.COMMON_PATH);
			_keyLockSprite	= Array.Find(_commonSprites, (sprite) => sprite.name.Equals("key_lock"));
			_keyUnLockSprite= Array.Find(_commonSprites, (sprite) => sprite.name.Equals("key_unlock"));
		}

		/// <summary>
		/// Drops the sprite references; initialize must run again before the lock sprites can be
		/// used.
		/// </summary>
		public void clear()
		{
			_commonSprites	= null;
			_keyLockSprite	= null;
			_keyUnLockSprite= null;
			_rockButtonImage.sprite = null;
			_touchProtection.sprite = null;
		}

		/// <summary>
		/// Opens the detail window.
		/// </summary>
		/// <param name="info">Info.</param>
		public IEnumerator openDetailWindow(ThumbnailBaseInfo info)
		{
			// Material equipment (IsMaterial non-zero) ends the coroutine without opening the
			// window.
			if(info._Equipment._EquipmentMaster.IsMaterial != 0)yield break;

			ApiResult callback							= null;
			var param = new Dictionary<string, object>()
			{
				{ "user_equipment_id",	info._Equipment._UserEquipment._UserEquipmentId },
			};

			yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi( Api.Url.GET_USER_EQUIPMENT_DETAIL, (result) =>
			{
				callback = result;
			}, param));

			CacheMasterDataManager.setEquipmentMasterDataList(callback._data);

			_detailModel						= new UserEquipmentDetailModel();

			_detailModel.DeSerialize(callback._data);

			_selectInfo = info;

			// The reset keeps a card from the previous open from showing on equipment that has no
			// set card.
			setUserCardInfo = null;

			if (_selectInfo._Equipment._UserEquipment._SetUserCardId > 0)
			{
				yield return StartCoroutine(getUserCardDetail());
			}

			// SetData is started rather than yielded, so this coroutine ends before the window is
			// filled one frame later.
			StartCoroutine(SetData());

		}

		/// <summary>
		/// ブックから装備の詳細を開く
		/// </summary>
		/// <returns>The book detail window.</returns>
		/// <param name="info">Info.</param>
		public IEnumerator openBookDetailWindow(ThumbnailBaseInfo info)
		{
			if(info._Equipment._EquipmentMaster.IsMaterial != 0)yield break;

			ApiResult callback							= null;
			var param = new Dictionary<string, object>()
			{
				{ "equipment_id", info._Equipment._EquipmentMaster.EquipmentId },
			};

			yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi( Api.Url.GET_BOOK_EQUIPMENT_DETAIL, (result) =>
			{
				callback = result;
			}, param));
			
			CacheMasterDataManager.setEquipmentMasterDataList(callback._data);
			
			_detailModel						= new UserEquipmentDetailModel();
			
			_detailModel.DeSerialize(callback._data);
			_detailModel.SetEquipmentId(info._Equipment._EquipmentMaster.EquipmentId);
			
			_selectInfo = info;

			StartCoroutine(SetBookData());
			
		}

		/// <summary>
		/// セットされているカードの情報を取得
		/// </summary>
		/// <returns>The user card detail.</returns>
		private IEnumerator getUserCardDetail()
		{
			ApiResult callback						= null;
			var param = new Dictionary<string, object>()
			{
				{ "user_card_id", _selectInfo._Equipment._UserEquipment._SetUserCardId },
			};

			yield return StartCoroutine (SingletonMonoBehaviour<ApiManager>.Instance.requestApi (Api.Url.GET_USER_CARD_DETAIL, (result) => {
				callback = result;
			}, param));

			// The info object is created even if the response is null.
			setUserCardInfo = new ThumbnailBaseInfo ();

			if(callback!=null)
			{
				setUserCardInfo.setUserCardInformation(JsonObject.GetJsonDicForKey (callback._data, DefsJsonKey.UserCard.DETAIL));
			}
		}

		/// <summary>
		/// Sets the data.
		/// </summary>
		private IEnumerator SetData()
		{
			// Protection is enabled before the one-frame yield; the remaining setup runs on the
			// next frame.
			_SetProtectionEnabled = true;
			_lockFlg					= _selectInfo._Equipment._EquipmentVariableData._keyLockFlg;
			yield return null;
			//	bug3246 表示場所によってボタンを押せないように変更
			_rockButtonImage.enabled	= _isLockFunction;
			_rockButtonImage.sprite		= !_lockFlg ? _keyUnLockSprite : _keyLockSprite;
			_statusView.SetData (_selectInfo, setUserCardInfo);
			// Because _nowtype is None here, this call also starts the equipment image load.
			OnClickStatus();
			_popupCamera.gameObject.SetActive(true);
			_animator.CrossFade ("UnitDetailWindowAnim2_Open", 0 );
		}
		private IEnumerator SetBookData()
		{
			_SetProtectionEnabled = true;
			yield return null;
			_rockButtonImage.enabled = false;
			_statusView.setBookData(_selectInfo);
			OnClickStatus();
			_popupCamera.gameObject.SetActive(true);
			_animator.CrossFade ("UnitDetailWindowAnim2_Open", 0 );
		}

		/// <summary>
		/// Closes the window.
		/// </summary>
		public void closeWindow()
		{
			// While a lock request is running, the close animation is skipped and protection stays
			// on. The state below is still reset, so the next open reloads the image.
			if( !_isLockingProcess )
			{
				_SetProtectionEnabled = false;
				_animator.CrossFade( "UnitDetailWindowAnim2_Close", 0 );
			}
			_nowtype		= Type.None;
			_selectInfo		= null;
			_carddetailequipmentimage.DefaultSetting();
		}

		public void OnClickProfile()
		{
			updateProfileButton(true);
			updateStatusButton(false);
			_statusView.setActiveStatusView(false);
			_nowtype = Type.Profiel;
		}

		public void OnClickStatus()
		{
			if(_nowtype == Type.None)
			{
				StartCoroutine(_carddetailequipmentimage.setImage(_selectInfo));
			}
			updateProfileButton(false);
			updateStatusButton(true);
			_statusView.setActiveStatusView(true);
			_nowtype = Type.Status;
		}

		private void updateProfileButton(bool isActive)
		{
			_profileButton.interactable = !isActive;
		}

		private void updateStatusButton(bool isActive)
		{
			_statusButton.interactable = !isActive;
		}

		/// <summary>
		/// Raises the click lock button event.
		/// </summary>
		public void OnClickLockButton()
		{
			// The new flag is written to the shared data before notifying, so subscribers and
			// SetLock read it. The sprite changes at once without waiting for the server.
			_lockFlg	= !_lockFlg;

			_selectInfo._Equipment._EquipmentVariableData._keyLockFlg		= _lockFlg;

			// Emits only if OnUpdateKeyLockAsObservable has already created the subject.
			if(_onUpdateKeyLock!=null)_onUpdateKeyLock.OnNext(_selectInfo);

			StartCoroutine(SetLock());
			_rockButtonImage.sprite = !_lockFlg ? _keyUnLockSprite : _keyLockSprite;
		}
		
		/// <summary>
		/// キーロック処理
		/// </summary>
		private IEnumerator SetLock()
		{
			_isLockingProcess	= true;

			// Convert.ToInt32 sends the flag as 1 for locked and 0 for unlocked.
			var param = new Dictionary<string, object>()
			{
				{ Api.AddParamKey.EXE_USER_EQUIPMENT_ID,	_selectInfo._Equipment._UserEquipment._UserEquipmentId.ToString() },
				{ Api.AddParamKey.EXE_USER_CARD_LOCK_STATUS,	System.Convert.ToInt32(_selectInfo._Equipment._EquipmentVariableData._keyLockFlg) },
			};

			yield return StartCoroutine(SingletonMonoBehaviour<ApiManager>.Instance.requestApi( Api.Url.EXE_USER_EQUIPMENT_LOCK, null, param) );

			_isLockingProcess	= false;
		}
		
		/// <summary>
		/// Ons the update key lock as observable.
		/// </summary>
		public IObservable<ThumbnailBaseInfo> OnUpdateKeyLockAsObservable()
		{
			// Created on the first call and reused after that, so all subscribers share one
			// subject.
			return _onUpdateKeyLock ?? (_onUpdateKeyLock = new Subject<ThumbnailBaseInfo>());
		}
	}
}
