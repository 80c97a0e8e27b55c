/*
 * Shows the outcome of a finished user battle, using a result code of 0 for lose, 1 for win and 2
 * for draw. openScene rebuilds the model from the JSON saved in PlayerPrefs. It then either
 * reports the result to the server or, before the tutorial is cleared, runs a tutorial check.
 * After that it loads the character image, picks the BGM and result sprite, and fills each round
 * panel with its two cards. openAnimation then plays the round panels in order, crossfades to the
 * matching clip and waits for it to end.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using MiniJSON;
using Torrenia.Fc.Test.Thumbnail;
using UnityEngine.UI;

public class UserBattleAnimResult : MonoBehaviourBase {

	[SerializeField]
	private List<Thumbnail> _playerCardList;					//プレイヤーサムネイルリスト
	[SerializeField]
	private List<Thumbnail> _enemyCardList;						//エネミーサムネイルリスト
	[SerializeField]
	private List<Image> _roundImageList;						//ラウンドの結果を表す画像リスト
	[SerializeField]
	private List<RoundResultInfo> _roundResultInfoList;			//ラウンドの結果情報リスト
	[SerializeField]
	private Animator _animator;									//アニメーターコンポーネント
	[SerializeField]
	private Image _resultImage;									//プレイヤーのアニメーションで出る結果画像
	[SerializeField]
	private Image _charaImage;									//キャラ画像
	[SerializeField]
	private Button _button;

	private UserBattleAnimModel _model;							//モデルクラス


	/// <summary>
	/// シーンを開く時の通信処理
	/// </summary>
	/// <returns>The open scene.</returns>
	public override IEnumerator openScene(){

		_button.onClick.AddListener(changeNextScene);

		//モデル生成
		_model = new UserBattleAnimModel();	

		//jsonデータを取り出してくる

		Dictionary<string,object> json = (Dictionary<string,object>) MiniJSON.Json.Deserialize(PlayerPrefs.GetString(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL.ToString()));

		_model.DeSerialize(json);

		_model.setUserBattleAnimCardModel(json);

		if(SingletonMonoBehaviour<SceneManager>.Instance._isTutorialClear){

			// Stays null until the callback fires; the yield below waits for the request
			// coroutine, so result is read only after it has completed.
			ApiResult result = null;

			yield return StartCoroutine (SingletonMonoBehaviour<ApiManager>.Instance.requestApi (
				Api.Url.EXE_USER_BATTLE_RESULT,
				(ApiResult callback) => {
					result = callback;
				},
				createExeUserBattleResultParam()
			));

			//対戦ステータスをキャッシュに保存
			PlayerPrefs.SetInt(Defs.PLAYER_PREFS_KEY.USER_BATTLE_RESULT.ToString(),_model._userBattleId);

			//idは保存したので不要
			PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL.ToString());

			//キャラ画像の読み込み
			yield return StartCoroutine(ResourceManager.loadTexture(result._data.GetStringForKey(DefsJsonKey.UserBattle.RESULT_IMAGE_PATH)));
			// getSprite needs the texture that loadTexture fetched for the same path just above,
			// which is why the load is awaited first.
			_charaImage.sprite = ResourceManager.getSprite(result._data.GetStringForKey(DefsJsonKey.UserBattle.RESULT_IMAGE_PATH));

		}else{

			Dictionary<string,object> param = new Dictionary<string, object> ();

			// The fixed tutorial id is the only parameter, and no callback is passed, so the
			// response is not read.
			param.Add ("tutorial_id", (int)SceneManager.Scenes.UserBattleAnimResult);

			yield return SingletonMonoBehaviour<ApiManager>.Instance.requestApi (
				Api.Url.TUTORIAL_CHECK_EXE,
				null,
				param
			);

			string url = SingletonMonoBehaviour<TutorialCache>.Instance.getUserBattleAnimResultPath();

			//キャラ画像の読み込み
			yield return StartCoroutine(ResourceManager.loadTexture(url));

			//idは保存したので不要
			PlayerPrefs.DeleteKey(Defs.PLAYER_PREFS_KEY.USER_BATTLE_URL.ToString());

			_charaImage.sprite = ResourceManager.getSprite(url);

		}

		//BGM設定
		if(_model._GetVictoryPlayerToInt == 1){
			// Only a win (1) gets BGM06; lose (0) and draw (2) both fall through to BGM07.
			SingletonMonoBehaviour<SoundManager>.Instance.changeBGM(DefsSound.BGM.BGM06);
		}else{
			SingletonMonoBehaviour<SoundManager>.Instance.changeBGM(DefsSound.BGM.BGM07);
		}

		//結果画像を設定
		setResultImage();

		//ラウンドごとの情報をセット
		setThumbnail();
	}


	/// <summary>
	/// シーン開いた時のアニメーション
	/// </summary>
	/// <returns>The open animation.</returns>
	public override IEnumerator openAnimation(){

		// Each panel's animation runs to the end before the next starts, so the result clip begins
		// only after the last round.
		foreach(var roundResultInfo in _roundResultInfoList){

			//各ラウンド情報の情報を開く
			yield return StartCoroutine(roundResultInfo.startResultAnimation());

		}

		//結果に合わせてアニメーションを流す
		switch(_model._GetVictoryPlayerToInt){
		case 0:

			_animator.CrossFade("ResultAnim_lose",0);

			break;
		case 1:

			_animator.CrossFade("ResultAnim_win",0);

			break;
		case 2:

			_animator.CrossFade("ResultAnim_draw",0);

			break;
		}

		//アニメーションの終了を待機します
		yield return StartCoroutine(waitAnimation());

	}

	/// <summary>
	/// サムネイルセット
	/// </summary>
	private void setThumbnail(){

		// Rounds are numbered from 1, so the first panel asks for round 1, the second for round 2,
		// and so on.
		int playRound = 1;

		foreach(var roundResultInfo in _roundResultInfoList){

			roundResultInfo.setRoundInfo(getCardModel(_model._playerCardModelList,playRound),getCardModel(_model._enemyCardModelList,playRound));

			playRound++;
		}	

	}

	/// <summary>
	/// 戦闘ラウンド数に対応するカードモデルを返す
	/// </summary>
	/// <returns>The card model.</returns>
	private UserBattleAnimCardModel getCardModel(List<UserBattleAnimCardModel> cardModelList,int playRound){

		// usedCount counts cards already tied to another round; if nothing matches, the first card
		// still at -1 gets usedCount plus one. Example: rounds [2, -1, 1, -1] asked for round 3
		// find no match and count 2, then index 1 is picked and usedSelf receives 3.
		int usedCount = 0;

		foreach(UserBattleAnimCardModel cardModel in cardModelList){

			if(cardModel._playRound == playRound){

				return cardModel;

			}else if(cardModel._playRound != -1){

				usedCount++;

			}

		}

		//playRoundに対応するカードが見つからない時、残ったカードのうち、先頭の物を返す
		foreach(UserBattleAnimCardModel cardModel in cardModelList){

			if(cardModel._playRound == -1){
			
				usedCount++;

				cardModel.usedSelf(usedCount);

				return cardModel;

			}	

		}

		// Reached only when no card has this round and none is left at -1.
		return null;

	}

	/// <summary>
	/// 結果画像を設定
	/// </summary>
	private void setResultImage(){

		string resusePath = string.Empty;

		Sprite[] spriteList = Resources.LoadAll<Sprite>("UserBattleAnim/UserBattleAnimResultAtlas");		

		Dictionary<int,string> resultPathSearch = new Dictionary<int, string> { 
			{ 0, "result_tx_LOSE" },
			{ 1, "result_tx_WIN" },
			{ 2, "result_tx_DRAW" },
		};

		// Codes outside 0 to 2 leave the current sprite as it is; a name missing from the atlas
		// makes Array.Find return null.
		if (resultPathSearch.ContainsKey(_model._GetVictoryPlayerToInt)) {

			resusePath = resultPathSearch[_model._GetVictoryPlayerToInt];

			_resultImage.sprite = System.Array.Find (spriteList,
				sprite => sprite.name.Equals(resusePath));
		}

	}

	//次のシーンに遷移
	private void changeNextScene(){
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.UserBattleResult);
	}

	/// <summary>
	/// 実行API用パラメータの生成
	/// </summary>
	/// <returns>The exe user battle result parameter.</returns>
	private Dictionary<string,object> createExeUserBattleResultParam(){

		// score1 is always the player's points and score2 the enemy's; result uses the same 0, 1,
		// 2 code as the animation.
		Dictionary<string,object> param = new Dictionary<string,object>(){
			{"id",_model._userBattleId},
			{"result",_model._GetVictoryPlayerToInt},
			{"score1",_model._playerVictoryPoint},
			{"score2",_model._enemyVictoryPoint},
		};

		return param;
	}

	/// <summary>
	/// アニメーションの終了を待機するコルーチン。
	/// </summary>
	/// <returns>The animation.</returns>
	private IEnumerator waitAnimation(){

		//アニメーション中は処理を待機
		do {
			
			// The do-while yields a frame before the first check, giving the CrossFade just
			// requested time to become the current state.
			yield return null;

		} while (isPlayAnimation());

		yield return true;

	}

	/// <summary>
	/// 演出中かを判断します
	/// </summary>
	/// <returns><c>true</c>, if animation was ised, <c>false</c> otherwise.</returns>
	private bool isPlayAnimation(){

		// Only layer 0 is checked; normalizedTime counts plays, so 0.4 keeps waiting and 1.0 or
		// more ends the wait.
		if(_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f){

			return true;

		}

		return false;

	}
}
