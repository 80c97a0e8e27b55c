using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.MatchingBattle
{
	/// <summary>
	/// One card of a matching deck: its attack, speed and defence (card plus equipment) and a tap
	/// action. On the deck screen a tap opens the card's assist team; in the assist popup a tap
	/// goes to card selection for that slot.
	/// </summary>
	public class MatchingDeckThumbnail : MonoBehaviour
	{
		[SerializeField]
		ButtonEx _button;
		[SerializeField]
		Text _attackText;
		[SerializeField]
		Text _speedText;
		[SerializeField]
		Text _defenceText;

		MatchingBattleDeckModel _model;
		MatchingDeckParam _param;

		public void setModel(MatchingBattleDeckModel model)
		{
			_model = model;
		}

		public void initialize(MatchingDeckParam param)
		{
			_param = param;
			_attackText.text = (param._attackParam + param._equipmentAttackParam).ToString();
			_speedText.text = (param._speedParam + param._equipmentSpeedParam).ToString();
			_defenceText.text = (param._defenceParam + param._equipmentDefenceParam).ToString();
			gameObject.SetActive(true);
		}

		/// <summary>
		/// デッキ画面: タップでこのカードのアシストデッキを開く
		/// </summary>
		public void setMainDeckAction()
		{
			_button.onClick.RemoveAllListeners();
			_button.onClick.AddListener(() => _model.onClickMainDeckIcon(_param));
		}

		/// <summary>
		/// アシストポップアップのメインカード: タップでメインデッキのこの枠のカードを選び直す
		/// </summary>
		public void setAssistDeckMainAction()
		{
			_button.onClick.RemoveAllListeners();
			_button.onClick.AddListener(() => selectCard(_model._mainTeamNumber));
		}

		/// <summary>
		/// アシストポップアップのアシストカード: タップでアシストデッキのこの枠のカードを選び直す
		/// </summary>
		public void setAssistDeckAction()
		{
			_button.onClick.RemoveAllListeners();
			_button.onClick.AddListener(() => selectCard(_model._nowSelectAssistTeamNumber));
		}

		/// <summary>
		/// The selection travels to the card selection scene through the cache, with the marker
		/// that tells it the matching battle deck called it.
		/// </summary>
		void selectCard(int teamNumber)
		{
			_model._nowSelectTeamNumber = teamNumber;
			_model._selectNumber = _param._deckOrderNumber;
			_model._selectUserCardId = _param._userCardId;
			_model.onClickAssistDeckIcon();
			Cache.getInstance().set(DefsCache.Card.SELECT_MATCHING_DECK, _model.Serialize());
			Cache.getInstance().set(DefsCache.MatchingBattle.SELECT_MATCHING_DECK, SceneManager.Scenes.MatchingBattleDeck.ToString());
			SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.CardDeckSelectCard);
		}

		public void thumbnailDestroy()
		{
			_button.onClick.RemoveAllListeners();
			_param = null;
			gameObject.SetActive(false);
		}
	}
}
