/*
 * Fills one opponent row in user battle from a CreateCompetitionPlayerNodeModel. Leader card
 * fields are packed into a four-entry dictionary to build card thumbnail info, and the raw
 * equipment data builds the equipment info. The shown speed, attack and defense are the card's
 * calculated stats, plus the equipment's when the equipment id is positive. Each create call
 * rebinds the click handler and the kept callbacks, so a reused node fires only the latest set
 * once per click.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.Serialization;

namespace Torrenia.Fc.UserBattle
{
    public class CreateCompetitionPlayerNode : NodeObject
    {
        #region General
        /// <summary>
        /// Copied from the model's mid so that callbacks receiving this node can tell which player
        /// was chosen.
        /// </summary>
        public int _mid { get; private set; }
        #endregion

        #region SerializeField
        [SerializeField]
        private Test.Thumbnail.Thumbnail _cardThumbnail;
        [SerializeField]
        private Test.Thumbnail.Thumbnail _equipmentThumbnail;
        [SerializeField]
        private UnityEngine.UI.Button _button;
        [SerializeField]
        private UnityEngine.UI.Text _level;
        [SerializeField]
        private UnityEngine.UI.Text _speed;
        [SerializeField]
        private UnityEngine.UI.Text _attack;
        [SerializeField]
        private UnityEngine.UI.Text _defense;
        [SerializeField]
        private UnityEngine.UI.Text _name;
        [SerializeField]
        private UnityEngine.UI.Text _skillName;
        [SerializeField]
        private UnityEngine.UI.Text _skillEffect;


        [SerializeField]
        private UnityEngine.GameObject _nodeObject;

        [SerializeField]
        private UserRankView _userRankView;

        #endregion

        #region Privete Field
        private List<UnityAction<object>> _actionList = new List<UnityAction<object>>();
        #endregion

        #region Public Method
        public override void create(object obj, List<UnityAction<object>> actionList)
        {
            CreateCompetitionPlayerNodeModel model = obj as CreateCompetitionPlayerNodeModel;
            // Capacity 4 matches the four leader card entries added next, which are passed to
            // setUserCardInformation.
            Dictionary<string, object> dic = new Dictionary<string, object>(4);
            dic.Add(DefsJsonKey.Thumbnail.CARD_ID,model._cardId);
            dic.Add(DefsJsonKey.Thumbnail.USER_CARD_ID,model._userCardId);
            dic.Add(DefsJsonKey.Thumbnail.LEVEL,model._cardLevel);
            dic.Add(DefsJsonKey.Thumbnail.LIMIT_BREAK_COUNT,model._limitBreakCount);


            Test.Thumbnail.ThumbnailBaseInfo cardInfo = new Test.Thumbnail.ThumbnailBaseInfo();
            Test.Thumbnail.ThumbnailBaseInfo equipmentInfo = new Test.Thumbnail.ThumbnailBaseInfo();
            cardInfo.setUserCardInformation(dic);
            // Equipment info is built from the raw equipment data the model kept from leader_card.
            equipmentInfo.setUserEquipmentInfomation(model._userEquipData);


            // The card thumbnail is updated first, then its expansion controller is filled with
            // the Card from cardInfo.
            _cardThumbnail.UpdateContents(cardInfo, false);
            _cardThumbnail.OtherExpansionController.UpdateContentsCard(cardInfo._Card);
            _cardThumbnail.OtherExpansionController.HideOtherthanLimitBreak();

            _equipmentThumbnail.UpdateContents(equipmentInfo, false);
            // The equipment expansion is only filled when the equipment id is positive; the model
            // sets it to 0 when the leader card has no equipment.
            if (model._equipmentId > 0)
            {
                _equipmentThumbnail.OtherExpansionController.UpdateContentsEquipment(equipmentInfo._Equipment);
                _equipmentThumbnail.OtherExpansionController.HideOtherthanLimitBreak();
            }



            _level.text = model._level.ToString();
            _name.text = model._name;
            _mid = model._mid;

            _userRankView.setSprite(model._rank);

            // A null or empty skill name shows "---", while the effect text is shown as given.
            if (string.IsNullOrEmpty(model._skillName))
            {
                _skillName.text = "---";
            }
            else
            {
                _skillName.text = model._skillName;
            }
            _skillEffect.text = model._skillEffect;

            //ステータス
            if (model._equipmentId > 0)
            {
                // Card and equipment values are summed; for example, card speed 120 and equipment
                // speed 30 show "150".
                _speed.text =
                    (cardInfo._Card._CalculationCard._CalculationSpeed +
                    equipmentInfo._Equipment._CalculationEquipment._CalculationSpeed).ToString();
                _attack.text =
                    (cardInfo._Card._CalculationCard._CalculationAttack +
                    equipmentInfo._Equipment._CalculationEquipment._CalculationAttack).ToString();
                _defense.text =
                    (cardInfo._Card._CalculationCard._CalculationDefense
                    + equipmentInfo._Equipment._CalculationEquipment._CalculationDefense).ToString();
            }
            else
            {
                // Without equipment, only the card's calculated stats are shown.
                _speed.text = cardInfo._Card._CalculationCard._CalculationSpeed.ToString();
                _attack.text = cardInfo._Card._CalculationCard._CalculationAttack.ToString();
                _defense.text = cardInfo._Card._CalculationCard._CalculationDefense.ToString();
            }
            // Clearing first lets a reused node rebind its callbacks without keeping those from an
            // earlier create call.
            _actionList.Clear();
            if (model._actionNameList != null)
            {
                foreach (string actionName in model._actionNameList)
                {
                    foreach (UnityAction<object> action in actionList)
                    {
                        if (actionName == action.Method.Name.ToString())
                        {
                            _actionList.Add(action);
                            break;
                        }
                    }
                }
            }

            // Assigning a new click event replaces any listeners the button held, so one click
            // runs clickEvent once, even after repeated create calls.
            UnityEngine.UI.Button.ButtonClickedEvent bc = new UnityEngine.UI.Button.ButtonClickedEvent();
            bc.AddListener(clickEvent);
            _button.onClick = bc;
        }
        public override void createNone()
        {
            // createNone hides the node object.
            _nodeObject.SetActive(false);
        }
        #endregion

        #region EventCallBack
        private void clickEvent()
        {
            foreach (UnityAction<object> action in _actionList)
            {
                action(this);
            }
        }
        #endregion
    }
}
