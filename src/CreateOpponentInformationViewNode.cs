/*
 * Fills an opponent information panel from a CreateOpponentInformationViewNodeModel. Name, level,
 * mid and the leader skill's name and effect go into text fields, and the first card in the
 * model's card list becomes the first thumbnail. Every other thumbnail in _thumbnailList gets an
 * empty ThumbnailBaseInfo, and each one hides all expansion items other than limit break.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using Torrenia.Fc.Test.Thumbnail;

public class CreateOpponentInformationViewNode : NodeObject
{
    #region EDITOR
    [SerializeField]
    Text _name;

    [SerializeField]
    Text _level;

    [SerializeField]
    Text _skillName;

    [SerializeField]
    Text _skillEffect;

    [SerializeField]
    List<Thumbnail> _thumbnailList;

    [SerializeField]
    GameObject _node;
    #endregion
    public int _mid { get; private set; }

    public Dictionary<string, object> _leaderCard { get; private set; }
    public override void create(object obj, List<UnityAction<object>> actionList)
    {
        //処理
        CreateOpponentInformationViewNodeModel model = obj as CreateOpponentInformationViewNodeModel;
        _name.text = model._name;
        _level.text = model._level.ToString();
        _mid = model._mid;
        _skillName.text = model._skillName;
        _skillEffect.text = model._skillEffect;

        ThumbnailBaseInfo baseInfo = new ThumbnailBaseInfo();
        // The loop breaks after one pass, so only the first card is used; with a null or empty
        // list baseInfo stays empty.
        if (model._cardList != null)
        foreach (var cardInfo in model._cardList)
        {
            baseInfo.setUserCardInformation(cardInfo);
            break;
        }

        // Index 0 shows the leader card and also passes its card to the expansion controller;
        // indexes 1 and up show blank info.
        for (var i = 0; i < _thumbnailList.Count; i++)
        {
            if (i == 0)
            {
                _thumbnailList[i].UpdateContents(baseInfo, false);
                _thumbnailList[i].OtherExpansionController.UpdateContentsCard(baseInfo._Card);
                _thumbnailList[i].OtherExpansionController.HideOtherthanLimitBreak();

            }
            else
            {
                ThumbnailBaseInfo zeroInfo = new ThumbnailBaseInfo();
                _thumbnailList[i].UpdateContents(zeroInfo, false);
                _thumbnailList[i].OtherExpansionController.HideOtherthanLimitBreak();
            }
        }
    }
    public override void createNone()
    {
        _node.SetActive(false);
    }
}
