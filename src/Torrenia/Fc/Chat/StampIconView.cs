/*
 * Acts as an icon button for one stamp group. Awake caches the Image and ButtonEx before
 * Initialize adds the click handler, which selects the stored group in the model and opens the
 * stamp list. UpdateContents shows the group's icon and enables the button, or shows the default
 * sprite and disables the button when no group is given.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Chat
{
	[RequireComponent (typeof(ButtonEx))]
	[RequireComponent (typeof(Image))]

	/// <summary>
	/// ステッカーリストビュー上部のアイコンクラス
	/// </summary>
	public class StampIconView : MonoBehaviour
	{

		// 未取得を表すスプライト
		[SerializeField]
		private Sprite _defaultSprite;
		// 取得したステッカーのアイコン表示
		private Image _stampIcon;

		// ボタン
		private ButtonEx _button;

		// 表示モデル
		private ChatFunctionModel _model;

		// 情報
		private StampGroupInformation _info;

		private void Awake(){
			_stampIcon = GetComponent <Image>();
			_button			= GetComponent <ButtonEx>();
		}

		public void Initialize(ChatFunctionModel model)
		{
			_model = model;
			_button.onClick.AddListener (() => {
				// カテゴリを更新
				_model.updateStampViewList(_info._GroupId);
				// スタンプビューを開く
				_model.openStampViewList();
			});
		}

		/// <summary>
		/// アイコンのビュー情報の更新
		/// </summary>
		public void UpdateContents(StampGroupInformation info)
		{
			_info = info;
			// A null group disables the button, so the click handler never reads _GroupId from a
			// null _info.
			if (_info != null) {
				_button.enabled = true;
				_stampIcon.sprite = CommonObject.Instance._ChatAssetBundleManager.getIconSprite (_info._GroupId);
			}else{
				_button.enabled = false;
				_stampIcon.sprite = _defaultSprite;
			}
		}
	}

}
