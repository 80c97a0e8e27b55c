/*
 * Drives a popup that shows one equipment item's status and its full image, with two buttons that
 * switch between the status view and a detail window. equipDetailPopupInit must run first, because
 * it caches the Animator that opening and closing use and registers the button handlers. Each
 * further call would add the listeners again. setEquipDetailData is a coroutine: it fills the
 * status view, then waits for the image asset bundle to load before setting the sprite.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Gacha {
	public class GachaEquipDetailWindow : MonoBehaviour {
		//ポップアップカメラ
		[SerializeField] private Camera _popupCamera;
        //装備ステータス
        [SerializeField] private EquipmentStatusView _statusView;
        //立ち絵
        [SerializeField] private Image _cardImage;
        //限界突破マーク
        [SerializeField] private Image _limitBreakImage;
		//押下不可
		[SerializeField] private Image _touchProtection;
        //詳細情報ウィンドウ
        [SerializeField] private GameObject _detailWindow;
        //ステータスボタン
        [SerializeField] private ButtonEx _statusButton;
        //プロフィールボタン
        [SerializeField] private ButtonEx _profileButton;
        //クローズボタン
        [SerializeField] private Button _closeButton;

		//アニメーター
		private Animator _animator;
        //モデル
        private GachaGurashuDetailModel _detailModel;

        /// <summary>
        /// Wraps the enabled state of the touch-blocking image. closeDetailPopup sets it to false.
        /// </summary>
        public bool _SetProtectionEnabled
		{
			get
			{
				return _touchProtection.enabled;
			}

			set
			{
				_touchProtection.enabled = value;
			}
		}

		//  詳細画面初期化(ボタンのイベントの登録等)
		public void equipDetailPopupInit()
		{
			//アニメーター
			_animator = gameObject.GetComponent<Animator>();

			// The status button starts non-interactable, as if the status page were already
			// selected. Pressing the profile button enables it again.
			_statusButton.interactable = false;

			// 閉じるボタン押下時
			_closeButton.onClick.AddListener(closeDetailPopup);
			// ステータスボタン押下時
			_statusButton.onClick.AddListener(OnClickStatusButton);
			// プロフィールボタン押下時
			_profileButton.onClick.AddListener(OnClickProfileButton);
		}

		//装備の詳細データセット
		public IEnumerator setEquipDetailData(GachaGurashuDetailModel model)
		{
			//モデルのセット
			_detailModel = model;

			//ステータス情報のセット
            _statusView.setGachaEquipDetailData(_detailModel);

            //立ち絵
            yield return StartCoroutine(setEquipDetailImage(_detailModel));
		}

		// ポップアップを開く
		public void openDetailPopup()
		{
			//ポップアップ用のカメラ表示
			_popupCamera.gameObject.SetActive(true);
			
			//開くアニメーション再生
			_animator.CrossFade("UnitDetailWindowAnim2_Open", 0f);
		}

		// ポップアップを閉じる
		private void closeDetailPopup()
		{
			//処理中は押下不可に
			_SetProtectionEnabled = false;
			//ステータスオブジェクトの破棄
			_statusView.deleteObject();
			//逆再生
			_animator.CrossFade("UnitDetailWindowAnim2_Close", 0f);
		}

		//　ステータスボタン押下時
		private void OnClickStatusButton()
		{
			// The two handlers mirror each other: the pressed button is disabled and the other
			// enabled, so exactly one of the status view and detail window is active.
			_statusButton.interactable = false;
			_profileButton.interactable = true;
			_statusView.gameObject.SetActive (true);
			_detailWindow.gameObject.SetActive (false);
		}

		//　プロフィールボタン押下時
		private void OnClickProfileButton()
		{
			_profileButton.interactable = false;
			_statusButton.interactable = true;
			_statusView.gameObject.SetActive (false);
			_detailWindow.gameObject.SetActive(true);
        }
        
        //立ち絵
        private IEnumerator setEquipDetailImage(GachaGurashuDetailModel model)
        {
            //キャッシュ用URLを保存
            AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, model._gurashuImageUrl);

            //装備の立ち絵
            yield return StartCoroutine(CommonObject.Instance._EquipAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.EquipmentDetail, model._equipmentId, true));
            // The sprite lookup runs after the yield above, so the load for this equipment ID has
            // finished first.
            _cardImage.sprite = EquipmentAssetBundleManager.getCardDetailSprite(model._equipmentId);
        }
	}
}
