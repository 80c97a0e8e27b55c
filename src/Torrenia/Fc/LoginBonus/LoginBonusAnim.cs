/*
 * Drives the login bonus screen as a chain of coroutines that pause on player taps. Initialize
 * stores the model and wires the skip button and the full-screen touch button. setPanel must run
 * next, because it gives each reward its popup key and registers the popups before any of them is
 * opened. startLoginBonusAnimation then plays every event bonus in model order, then the regular
 * bonus, and finally pushes the Home scene. Every pause goes through waitAnimation, which spins on
 * the shared _isWait flag until a screen tap or a popup's OK button clears it, while isFeadIn
 * carries the black overlay state from one step to the next.
 */
using Extensions;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

namespace Torrenia.Fc.LoginBonus
{
	public class LoginBonusAnim : MonoBehaviour
	{
		/////////////////////////////OBJECT//////////////////////

		[SerializeField]
		private PopupManager				_objPopup;


		[SerializeField]
		private NormalLoginBonusManager		_normalLoginBonusManager;

		[SerializeField]
		private EventLoginBonusPanel		_eventLoginBonusPanel;
		
		[SerializeField]
		private LoginBonusFeadManager		_loginBonusFeadManager;

		[SerializeField]
		private ButtonExtension				_skipButton;

		[SerializeField]
		private ButtonExtension				_touchButton;


		/////////////////////////////MEMBER//////////////////////

		LoginBonusModel				_model;

		/// <summary>
		/// Set by waitAnimation and cleared by pushScreenButton or closePopup; while it is true,
		/// the running coroutine does not advance.
		/// </summary>
		bool 						_isWait				= false;

		/// <summary>
		/// Becomes true after the first event popup fades the screen to black, so the next event
		/// step or the regular bonus fades back out before showing its own panel; nothing here sets
		/// it back to false.
		/// </summary>
		bool 						isFeadIn			= false;


		/////////////////////////////METHOD//////////////////////


		/// <summary>
		/// Waits for animation.
		/// </summary>
		/// <returns>The for animation.</returns>
		IEnumerator waitAnimation()
		{
			// The flag is raised on entry, so only a tap made after this wait begins releases it;
			// an earlier tap is overwritten.
			_isWait = true;
			// Checks once per frame with no timeout, so the coroutine stays here until a button
			// clears the flag.
			while (_isWait)
				yield return null;
		}

		/// <summary>
		/// Opens the day's popup and then the total's, each one that the dialog list holds, and waits
		/// for a click on each.
		/// </summary>
		IEnumerator openDialogPopups(DialogList dialogList)
		{
			if (dialogList._GetLoginBonus != null)
			{
				this.openPopup(dialogList, false);

				//クリックしてもらうまで待つ
				yield return StartCoroutine(this.waitAnimation());
			}

			if (dialogList._GetTotalLoginBonus != null)
			{
				this.openPopup(dialogList, true);

				//クリックしてもらうまで待つ
				yield return StartCoroutine(this.waitAnimation());
			}
		}

		/// <summary>
		/// Pushes the screen button.
		/// </summary>
		public void pushScreenButton()
		{
			// Wired to the full-screen touch button in Initialize.
			_isWait = false;
		}

		/// <summary>
		/// Closes the popup.
		/// </summary>
		public void closePopup()
		{
			// Used as the OK callback of every popup built in initializeNomalPopup, so closing a
			// popup both plays its close animation and releases the wait that follows openPopup.
			this._objPopup.closeAnimetion();
			this._isWait = false;
		}

		public void pushSkipButton()
		{
			// Leaves for Home at any point of the sequence, with the same scene push that ends
			// startLoginBonusAnimation.
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Home);
		}

		/// <summary>
		/// Initialize the specified model.
		/// </summary>
		/// <param name="model">Model.</param>
		public void Initialize(LoginBonusModel model)
		{
			// setPanel and both animation coroutines read this model, so Initialize has to run
			// before them.
			this._model = model;

			// AddTo ties each subscription to this component, so it is disposed when the
			// GameObject is destroyed.
			this._skipButton.Button.OnClickAsObservable().Subscribe(_ =>
			    {
					pushSkipButton();
			    }).AddTo(this);

			this._touchButton.Button.OnClickAsObservable().Subscribe(_ =>
			    {
					pushScreenButton();
			    }).AddTo(this);
		}

