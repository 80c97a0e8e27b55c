/*
 * Shows the base card or equipment image in the composition animation and takes the Image
 * component afresh on each call. The model overload uses the ResourceManager sprite at the model's
 * path. The sprite overload sizes the image to the sprite and scales it to 70%.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * 合成演出のベースカード画像設定クラス
 *
 * @class
 * @extends {MonoBehaviour}
 */
[RequireComponent(typeof(Animator))]
public class CardCompositionAnimBaseChara : MonoBehaviour
{
    private Image _charaImage;

    //! モデル
    private CardCompositionBaseModel _model;

    /**
     * 画像を設定する
     *
     * @param {CardCompositionBaseModel} model
     */
    public void setSprite(CardCompositionBaseModel model)
    {
        _model = model;

        _charaImage = GetComponent<Image>();

        _charaImage.sprite = ResourceManager.getSprite(_model._cardImagePath);
        _charaImage.enabled = true;
    }

    /**
     * 画像を設定する
     *
     * @param {Sprite} sprite
     */
    public void setSprite(Sprite sprite)
    {
        _charaImage = GetComponent<Image>();

        _charaImage.sprite = sprite;
        _charaImage.enabled = true;
        _charaImage.SetNativeSize();
        // A native size of 400×600 becomes 280×420.
        _charaImage.rectTransform.sizeDelta *= 0.7f;
    }
}
