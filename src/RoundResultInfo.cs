/*
 * Shows one round's result: thumbnails of the player and enemy cards, plus a WIN, LOSE or DRAW
 * image chosen from the player's victory state. setRoundInfo must run first, because
 * startResultAnimation reads the models it stores. The coroutine waits, plays the round animation
 * to its end, then lifts the shadow from whichever card won. With no victory state, the result
 * image is hidden instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoundResultInfo : MonoBehaviour {
	[SerializeField]
	private Torrenia.Fc.Test.Thumbnail.Thumbnail _playerCard;
	[SerializeField]
	private Torrenia.Fc.Test.Thumbnail.Thumbnail _enemyCard;
	[SerializeField]
	private Image _roundImageList;
	[SerializeField]
	private Animator _animator;

	private UserBattleAnimCardModel _playerModel;
	private UserBattleAnimCardModel _enemyModel;
	/// <summary>
	/// Maps the player's victory state to a sprite name in the result atlas.
	/// </summary>
	private static Dictionary<UserBattleAnimCardModel.VictoryState, string> _pathList = new Dictionary<UserBattleAnimCardModel.VictoryState, string> {
		{ UserBattleAnimCardModel.VictoryState.LOSE, "result_tx_LOSE_small"        },
		{ UserBattleAnimCardModel.VictoryState.WIN, "result_tx_WIN_small"        },
		{ UserBattleAnimCardModel.VictoryState.DRAW, "result_tx_DRAW_small"        },
	};

	/// <summary>
	/// ラウンド情報をセットするメソッド
	/// </summary>
	public void setRoundInfo(UserBattleAnimCardModel player, UserBattleAnimCardModel enemy){
		this._playerModel = player;
		this._enemyModel = enemy;
		createThumbnail (_playerCard, this._playerModel);
		createThumbnail (_enemyCard, this._enemyModel);

		// 勝敗の結果を入れます
		Sprite[] sprites;
		// 色々込みでセットしていきます
		if (_playerModel._victoryState != null) {
			// The atlas is loaded on every call. Array.Find returns null when no sprite name
			// matches, which leaves the image without a sprite.
			sprites = Resources.LoadAll<Sprite> ("UserBattleAnim/UserBattleAnimResultAtlas");
			_roundImageList.sprite = Array.Find (sprites, (sprite) => sprite.name.Equals (_pathList [(UserBattleAnimCardModel.VictoryState)_playerModel._victoryState]));
		}
	}

	public IEnumerator startResultAnimation(){
		if (_playerModel._victoryState != null) {
			yield return new WaitForSeconds(0.5f);
			// A zero-length crossfade switches to RoundAnim at once.
			_animator.CrossFade("RoundAnim", 0f);
			yield return StartCoroutine(waitAnimation());
			// Both cards were shadowed when their thumbnails were built. Only a WIN card is
			// un-shadowed, so on a draw both stay shadowed.
			_playerCard.OtherExpansionController.ChangeShadow (_playerModel._victoryState == UserBattleAnimCardModel.VictoryState.WIN ? false : true);
			_enemyCard.OtherExpansionController.ChangeShadow (_enemyModel._victoryState == UserBattleAnimCardModel.VictoryState.WIN ? false : true);
		} else {
			this._roundImageList.enabled = false;
		}
	}

	private void createThumbnail(Torrenia.Fc.Test.Thumbnail.Thumbnail thumbnail, UserBattleAnimCardModel model){
		Dictionary<string, object> boardDeck = model.SerializeThumbnail();
		var base_info = new Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo();
		base_info.setUserCardInformation(boardDeck);
		thumbnail.UpdateContents (base_info, false);
		thumbnail.OtherExpansionController.UpdateContentsCard (base_info._Card);
		// Every card starts shadowed and stays so until the result animation ends.
		thumbnail.OtherExpansionController.ChangeShadow (true);
    }

	private IEnumerator waitAnimation(){
		// Yields a frame before the first check, so the state read is the one after the crossfade.
		do{
			yield return null;
		}while(isPlayAnimation());
		yield return true;
	}

	/// <summary>
	/// Checks layer 0 only; a normalizedTime of 1 or more counts as finished.
	/// </summary>
	private bool isPlayAnimation(){
		//アニメーション再生中ならtrue
		return _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f;
	}
}