		/// <summary>
		/// Sets the panel.
		/// </summary>
		/// <returns>The panel.</returns>
		public IEnumerator setPanel()
		{
			//Popupの生成、ボタンセットなど
			initializePopup();

			//通常ログボ設定
			yield return StartCoroutine(_normalLoginBonusManager.createNormalLoginBonusPanel(_model._normalInfo));

			//イベントデータがあれば
			if(_model._eventInfo.Count > 0)
			{
				//イベントデータをセットする
				yield return StartCoroutine(_eventLoginBonusPanel.set(_model._eventInfo[0]));
			}
			else
			{
				//イベントデータがなければ非表示
				_eventLoginBonusPanel.activeOff ();
			}
		}

		/// <summary>
		/// Starts the login bonus animation.
		/// </summary>
		/// <returns>The login bonus animation.</returns>
		public IEnumerator startLoginBonusAnimation()
		{
			//イベントログボーナスがあれば
			if(_model._eventInfo.Count > 0)
			{
				//初めにイベントログボーナスのアニメーションを行う
				yield return StartCoroutine(startEventLoginBonusAnimation());
			}

			//表示するものがあれば通常ログボのアニメーションを行う
			if(_model._normalInfo._dialogList != null)
			{
				// Reached only when the regular bonus was deserialized from a non-null object;
				// otherwise the regular panel stays as setPanel drew it and the screen goes
				// straight to Home.
				yield return StartCoroutine(this.startNormalLoginBonusAnimation());

				// One more tap is needed after the regular sequence, which already ends on its own
				// wait, before Home is pushed.
				yield return StartCoroutine(this.waitAnimation());
			}

			//最後にホームへ移行する
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Home);
		}

		/// <summary>
		/// Starts the normal login bonus animation.
		/// </summary>
		/// <returns>The normal login bonus animation.</returns>
		public IEnumerator startNormalLoginBonusAnimation()
		{
			//イベントログボでフェイドインがあれば
			if (this.isFeadIn)
			{
				//黒くなる演出を止める
				yield return StartCoroutine(_loginBonusFeadManager.startFeadOutAnimation());
			}

			//NOW AVAILABLEと今回の報酬アイテムのアイコンを表示する
			yield return StartCoroutine(_normalLoginBonusManager.startNowAvailableAnimation());

			//クリックしてもらうまで待つ
			yield return StartCoroutine(waitAnimation());

			//判ボの演出
			yield return StartCoroutine(_normalLoginBonusManager.startGetStampAnimation());

			//１秒待つ
			yield return new WaitForSeconds(1);

			//人とアイテムポップアップを出す
			yield return StartCoroutine(this.openDialogPopups(this._model._normalInfo._dialogList));

			//1秒待つ
			yield return new WaitForSeconds(1);

			//次の判ボの演出と、次の報酬判ボタイトル、アイテム画像の差し替え
			yield return StartCoroutine(_normalLoginBonusManager.startNextStampAnimation(this._model._normalInfo));

			//クリックしてもらうまで待つ
			yield return StartCoroutine(waitAnimation());
		}

		/// <summary>
		/// Starts the event login bonus animation.
		/// </summary>
		public IEnumerator startEventLoginBonusAnimation()
		{
 			// Each pass shows one event: panel animation, tap, popup, tap, fade to black. setPanel
 			// filled the panel for event 0, and each pass loads the next event into the same panel
 			// before looping. With three events, the panel shows events 0, 1 and 2 in turn and is
 			// hidden after the third popup.
 			for (int count = 0; count < _model._eventInfo.Count; count++)
			{
				//フェイドイン状態なら黒から戻す演出を行う
				if(this.isFeadIn)
				{
					// Skipped on the first pass; from the second event on, it lifts the black
					// overlay left by the previous popup.
					yield return StartCoroutine(_loginBonusFeadManager.startFeadOutAnimation());
				}

				//NOW AVAILABLE
				yield return StartCoroutine(_eventLoginBonusPanel.startAnimation());
          
				//クリックしてもらうまで待つ
				yield return StartCoroutine(waitAnimation());

				//人とアイテムポップアップ
				yield return StartCoroutine(this.openDialogPopups(_model._eventInfo[count]._dialogList));

				//ポップアップの時に黒くなる演出
				yield return StartCoroutine(_loginBonusFeadManager.startFeadInAnimation());

				//フェイドイン状態にして、フェイドアイウと呼ぶとき黒から戻る演出する
				this.isFeadIn = true;
  
				//次があれば、次を表示する、なければ消して終わる
				if (_model._eventInfo.Count <= (count + 1))
				{
					// Hides the panel after the last event; the overlay stays black until
					// startNormalLoginBonusAnimation fades it out.
					_eventLoginBonusPanel.activeOff();
					break;
				}
  
				else
				{
					// Refills the shared panel with the next event before the loop's next pass
					// animates it.
					yield return StartCoroutine(_eventLoginBonusPanel.set(_model._eventInfo[count + 1]));
				}
			}
		}

		/// <summary>
		/// Initializes the popup.
		/// </summary>
		private void initializePopup()
		{
			// The collected models are registered with the popup manager at the end, and openPopup
			// later opens one by the string form of its key.
			var popupModelList = new List<PopupButtonModelList>();
 
			//PopupのPrefabCreate
			this._objPopup.createPopupViewPrefab(DefsClient.PopupPrefabPaths.VIEW_SMALL);

			//PopupKeyの作成
			var popupKey = 0;
  
 			// Keys are handed out in a fixed order: regular daily, regular total, then daily and
 			// total for each event in list order. For example, a regular bonus with both dialogs
 			// plus one event with only a daily dialog gives keys 0, 1 and 2.
 			if (_model._normalInfo._dialogList != null)
			{
                if (_model._normalInfo._dialogList._GetLoginBonus != null)
                {
                    // The key is written back onto the shared LoginBonus object, which is where
                    // openPopup reads it, so this must run before any popup is opened.
                    _model._normalInfo._dialogList._GetLoginBonus._popupKey = popupKey;
                    popupModelList.Add(this.initializeNomalPopup(_model._normalInfo._dialogList._GetLoginBonus));
                    popupKey++;
                }

                if (_model._normalInfo._dialogList._GetTotalLoginBonus != null)
                {
                    _model._normalInfo._dialogList._GetTotalLoginBonus._popupKey = popupKey;
                    popupModelList.Add(this.initializeNomalPopup(_model._normalInfo._dialogList._GetTotalLoginBonus));
                    popupKey++;
                }
            }


			if (_model._eventInfo != null)
			{
                foreach (EventLoginBonusInfo eventInfo in _model._eventInfo)
                {
                    // EventLoginBonusInfo creates _dialogList whenever its source object is
                    // non-null, even when its bonus index is 0; in that case both bonuses are null
                    // and the event uses no key.
                    if (eventInfo._dialogList._GetLoginBonus != null)
                    {
                        eventInfo._dialogList._GetLoginBonus._popupKey = popupKey;
                        popupModelList.Add(this.initializeNomalPopup(eventInfo._dialogList._GetLoginBonus));
                        popupKey++;
                    }

                    if (eventInfo._dialogList._GetTotalLoginBonus != null)
                    {
                        eventInfo._dialogList._GetTotalLoginBonus._popupKey = popupKey;
                        popupModelList.Add(this.initializeNomalPopup(eventInfo._dialogList._GetTotalLoginBonus));
                        popupKey++;
                    }
			    }
			}
 
			//ボタンのセット
			this._objPopup.setButtonModelList(popupModelList);
		}
 
		/// <summary>
		/// Initializes the nomal popup.
		/// </summary>
		/// <returns>The nomal popup.</returns>
		/// <param name="info">Info.</param>
		private PopupButtonModelList initializeNomalPopup(LoginBonus info)
		{
			// Returns null only for a null bonus; initializePopup checks for null before calling,
			// so every model it registers is non-null.
			if (info != null)
			{
				//ログボ獲得のお知らせのボタン
				var ButtonList = new List<PopupButtonModel>();
				// A single OK button whose callback is closePopup, so dismissing any login bonus
				// popup also resumes the waiting coroutine.
				ButtonList.Add(new PopupButtonModel("OK", "btn_on", closePopup));
 
				var popupModel = new PopupButtonModelList();
				// The model is registered under the popup key as a string, the same form openPopup
				// passes to openAnimetion.
				popupModel.setModel(info._popupKey.ToString(), info._title, ButtonList, null);

				return popupModel;
			}
			return null;
		}
 
		/// <summary>
		/// Opens the popup.
		/// </summary>
		/// <param name="dialogInfo">Dialog info.</param>
		/// <param name="isTotal">If set to <c>true</c> is total.</param>
		private void openPopup(DialogList dialogInfo , bool isTotal)
		{
			var nodeViewList = new NodeInfoList();
 
			var nodeInfoList = new List<NodeInfo>();
 
			var nodeInfo = new NodeInfo();
 
			//ここに入れるべきprefab
			nodeInfo._viewPrefabName = DefsClient.NodeInfoViewPrefabPaths.LOGIN_BONUS_VIEW;
 
			var loginInfo = new LoginBonusPopupInfoModel();
 
			// The chosen LoginBonus is flattened with Serialize and read back as a
			// LoginBonusPopupInfoModel, so the view receives the title, message, send type and id,
			// element, rarity and count. With isTotal false the daily dialog is used, and it must
			// be non-null or this line throws.
			Dictionary<string,object> dic = !isTotal ? dialogInfo._GetLoginBonus.Serialize() : dialogInfo._GetTotalLoginBonus.Serialize();
 
			loginInfo.DeSerialize(dic);
 
			var nodeData = new NodeInfo.NodeData();
			nodeData._prfabName = !isTotal ? DefsClient.NodeDataPrefabPaths.LOGINBOUNUS_NOMAL_NODE_VIEW : DefsClient.NodeDataPrefabPaths.LOGINBOUNUS_TOTAL_NODE_VIEW;
			nodeData._data = loginInfo;
			
			nodeInfo._nodeDataList.Add(nodeData);
			nodeInfoList.Add(nodeInfo);
			nodeViewList._nodeInfoList = nodeInfoList;

			// Makes the same choice as above, so the key that is opened matches the model
			// initializePopup registered for that bonus.
			var key = !isTotal ? dialogInfo._GetLoginBonus._popupKey.ToString() : dialogInfo._GetTotalLoginBonus._popupKey.ToString();
 
			// Touch protection is switched on before the open animation starts. The coroutine is
			// started but not awaited, so the caller's next waitAnimation is what holds the
			// sequence until OK is pressed.
			this._objPopup.setTouchProtection(true);
			StartCoroutine(this._objPopup.openAnimetion(key, nodeViewList , false));
		}

		/// <summary>
		/// Gets the item identifier list.
		/// </summary>
		/// <returns>The item identifier list.</returns>
		/// <param name="loginBonusInfo">Login bonus info.</param>
		private List<int> getItemIdList(NormalLoginBonusInfo loginBonusInfo)
		{
			List<int> reList = new List<int>();
 
			// Item ids come from both dialogs and then from every entry of the detail list, in
			// that order, and any reward that is not an item adds 0. For example, a daily item 12,
			// a total character reward and a three-day list of items 12, 5 and 7 give [12, 0, 12,
			// 5, 7].
			if (loginBonusInfo._dialogList._GetLoginBonus != null && !reList.Contains(loginBonusInfo._dialogList._GetLoginBonus._bonusDetail.getItemId()))
			{
				reList.Add(loginBonusInfo._dialogList._GetLoginBonus._bonusDetail.getItemId());
			}
 
			if (loginBonusInfo._dialogList._GetTotalLoginBonus != null && !reList.Contains(loginBonusInfo._dialogList._GetTotalLoginBonus._bonusDetail.getItemId()))
			{
				reList.Add(loginBonusInfo._dialogList._GetTotalLoginBonus._bonusDetail.getItemId());
			}
 
			// The detail-list ids are appended without a duplicate check.
			reList.AddRange(this.getItemIdList(loginBonusInfo._bonusDetailList));

			return reList;
		}
 
		/// <summary>
		/// Gets the item identifier list.
		/// </summary>
		/// <returns>The item identifier list.</returns>
		/// <param name="bonusDetailList">Bonus detail list.</param>
		private List<int> getItemIdList(Dictionary<int, BonusDetail> bonusDetailList)
		{
			List<int> reList = new List<int>();

			foreach (KeyValuePair<int, BonusDetail> bonusInfo in bonusDetailList)
			{
				// Follows the dictionary's enumeration order.
				reList.Add(bonusInfo.Value.getItemId());
			}
			return reList;
		}
 
		/// <summary>
		/// Gets the card identifier list.
		/// </summary>
		/// <returns>The card identifier list.</returns>
		/// <param name="loginBonusInfo">Login bonus info.</param>
		private List<int> getCardIdList(NormalLoginBonusInfo loginBonusInfo)
		{
			List<int> reList = new List<int>();
 
			if (loginBonusInfo._dialogList._GetLoginBonus != null)
			{
				// No duplicate check is made here, and a reward that is not a character adds 0.
				reList.Add(loginBonusInfo._dialogList._GetLoginBonus._bonusDetail.getCardId());
			}
 
			if (loginBonusInfo._dialogList._GetTotalLoginBonus != null)
			{
				reList.Add(loginBonusInfo._dialogList._GetTotalLoginBonus._bonusDetail.getCardId());
			}
 
			reList.AddRange(this.getCardIdList(loginBonusInfo._bonusDetailList));

			return reList;
		}
 
		/// <summary>
		/// Gets the card identifier list.
		/// </summary>
		/// <returns>The card identifier list.</returns>
		/// <param name="bonusDetailList">Bonus detail list.</param>
		private List<int> getCardIdList(Dictionary<int, BonusDetail> bonusDetailList)
		{
			List<int> reList = new List<int>();
			foreach (KeyValuePair<int, BonusDetail> bonusInfo in bonusDetailList)
			{
				reList.Add(bonusInfo.Value.getCardId());
			}
			return reList;
		}
	}
}
