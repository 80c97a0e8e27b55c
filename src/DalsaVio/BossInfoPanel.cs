/*
 * Shows the boss HP gauge, the HP text and the player's deck icons, and reads and changes the
 * shared HP values on BossAnimMgr. enemyDamage lowers the HP and the front gauge at once.
 * hpUpdate, called repeatedly, lets the back gauge trail behind the front one to show the lost
 * portion.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
namespace DalsaVio {
	public class BossInfoPanel : BattleGUIBase {
		[SerializeField] List<CreateThumbnailNode> _playerDeckIconList;
		[SerializeField] Text _bossHpText;
		[SerializeField] Image _bossGauge;
		[SerializeField] Image _bossGaugeBack;
		[SerializeField] Animator _rootAnim;
		static readonly string ALL_NUM = "体力：";

		/// <summary>
		/// Counts down by one per hpUpdate call; enemyDamage sets it to 36, so the back gauge holds
		/// still for 36 calls before it starts to drain.
		/// </summary>
		float _hpDownWaitTime;

		public void hpUpdate () 
		{
			if (_bossGaugeBack.fillAmount > _bossGauge.fillAmount) {

				if (_hpDownWaitTime <= 0) {
					// Drains 0.006 of the full gauge per call, so a drop from 1.0 to 0.7 takes 50
					// calls after the wait.
					_bossGaugeBack.fillAmount -= 0.006f;
				} else {
					_hpDownWaitTime--;
				}

			} else {

				// Once the back gauge has caught up, it is snapped to the front so it never sits
				// below it.
				_bossGaugeBack.fillAmount = _bossGauge.fillAmount;
			}
		}

		public override void OnOpen( ) {
			base.OnOpen( );
			disableDeckIcon( _playerDeckIconList );
		}

		void disableDeckIcon( List<CreateThumbnailNode> deckList ) {
			for( int count = 0; count < deckList.Count; count++  ) {
				deckList[count].gameObject.SetActive( false );
			}
		}

		public void firstSet() {
			_bossGauge.fillAmount = (float)SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp / (float)SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyMaxHp;
			_bossGaugeBack.fillAmount = (float)SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp / (float)SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyMaxHp;
			_bossHpText.text = "体力 : " + SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp;
		}

		public void setPlayerDeckIcon( int count ) { 
			// count indexes both the icon list and BossAnimMgr's _cardDate, so it must be in range
			// for both.
			_playerDeckIconList [count].gameObject.SetActive (true);
			CreateThumbnailNodeModel model = new CreateThumbnailNodeModel();
			model.DeSerialize( SingletonMonoBehaviour<BossAnimMgr>.Instance._cardDate[count] );
			_playerDeckIconList[count].create( model, null );
		}

		public void enemyDamage (int id) {
			// id is 1-based: id 1 uses _cardAttack[0]. The HP text shows the value after it is
			// clamped to the range 0 to max.
			SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp -= SingletonMonoBehaviour<BossAnimMgr>.Instance._cardAttack[id - 1];
			_bossGauge.fillAmount = (float)SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp / (float)SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyMaxHp;
			SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp = Mathf.Clamp( SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp, 0, SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyMaxHp);
			_bossHpText.text = "体力 : " + SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp;
			_hpDownWaitTime = 36;
		}

		public void animEnd() {
			SingletonMonoBehaviour<BossAnimMgr>.Instance.setContrailAll (false);
			_rootAnim.SetTrigger ("TachStart");
		}
	}
}
