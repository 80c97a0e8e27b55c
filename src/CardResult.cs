/*
 * Shows a card's friendship gauge after a battle and animates it from the value before the battle
 * to the value after. create must run first: it stores the CardResultModel, draws the card
 * thumbnail, writes the value and increment texts, and sets both sliders to the before value.
 * startAnimation then raises the gauge by one point per frame while a looping sound plays.
 * startSkipAnimation jumps straight to the final value; both methods stop the sound held in _sound
 * and pass true to the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using Torrenia.Fc.Test.Thumbnail;

public class CardResult : MonoBehaviour
{
    [SerializeField]
    private Thumbnail _thumbnail;
    [SerializeField]
    private Slider _BeforeSlider;
    [SerializeField]
    private Slider _dearDegreeSlider;
    [SerializeField]
    private Text _dearDegreeValue;
    [SerializeField]
    private Text _dearDegreeIncreaseValue;
    [SerializeField]
    private Text _dearDegreeMaxText;

    /// <summary>
    /// The private setters are empty, so these properties are read-only in effect, and each reads
    /// the serialized thumbnail on every access.
    /// </summary>
    public Vector3 _GetThumbnailPosition
    {
        get { return _thumbnail.GetComponent<RectTransform>().position; }
        private set { }
    }

    public Transform _GetThumbnailTransform
    {
        get { return _thumbnail.gameObject.transform; }
        private set { }
    }

    public CardResultModel _model { get; private set; }

    AudioSource _sound;

    public void create(CardResultModel model)
    {
        _model = model;
        ThumbnailBaseInfo card = new ThumbnailBaseInfo();
        // The model builds the thumbnail dictionary, and only its user card list entry is passed
        // to the thumbnail info.
        card.setUserCardInformation(JsonObject.GetJsonDicForKey(_model._GetThumbnailJsonDate, DefsJsonKey.Thumbnail.USER_CARD_LIST));
        _thumbnail.UpdateContents(card, false);
        //付与したカードのモデルを渡す
        _thumbnail.OtherExpansionController.UpdateContentsCard(card._Card);
        _dearDegreeValue.text = _model._dearDegreeValue.ToString() + "/" + _model._dearDegreeMax.ToString();
        _dearDegreeIncreaseValue.text = "( +" + _model._dearDegreeIncreaseValue.ToString() + ")";

        // A max of zero would divide by zero, so both sliders are shown full instead.
        if (_model._dearDegreeMax == 0)
        {
            _dearDegreeSlider.value = 1.0f;
            _BeforeSlider.value = 1.0f;
        }
        else
        {
            // The sliders start at the before value. Example: a value of 55, an increase of 15 and
            // a max of 100 give (55 - 15) / 100 = 0.4 for both sliders.
            _dearDegreeSlider.value = (float)(_model._dearDegreeValue - _model._dearDegreeIncreaseValue) / (float)_model._dearDegreeMax;
            _BeforeSlider.value = (float)(_model._dearDegreeValue - _model._dearDegreeIncreaseValue) / (float)_model._dearDegreeMax;
        }
        if (_dearDegreeMaxText != null)
        {
            // _GetCheckMax compares the before value with the max, so the label starts visible
            // only if the gauge was already full before the increase.
            _dearDegreeMaxText.enabled = _model._GetCheckMax;
        }
    }

    public IEnumerator startAnimation(bool isSkip, UnityAction<bool> action)
    {
        int baseValue;
        // With isSkip, the slider and label are set to the final value at once and baseValue
        // already equals the target, so the loop below does not run.
        if (isSkip)
        {
            baseValue = _model._dearDegreeValue;
            _dearDegreeSlider.value = _model._dearDegreeMax == 0 ? 1.0f : ((float)baseValue / (float)_model._dearDegreeMax);
            if (_dearDegreeMaxText != null)
            {
                if (baseValue == _model._dearDegreeMax)
                {
                    _dearDegreeMaxText.enabled = true;
                }
                else
                {
                    _dearDegreeMaxText.enabled = false;
                }
            }
        }else
        {
            baseValue = _model._dearDegreeValue - _model._dearDegreeIncreaseValue;
        }

        _sound = SingletonMonoBehaviour<SoundManager>.Instance.playLoopSE(DefsSound.LoopSE.se_036);
        // Moves one point per frame: baseValue is incremented, a frame passes, then the slider and
        // label are updated. Example: going from 40 to 55 takes 15 frames and ends at 0.55 with a
        // max of 100.
        while (baseValue != _model._dearDegreeValue)
        {
            baseValue++;
            yield return null;
            _dearDegreeSlider.value = _model._dearDegreeMax == 0 ? 1.0f : ((float)baseValue / (float)_model._dearDegreeMax);
            if (_dearDegreeMaxText != null)
            {
                if (baseValue == _model._dearDegreeMax)
                {
                    _dearDegreeMaxText.enabled = true;
                }
                else
                {
                    _dearDegreeMaxText.enabled = false;
                }
            }
        }
        // The loop sound started above is stopped once the target is reached, then the callback
        // receives true.
        if (_sound != null)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE(_sound);
        }
        action(true);
        yield return true;

    }

    public IEnumerator startSkipAnimation(UnityAction<bool> action)
    {
        // Sets the final state directly and stops whatever loop sound startAnimation last stored
        // in _sound.
        _dearDegreeSlider.value = _model._dearDegreeMax == 0 ? 1.0f : ((float)_model._dearDegreeValue / (float)_model._dearDegreeMax);
        if (_dearDegreeMaxText != null)
        {
            if (_model._dearDegreeValue == _model._dearDegreeMax)
            {
                _dearDegreeMaxText.enabled = true;
            }
            else
            {
                _dearDegreeMaxText.enabled = false;
            }
        }
        if (_sound != null)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE(_sound);
        }
        action(true);
        yield return true;
    }
}
