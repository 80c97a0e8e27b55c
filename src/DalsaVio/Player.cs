using UnityEngine;

namespace DalsaVio {
	/// <summary>
	/// バトル背景に出すキャラクター (体と足のスプライト、指の軌跡)
	/// </summary>
	public class Player : MonoBehaviour {
		[SerializeField] SpriteRenderer _bodyImage;
		[SerializeField] SpriteRenderer _footImage;
		[SerializeField] CharaContrailsController _charaContrails;

		/// <summary>
		/// 初期化: キャラクターと軌跡を出す
		/// </summary>
		public void init() {
			gameObject.SetActive( true );
			_charaContrails.setContrail( true );
		}

		public void SetSprite( Sprite bodySprite, Sprite footSprite ) {
			_bodyImage.sprite = bodySprite;
			_footImage.sprite = footSprite;
		}

		/// <summary>
		/// 軌跡の色を "RRGGBBAA" の文字列で設定
		/// </summary>
		public void SetContrailColor( string color ) {
			_charaContrails.setContrailColor( color );
		}

		/// <summary>
		/// バトル終了: 軌跡を消す
		/// </summary>
		public void onEndBattle() {
			_charaContrails.setContrail( false );
		}
	}
}
