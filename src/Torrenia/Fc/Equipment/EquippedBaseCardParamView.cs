/*
 * Shows a player card's stats beside the change the selected equipment makes. setData reads an
 * EquippedCardModel and always fills the technique and evade values from before equipping. When
 * the Equipment screen has a thumbnail selected, it also fills attack, defense, speed and cost
 * with their after values plus colored differences, and shows the after technique and evade with
 * their arrows. With nothing selected, only the after values are shown, the difference texts are
 * blanked and the arrows hidden. changeTextColor builds the colored strings.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Equipment
{
    public class EquippedBaseCardParamView : MonoBehaviour
    {
        /// <summary>
        /// Read only to see whether a thumbnail is selected, which decides the branch setData
        /// takes.
        /// </summary>
        [SerializeField] private Equipment      _equipment         = null;
        [SerializeField] private Text           _textAttack        = null;
        [SerializeField] private Text           _textAddAttack     = null;
        [SerializeField] private Text           _textDefense       = null;
        [SerializeField] private Text           _textAddDefense    = null;
        [SerializeField] private Text           _textSpeed         = null;
        [SerializeField] private Text           _textAddSpeed      = null;
        [SerializeField] private Text           _textCost          = null;
        [SerializeField] private Text           _textAddCost       = null;
        [SerializeField] private Text           _textPreTechnique  = null;
        [SerializeField] private Text           _textAfterTechnique = null;
        [SerializeField] private Text           _textPreEvade      = null;
        [SerializeField] private Text           _textAfterEvade    = null;
        [SerializeField] private GameObject     _objTechniqueArrow = null;
        [SerializeField] private GameObject     _objEvadeArrow     = null;

        public void init()
        {
        }

        public void setData(EquippedCardModel model)
        {
            // A null model leaves every text as it was.
            if (model != null)
            {
                _textPreTechnique.text              = model._strPreTechnique;
                _textPreEvade.text                  = model._strPreEvade;

                // The branch follows the screen's selection, not the model's _isSelectEquipment.
                if (_equipment._SelectThumbnailInfo != null)
                {
                    // Attack, defense, speed and cost show their after values in both branches;
                    // only the difference texts change between them.
                    _textAttack.text                    = model._strAfterAttack;
                    _textAddAttack.text                 = changeTextColor(model._addAttack, model._strAddAttack, TextDisplayType.Number);
                    _textDefense.text                   = model._strAfterDefense;
                    _textAddDefense.text                = changeTextColor(model._addDefense, model._strAddDefense, TextDisplayType.Number);
                    _textSpeed.text                     = model._strAfterSpeed;
                    _textAddSpeed.text                  = changeTextColor(model._addSpeed, model._strAddSpeed, TextDisplayType.Number);
                    _textCost.text                      = model._strAfterCost;
                    _textAddCost.text                   = changeTextColor(model._addCost, model._strAddCost, TextDisplayType.Number);

                    _textAfterTechnique.gameObject.SetActive(true);
                    _objTechniqueArrow.SetActive(true);
                    // Technique and evade are colored by the raw added amount but show the after
                    // grade. For example, pre 50 plus 10 shows the grade for 60 in the positive
                    // color.
                    _textAfterTechnique.text            = changeTextColor(model._addTechnique, model._strAfterTechnique, TextDisplayType.Alphabet);

                    _textAfterEvade.gameObject.SetActive(true);
                    _objEvadeArrow.SetActive(true);
                    _textAfterEvade.text                = changeTextColor(model._addEvade, model._strAfterEvade, TextDisplayType.Alphabet);
                }
                else
                {
                    _textAttack.text = model._strAfterAttack;
                    _textAddAttack.text = string.Empty;

                    _textDefense.text = model._strAfterDefense;
                    _textAddDefense.text = string.Empty;

                    _textSpeed.text = model._strAfterSpeed;
                    _textAddSpeed.text = string.Empty;

                    _textCost.text = model._strAfterCost;
                    _textAddCost.text = string.Empty;

                    // Hiding the after text and its arrow leaves only the pre value in view.
                    _textAfterTechnique.gameObject.SetActive(false);
                    _objTechniqueArrow.SetActive(false);

                    _textAfterEvade.gameObject.SetActive(false);
                    _objEvadeArrow.SetActive(false);
                }
            }
        }

        /// <summary>
        /// The color comes from the sign of param, not from changeStr: positive is fuchsia,
        /// negative blue, and zero returns the plain string. With Number, param 12 and "12" give "
        /// (+12)" wrapped in a fuchsia color tag.
        /// </summary>
        private string changeTextColor(int param , string changeStr , TextDisplayType type)
        {
            string result = string.Empty;

            if (param > 0)
            {
                switch (type)
                {
                // ()付き（数値）
                case TextDisplayType.Number:
                    result = "<color=fuchsia> (+" + changeStr + ")</color>";
                    break;

                // ()なし（アルファベット）
                case TextDisplayType.Alphabet:
                    result = "<color=fuchsia>" + changeStr + "</color>";
                    break;
                }
            }
            else if (param < 0)
            {
                switch (type)
                {
                // ()付き（数値）
                case TextDisplayType.Number:
                    // No plus sign is added here; for param -5 and "-5" the text is " (-5)" in
                    // blue, with the minus taken from changeStr.
                    result = "<color=blue> (" + changeStr + ")</color>";
                    break;

                // ()なし（アルファベット）
                case TextDisplayType.Alphabet:
                    result = "<color=blue>" + changeStr + "</color>";
                    break;
                }
            }
            else
            {
                // Zero gets no parentheses and no color, so a Number difference of 0 shows as a
                // bare "0".
                result = changeStr;
            }

            return result;
        }

        /// <summary>
        /// Number wraps the change in parentheses with a sign, while Alphabet only colors the text.
        /// </summary>
        private enum TextDisplayType : int
        {
            Number = 0,         // ()付き（数値）
            Alphabet            // ()なし（アルファベット）
        }
    }
}
