/*
 * Shows a character thumbnail in the scenario list without lock, limit-break, status or new marks.
 * Cards with GetFlg set show their art and an element frame loaded from the scenario path; others
 * show the unknown thumbnail and unset frame. Dx material elements use the Deluxe sprite from the
 * thumbnail path instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CreateThumbnailScenarioCharaNode : CreateThumbnailNode {

    /// <summary>
    /// Frame sprite names for three element types; changeFrame appends them to the scenario path.
    /// </summary>
    private Dictionary<CardElement.Element, string> _elementTypeSprite;

    public CreateThumbnailScenarioCharaNode() {
        _elementTypeSprite = new Dictionary<CardElement.Element, string>();
        _elementTypeSprite.Add(CardElement.Element.AllRounder, "all-rounder_diary");
        _elementTypeSprite.Add(CardElement.Element.Fighter, "fighter_diary");
        _elementTypeSprite.Add(CardElement.Element.Speeder, "speeder_diary");
    }

    protected override void drawType()
    {
        _keyLock.gameObject.SetActive(false);
        _limitBreak.gameObject.SetActive(false);
        _objStatus.gameObject.SetActive(false);
        _newImage.gameObject.SetActive(false);
    }

    protected override void changeProtection()
    {

    }

    protected override void setImage()
    {
        // フレームの画像を差し替える
        Sprite[] loadThumbnailSprite = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.THUMBNAIL_PATH);
        if (_model.getThumbnailFlg(ThumbnailFlg.GetFlg))
        {
            _thumbnail.sprite = CardAssetBundleManager.getCardThumbnailSprite(_model.getThumbnailId(ThumbnailId.CardId));
            this.changeFrame();
        }
        else
        {
            _thumbnail.sprite = Array.Find(loadThumbnailSprite, sprite => sprite.name.Equals(DefsClient.ThumbnailSpriteNames.UNKNOWN_THUMBNAIL));
            _frame.sprite = Array.Find(loadThumbnailSprite, sprite => sprite.name.Equals(DefsClient.ThumbnailSpriteNames.UNSET_THUMBNAIL_FRAME));
        }
    }

    protected override void changeFrame()
    {
        if (!CardElement.isCompositionDxMaterialElement(_model.getThumbnailStatus(ThumbnailStatus.Element)))
        {
            // Loads one sprite by path instead of searching the atlas, so the mapped name must be
            // a resource directly under SCENARIO_PATH.
            _frame.sprite = Resources.Load<Sprite>(DefsClient.AtlasPaths.SCENARIO_PATH + _elementTypeSprite[CardElement.getElementType(_model.getThumbnailStatus(ThumbnailStatus.Element))]);
        }
        else
        {
            _frame.sprite = Resources.Load<Sprite>(DefsClient.AtlasPaths.THUMBNAIL_PATH + "Deluxe");
        }
    }
}
