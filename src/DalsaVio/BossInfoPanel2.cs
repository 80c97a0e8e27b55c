/*
 * Runs the pre-touch battle panel. firstSet loads the boss image and the SD character sprites and
 * fills in the names and the boss HP slider from BossAnimMgr, and setPlayerDeckIcon loads each
 * card's art from an asset bundle. enemyDamage subtracts a card's attack from the shared enemy HP,
 * runs bossHpdown to animate the slider and show damage digits, and shakes the boss and the
 * attacking card. animEnd hides the panel parts, stops the contrails and the background movement,
 * and triggers the touch phase on the root animator. For stage bosses the HP text is kept empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
namespace DalsaVio {
	public class BossInfoPanel2 : BattleGUIBase {
		//アセットバンドル管理者
		[SerializeField] CardAssetBundleManager _cardAssetBundleManager;
		[SerializeField] List<GameObject> _playerCardObjList;
		[SerializeField] List<Image> _playerDeckCardList;
		[SerializeField] List<Text> _playerCardAttackList;
		[SerializeField] List<Slider> _playerCardHpList;
		[SerializeField] GameObject _bossImage;
		[SerializeField] Text _bossHpText;
		[SerializeField] Slider _bossGauge;
		[SerializeField] GameObject _playerStatus;
		[SerializeField] GameObject _bossStatus;
		[SerializeField] Animator _anim;
		[SerializeField] Animator _rootAnim;
		[SerializeField] Image[] _sdCharaImage;
		[SerializeField] Image[] _damageImage;
		[SerializeField] Sprite[] _valueSprite;
		[SerializeField] Text _playerName;
		[SerializeField] Text _enemyName;
		static readonly string ALL_NUM = "体力：";

		float _hpDownWaitTime;

		public IEnumerator bossHpdown(int damage, int nowHp, int count) {

			// Damage digits appear only when count, the 1-based card id, is above 1.
			if(count > 1)
			{
				List<int> valueList = new List<int>();
				int value = damage;
				while(value > 0)
				{
					// Digits are stored least significant first, so 305 puts 5 in image 0, 0 in
					// image 1 and 3 in image 2. A damage of 0 adds no digits and shows nothing.
					// The number of digits must not exceed the length of _damageImage.
					valueList.Add(value % 10);
					value /= 10;
				}
				for(int i = 0;i < valueList.Count;i++)
				{
					_damageImage[i].sprite = _valueSprite[valueList[i]];
					_damageImage[i].gameObject.SetActive(true);
				}
			}

			var time = 0f;
			while (time < 0.4f) {
				// Each frame removes the damage times 2.5 times the frame time, so over about 0.4
				// seconds the slider drops by roughly the full damage; any difference is corrected
				// afterwards.
				_bossGauge.value -= damage * ( Time.deltaTime * 2.5f );
				if (SingletonMonoBehaviour<BossAnimMgr>.Instance.getisStageBoss ()) {
					_bossHpText.text = string.Empty;
				} else {
					_bossHpText.text = (int)_bossGauge.value + "/" + SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyMaxHp;
				}
				time += Time.deltaTime;
				yield return null;
			}
			yield return null;
			// Snaps the slider to the exact clamped HP that enemyDamage passed in.
			_bossGauge.value = nowHp;
			if(SingletonMonoBehaviour<BossAnimMgr>.Instance.getisStageBoss())
			{ 
				_bossHpText.text = string.Empty;
			}
			else
			{
				_bossHpText.text = SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp + "/" + SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyMaxHp;
			}
		}

		public override void OnOpen( ) {
			base.OnOpen( );
		}

		void disableDeckCard( List<Image> deckList ) {
			// Always hides five entries through each image's parent, so the list needs at least
			// five items.
			for( int count = 0; count < 5; count++  ) {
				deckList[count].transform.parent.gameObject.SetActive( false );
			}
		}

		public IEnumerator firstSet() {
			Texture2D tex = null;
			yield return StartCoroutine(ResourceManager.loadTexture(SingletonMonoBehaviour<BossAnimMgr>.Instance._bossImg, (Texture2D texture) =>	{
				tex = texture;
			}));
			// The sprite covers the whole texture, with its pivot at the bottom-left corner.
			_bossImage.GetComponent<Image>().sprite = Sprite.Create( tex, new Rect( 0, 0, tex.width, tex.height ), Vector2.zero );
			// Each SD character URL is cached, then its bundle is loaded and read by the character
			// ID at the same index, so _characterId and _sdCharaImage must be at least as long as
			// the URL list.
			for (int i = 0; i < SingletonMonoBehaviour<BossAnimMgr>.Instance._sdcharaAssetUrl.Count; i++) {
				AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.SdCharacter, SingletonMonoBehaviour<BossAnimMgr>.Instance._sdcharaAssetUrl[i]);
				yield return StartCoroutine( _cardAssetBundleManager.load( AssetBundleUseBase.AssetBundleDataKey.SdCharacter, SingletonMonoBehaviour<BossAnimMgr>.Instance._characterId[i] ) );
				_sdCharaImage[i].sprite =CardAssetBundleManager.getSdCharacterSprite( SingletonMonoBehaviour<BossAnimMgr>.Instance._characterId[i], 1 );		
			}
			_playerName.text = SingletonMonoBehaviour<BossAnimMgr>.Instance._playerCharaName;
			_enemyName.text = SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyCharaName;
			_bossGauge.maxValue = SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyMaxHp;
			_bossGauge.value = SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp;
			if(SingletonMonoBehaviour<BossAnimMgr>.Instance.getisStageBoss())
			{
				_bossHpText.text = string.Empty;
			}
			else
			{
				_bossHpText.text = SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp + "/" + SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyMaxHp;
			}
		}

		public IEnumerator setPlayerDeckIcon( int count, int card_id, string url ) {
			int _animId = count + 1;
			// A card id of 0 marks an empty slot: only its HP slider is set to 0 and nothing is
			// loaded.
			if(card_id != 0)
			{
				_playerCardHpList[count].value = 1;
				_playerDeckCardList[count].enabled = true;
				_playerCardAttackList[count].enabled = true;
				_anim.Play("Boss_anim5");
				_playerCardAttackList[count].text = SingletonMonoBehaviour<BossAnimMgr>.Instance._cardAttack[count].ToString();
				AssetBundle bundle = null;
				yield return StartCoroutine( AssetBundleManager.loadAssetBundle( url, ( AssetBundle result ) => {
					bundle = result;
				} ) );
				// Sprites are named by the card id padded to four digits, so 42 becomes "0042".
				// Unloading with false releases the bundle but keeps the loaded sprite alive.
				_playerDeckCardList[count].sprite = bundle.LoadAsset<Sprite>( card_id.ToString( "0000" ) );
				bundle.Unload( false );
			}else
			{
				_playerCardHpList[count].value = 0;
			}
		}

		public void enemyDamage (int id) {

			// id is 1-based: id 3 uses _cardAttack[2] and card object 2. The HP is clamped to the
			// range 0 to max before the display coroutine receives it.
			SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp -= SingletonMonoBehaviour<BossAnimMgr>.Instance._cardAttack[id - 1];
			SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp = Mathf.Clamp( SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp, 0, SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyMaxHp);
			StartCoroutine (bossHpdown(SingletonMonoBehaviour<BossAnimMgr>.Instance._cardAttack[id - 1], SingletonMonoBehaviour<BossAnimMgr>.Instance._enemyNowHp, id));
			// Both shakes are started by method name and run at the same time for the same four
			// frames.
			StartCoroutine( "corotineShake",_bossImage);
			StartCoroutine( "corotineShake",_playerCardObjList[id - 1] );

		}

		public void startAttackEnd(){
			// Hides every damage digit that bossHpdown showed.
			Array.ForEach( _damageImage, image =>{
				image.gameObject.SetActive(false);
			});
		}

		public void animEnd() {
			disableDeckCard( _playerDeckCardList );
			_bossImage.transform.parent.gameObject.SetActive( false );
			SingletonMonoBehaviour<BossAnimMgr>.Instance.setContrailAll (false);

			SingletonMonoBehaviour<BossAnimMgr>.Instance.setMoveBG(0f);
			_rootAnim.SetTrigger ("TachStart");
			_playerStatus.SetActive(false);
			_bossStatus.SetActive(false);
		}

		IEnumerator corotineShake( GameObject shakeObj ) {
			
			Vector3 pos = shakeObj.transform.localPosition;
			int count = 0;
			// Four frames of jitter, each measured from the saved position so the offsets do not
			// add up: up to 10 units sideways and up to 100 vertically, taken from two separate
			// random samples.
			while( count < 4) {
				count++;
				shakeObj.transform.localPosition = pos;
				shakeObj.transform.localPosition += new Vector3( UnityEngine.Random.insideUnitSphere.x * 10, UnityEngine.Random.insideUnitSphere.y * 100, 0);
				yield return null;
			}
			shakeObj.transform.localPosition = pos;
		}

		#region サウンド関数
		public void battleStartSe()
		{
			SoundManager.Instance.playSE (DefsSound.SE.se_040);
		}
		/// <summary>
		/// キャラクター出現時のSEを鳴らす
		/// </summary>
		public void appearanceSdCharaSe()
		{
			SoundManager.Instance.playSE (DefsSound.SE.se_042);
		}
		/// <summary>
		/// SDキャラ攻撃時に鳴らすSE
		/// </summary>
		public void attackSdCharaSe() 
		{
			SoundManager.Instance.playSE (DefsSound.SE.se_046);
		}
		#endregion
	}
}
