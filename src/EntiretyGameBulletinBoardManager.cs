/*
 * Fills the round header, the score pips and both player names shown while cards are being chosen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EntiretyGameBulletinBoardManager : MonoBehaviour {
	
	[SerializeField]
	private Image _roundImage;						//ラウンド表示用の画像
	[SerializeField]
	private List<Image> _playerPointList;			//プレイヤーの勝利ポイント
	[SerializeField]
	private List<Image> _enemyPointList;			//エネミーの勝利ポイント
	[SerializeField]
	private Text _playerName;						//プレイヤー名
	[SerializeField]
	private Text _enemyName;						//エネミー名

	/// <summary>
	/// ラウンドが始まる時にポイントを表示をセット
	/// </summary>
	public void setPoint(int round,int playerPoint,int enemyPoint,string playerName , string enemyName){

		//画像箇所の設定
		Sprite[] spriteList = Resources.LoadAll<Sprite>("UserBattleAnim/UserBattleAnimRoundAtlas");		

		// The round is padded to two digits, so round 3 looks for "tx_round_03"; a missing name
		// gives a null sprite.
		_roundImage.sprite = System.Array.Find (spriteList,
			sprite => sprite.name.Equals ("tx_round_" + round.ToString("00")));

		// Turns on the first playerPoint pips, for example 2 points enables indices 0 and 1;
		// points must not exceed the list length.
		for(int num = 0;num < playerPoint;num++){

			_playerPointList[num].enabled = true;

		}

		for(int num = 0;num < enemyPoint;num++ ){

			_enemyPointList[num].enabled = true;

		}

		_playerName.text = playerName;
		_enemyName.text = enemyName;

	}
		
}
