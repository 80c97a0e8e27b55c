using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/**
 *	サポート画面
 */
namespace Game {
	public class Support : MonoBehaviourBase {
		[SerializeField]
		private CreateNodeList				_objCreateList;
		[SerializeField]
		private PopupManager				_objPopup;
		[SerializeField]
		private	SlideItem					_objSlideItem;

		private FaqManager					_faqManager;

		public override IEnumerator openScene() {
			SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu( true, true );

			_faqManager = new FaqManager();
			// Popups must be set up before any question can open its answer.
			initPopup();

			_objCreateList.create( _faqManager.createNodeInfoList( actionButtonFaq ) );

			yield return true;
		}

		public override IEnumerator openAnimation() {
			_objSlideItem.animetionInSide();

			yield return true;
		}

		public override IEnumerator closeScene( SceneManager.Scenes nextScene ) {
			yield return new WaitForSeconds( _objSlideItem.animetionOutSide() );
		}

		// ポップアップ初期化: 質問ごとに、質問をタイトルとする閉じるだけのポップアップ
		private void initPopup() {
			_objPopup.createPopupViewPrefab( DefsClient.PopupPrefabPaths.VIEW_MIDDLE );

			List<PopupButtonModel> buttonList = new List<PopupButtonModel>();
			buttonList.Add( new PopupButtonModel( DefsStr.PopupButtonText.CLOSE, DefsClient.CommonSpriteNames.BTN_OFF, _objPopup.closeAnimetion ));
			List<PopupButtonModelList> popupModelList = new List<PopupButtonModelList>();
			foreach( string title in _faqManager._titleList ) {
				PopupButtonModelList listModel = new PopupButtonModelList();
				listModel.setModel( title, title, buttonList );
				popupModelList.Add( listModel );
			}
			_objPopup.setButtonModelList( popupModelList );
		}

		// 質問のボタン: その答えをポップアップに表示
		private void actionButtonFaq( object self ) {
			var button = self as CreateWidthLongButton;
			_objPopup.setTouchProtection( true );
			StartCoroutine( _objPopup.openAnimetion( button._key, _faqManager.createNodeInfoListDetail( button._key ), false ) );
		}
	}
}
