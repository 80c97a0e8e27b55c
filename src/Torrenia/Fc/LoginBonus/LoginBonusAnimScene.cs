/*
 * Scene wrapper for the login bonus view. openScene initializes the thumbnail sprite cache, takes
 * the model cached under the key LoginBonusModel, passes it to the view and waits for the panels
 * to be filled. openAnimation slides the main menu out and starts the tap-driven animation without
 * waiting for it; that animation pushes the Home scene itself. closeScene clears the thumbnail
 * cache that openScene set up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Torrenia.Fc.LoginBonus
{
	public class LoginBonusAnimScene : MonoBehaviourBase
	{
		/////////////////////////////OBJECT//////////////////////

		[SerializeField]
		private LoginBonusAnim 				_loginbonusView;
		
		
		/////////////////////////////MEMBER//////////////////////
		private LoginBonusModel 			_loginbonusModel;

		NormalLoginBonusInfo				_normalloginbonusInfo;

		List<EventLoginBonusInfo>			_eventloginbonusInfoList;



		//////////////////////////////////////////////////////
		/// CLASS METHOD
		//////////////////////////////////////////////////////

		/// <summary>
		/// Opens the scene.
		/// </summary>
		/// <returns>The scene.</returns>
		public override IEnumerator openScene()
		{
			//ThumbnailSpriteManagerの初期化
			CommonObject.Instance._ThumbnailSpriteManager.initialize();

			//model
			this._loginbonusModel = (LoginBonusModel)Cache.getInstance().get("LoginBonusModel");

			//view初期化
			this._loginbonusView.Initialize(_loginbonusModel);

			//パネルの設定
			yield return StartCoroutine(_loginbonusView.setPanel());
		}

		/// <summary>
		/// Opens the animation.
		/// </summary>
		/// <returns>The animation.</returns>
		public override IEnumerator openAnimation()
		{
			//メインメニューを退場
			SingletonMonoBehaviour<SceneManager>.Instance.slideOutMainMenu(true , true);

			//ログボのアニメーションを開始
			StartCoroutine(this._loginbonusView.startLoginBonusAnimation());

			// The animation coroutine keeps running on this component after openAnimation returns,
			// so the scene's open step finishes while the player is still tapping through the
			// rewards.
			yield return true;
		}
		
		/// <summary>
		/// Closes the scene.
		/// </summary>
		/// <returns>The scene.</returns>
		public override IEnumerator closeScene(SceneManager.Scenes nextScene)
		{
			//ThumbnailSpriteManagerのクリア
			CommonObject.Instance._ThumbnailSpriteManager.clear();

			yield return true;
		}
	}
}
