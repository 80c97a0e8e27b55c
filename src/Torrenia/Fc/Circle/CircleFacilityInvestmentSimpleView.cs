/*
 * A list-cell view for one facility that shows its name, level, optional effect text and sprite.
 * It forwards button presses to the shared CircleFacilitiesModel with this facility's id.
 * initialize wires the buttons once, and updateView supplies the facility the handlers read.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.Circle
{
	public class CircleFacilityInvestmentSimpleView : MonoBehaviour 
    {
        [SerializeField]
        private Text _name;

        [SerializeField]
        private Text _level;

        [SerializeField]
        private Image _image;

        [SerializeField]
        private ButtonEx _detailButton;

        [SerializeField]
        private Text _explanation;

        [SerializeField]
        private ButtonEx _button;

        private CircleFacilitiesModel _rootModel;
        private CircleFacilityUserInformation _info;

        /// <summary>
        /// The listeners read _info when they are clicked, not when they are added. updateView must
        /// therefore have run before either button is pressed.
        /// </summary>
        public void initialize(CircleFacilitiesModel model)
        {
            _rootModel = model;
            if(_detailButton != null)
            {
                _detailButton.onClick.AddListener(() =>
                    {
                        _rootModel.openCircleFacilityDetailPopup(_info._Id);
                    });
            }

            _button.onClick.AddListener(()=>
                {
                    StartCoroutine(openInformation());
                });
        }

        /// <summary>
        /// Asks the model to open the facility by id, then yields once.
        /// </summary>
        private IEnumerator openInformation()
        {
            _rootModel.open(_info._Id);
            yield return true;
        }

        public void updateView(CircleFacilityUserInformation info)
        {
            _info = info;

            // The effect tier is chosen from the facility's own level together with the circle
            // level held by the model. The image is looked up by group id, facility id and that
            // tier's graphic id.
            var detailInfo = _info._DetailInformation.getMasterDetailInformation(_info._Level, _rootModel._CircleInformation._Level);
            _name.text = detailInfo._Name;
            _level.text = "Lv" + _info._Level;
            if(_explanation != null)
            {
                _explanation.text = detailInfo._EffectExplanation;
            }

            _image.sprite = CommonObject.Instance._CircleAssetBundleManager.getFacilitySprite(_info._GroupId, _info._Id, detailInfo._GraphicId);
        }
	}
}
