/*
 * Shows all six decks as SD character images in an animated popup. startOpenAnimation loads the
 * character asset bundles while the loading indicator shows, fills the main deck and five assist
 * deck image lists from the model, then plays the open animation. startCloseAnimation plays the
 * close animation and, once it ends, turns off the popup camera and the touch blocker.
 */
using Extensions;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace Torrenia.Fc.MatchingBattle
{
	public class AllDeckView : MonoBehaviour
	{
		[SerializeField]
		Image _objTouchProtection;
		[SerializeField]
		ButtonEx _closeButton;
		[SerializeField]
		Animator _animator;
		[SerializeField]
		Camera _popupCamera;
		[SerializeField]
		List<Image> _mainDeck;
		[SerializeField]
		List<Image> _assistDeck_1;
		[SerializeField]
		List<Image> _assistDeck_2;
		[SerializeField]
		List<Image> _assistDeck_3;
		[SerializeField]
		List<Image> _assistDeck_4;
		[SerializeField]
		List<Image> _assistDeck_5;
		List<List<Image>> _allDeckImageList;
		
		/// <summary>
		/// Caches sprites by character id and is never cleared, so each sprite stays for the life
		/// of this component.
		/// </summary>
		Dictionary<int, Sprite> spriteDict = new Dictionary<int, Sprite>();

		public ButtonEx _CloseButton
		{
			get
			{
				return _closeButton;
			}
		}

		public IEnumerator startOpenAnimation(AllDeckViewModel deckModel)
		{
			SingletonMonoBehaviour<Loading>.Instance._getApiLoading.startLoading();
			yield return this.StartCoroutine(loadSdCharaImage(deckModel));
			// The six image lists are matched to the model's decks by position, so the model needs
			// at least six decks, each with at least as many entries as its image list, or
			// indexing throws.
			_allDeckImageList = new List<List<Image>>();
			_allDeckImageList.Add(_mainDeck);
			_allDeckImageList.Add(_assistDeck_1);
			_allDeckImageList.Add(_assistDeck_2);
			_allDeckImageList.Add(_assistDeck_3);
			_allDeckImageList.Add(_assistDeck_4);
			_allDeckImageList.Add(_assistDeck_5);
			int teamCount = 0;
			using(List<List<Image>>.Enumerator enumerator = _allDeckImageList.GetEnumerator())
			{
				while(enumerator.MoveNext())
				{
					var oneDeckList = enumerator.Current;
					int orderCount = 0;
					using(List<Image>.Enumerator enumerator2 = oneDeckList.GetEnumerator())
					{
						while(enumerator2.MoveNext())
						{
							var oneCharacter = enumerator2.Current;
							// A character id of 0 marks an empty slot, whose image is hidden
							// instead of filled.
							if(deckModel._allDeckList[teamCount][orderCount]._characterId != 0)
							{
								oneCharacter.sprite = getSdCharaSprite(deckModel._allDeckList[teamCount][orderCount]._characterId);
								oneCharacter.GetComponent<Image>().enabled = true;
							}
							else
							{
								oneCharacter.GetComponent<Image>().enabled = false;
							}
							orderCount++;
						}
					}
					teamCount++;
				}
			}
			SingletonMonoBehaviour<Loading>.Instance._getApiLoading.endLoading();

			openAllDeckPopupAnimation();
		}

		private IEnumerator loadSdCharaImage(AllDeckViewModel model)
		{
			// Flattens all decks into one list. Distinct compares CharacterParam by reference
			// because the class does not override Equals, so the same character in two decks
			// appears twice.
			var testdeckList = model._allDeckList.SelectMany((List<CharacterParam> charaData) => charaData).Distinct().ToList();
			using(List<CharacterParam>.Enumerator enumerator = testdeckList.GetEnumerator())
			{
				while(enumerator.MoveNext())
				{
					var oneCharaParam = enumerator.Current;
					// The cache entry is set for every entry, but only a nonzero id starts a load,
					// and each load finishes before the next one begins.
					AssetBundleCache.setCache(AssetBundleUseBase.AssetBundleDataKey.SdCharacter, oneCharaParam._sdcharaAssetUrl);
					if(oneCharaParam._characterId != 0)
					{
						yield return this.StartCoroutine(CommonObject.Instance._CardAssetBundleManager.load(AssetBundleUseBase.AssetBundleDataKey.SdCharacter, oneCharaParam._characterId, true));
					}
				}
			}
		}

		Sprite getSdCharaSprite(int characterId)
		{
			Sprite result = null;
			if(spriteDict.ContainsKey(characterId))
			{
				result = spriteDict[characterId];
			}
			else
			{
				Sprite sprite = CardAssetBundleManager.getSdCharacterSprite(characterId, 1);
				spriteDict.Add(characterId, sprite);
				result = sprite;
			}
			return result;
		}

		private void openAllDeckPopupAnimation()
		{
			AnimatorStateInfo currentState = _animator.GetCurrentAnimatorStateInfo(0);
			this.cameraActiveOn();
			_objTouchProtection.enabled = true;
			SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_021);
			// The open animation starts only from the closed or default state, so opening a popup
			// that is already open does not restart it.
			if(currentState.IsName("AnimationClose") || currentState.IsName("Default"))
			{

				_animator.CrossFade("AnimationOpen", 0f);
			}
		}

		public void startCloseAnimation()
		{
			this.StartCoroutine(closeAllDeckPopupAnimation());
		}

		private IEnumerator closeAllDeckPopupAnimation()
		{
			AnimatorStateInfo currentState = _animator.GetCurrentAnimatorStateInfo(0);
			if(currentState.IsName("AnimationOpen"))
			{
				_animator.CrossFade("AnimationClose", 0f);
			}
			yield return this.StartCoroutine(waitAnimation());
			this.cameraActiveOff();
			_objTouchProtection.enabled = false;
			yield break;
		}

		private void cameraActiveOn()
		{
			if(_popupCamera != null)
			{
				_popupCamera.gameObject.SetActive(true);
			}
			else
			{
				Lg.d("カメラがセットされていません");
			}
		}

		private void cameraActiveOff()
		{
			if(_popupCamera != null)
			{
				_popupCamera.gameObject.SetActive(false);
			}
			else
			{
				Lg.d("カメラがセットされていません");
			}
		}

		private IEnumerator waitAnimation()
		{
			// Waits at least one frame before checking, then keeps waiting until the current
			// state's normalized time reaches 1.
			do
			{
				yield return null;
			}
			while(isPlayAnimation());
			yield break;
		}

		private bool isPlayAnimation()
		{
			return _animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f;
		}
	}
}
