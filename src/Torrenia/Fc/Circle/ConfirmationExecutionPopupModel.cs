/*
 * Immutable pair of the popup message and the scene to push after confirming, both set once in the
 * constructor and read through getters.
 */
using UnityEngine;
using UniRx;

namespace Torrenia.Fc.Circle
{
	/// <summary>
	/// Confirmation excution pop up model.
	/// </summary>
	public class ConfirmationExecutionPopupModel
	{
		private string _text;						//!< テキスト

		private SceneManager.Scenes _nextScene;	//!< ポップアップ表示後に切り替えるスキーン

		public ConfirmationExecutionPopupModel(string text,SceneManager.Scenes nextScene)
		{
			_text = text;
			_nextScene = nextScene;
		}


		public string _Text
		{
			get {
				return _text;
			}
		}

		public SceneManager.Scenes _NextScene{
			get {
				return _nextScene;
			}
		}
	}
}
