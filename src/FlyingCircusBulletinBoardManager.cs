/*
 * Fills the round header's scoreboard. initialize sets the round image and both names from the
 * anim model, setPoint writes the two scores, and hederScoreChoice blinks the score of whichever
 * side just scored.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlyingCircusBulletinBoardManager : MonoBehaviour {
	[SerializeField] Image _roundImage;
	[SerializeField] Text _playerPointText;
	[SerializeField] Text _enemyPointText;
	[SerializeField] Text _playerName;
	[SerializeField] Text _enemyName;

	public void initialize(UserBattleAnimModel model){
		Sprite[] spriteList = Resources.LoadAll<Sprite>("UserBattleAnim/UserBattleAnimRoundAtlas");
		// The round count is padded to two digits to match the sprite names; for example, round 3
		// looks up tx_round_03.
		_roundImage.sprite = System.Array.Find(spriteList, sprite => sprite.name.Equals("tx_round_" + model._roundCount.ToString("00")));
		_playerName.text = model._battlePlayerName;
		_enemyName.text = model._battleEnemyName;
	}

	public void setPoint(int playerPoint, int enemyPoint){
		// The format 00 pads to at least two digits: 7 shows as 07, while 123 stays 123.
		_playerPointText.text = playerPoint.ToString("00");
		_enemyPointText.text = enemyPoint.ToString("00");
	}

	/// <summary>
	/// A null player, or any other value, starts no blink.
	/// </summary>
	public void hederScoreChoice(UserBattleFlyingCircusModel.PlayerType? getPointPlayer){
		if(getPointPlayer == UserBattleFlyingCircusModel.PlayerType.USER){
			StartCoroutine("blinkHederScore", _playerPointText);
		}else if(getPointPlayer == UserBattleFlyingCircusModel.PlayerType.ENEMY){
			StartCoroutine("blinkHederScore", _enemyPointText);
		}
	}

	IEnumerator blinkHederScore(Text targetPointText){
		int nowSecond = 0;
		// Runs three cycles (0, 1, 2), each 0.2s hidden and then 0.2s white, for about 1.2s in
		// all, and ends visible.
		while(nowSecond <= 2){
			targetPointText.color = Color.clear;
			yield return new WaitForSeconds(0.2f);
			targetPointText.color = Color.white;
			yield return new WaitForSeconds(0.2f);
			nowSecond++;
		}
		yield break;
	}
}
