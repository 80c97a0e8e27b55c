/*
 * A list node that shows a base card, the card it evolves into, and up to three material icons,
 * with one button that runs one of two callback lists. create reads an EvolutionNodeModel and
 * builds each card's thumbnail model from a UserCardModel's serialized form. It picks the
 * callbacks from the caller's list by method name. _isProtection decides which list runs on click;
 * it starts false and create does not change it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>進化後の想定<see cref="CreateThumbnailNode"/>のオブジェクト保持クラス</summary>
public class EvolutionNode : NodeObject
{
    /// <summary> 進化後のカードに枠を描画するかカードの排出先</summary>
    [SerializeField]
    private GameObject _gameObjShell;

    /// <summary>素材のサムネイルを描画するオブジェクト</summary>
    [SerializeField]
    private GameObject _gameObjitemThumbnail1;
    [SerializeField]
    private GameObject _gameObjitemThumbnail2;
    [SerializeField]
    private GameObject _gameObjitemThumbnail3;

    [SerializeField]
    private CreateItemThumbnail _itemThumbnail1;
    [SerializeField]
    private CreateItemThumbnail _itemThumbnail2;
    [SerializeField]
    private CreateItemThumbnail _itemThumbnail3;

    /// <summary>進化前のカードを描画するNode</summary>
    [SerializeField]
    private CreateThumbnailNode _cardThumbnailNodeBase;

    /// <summary>進化後のカードを描画するNode</summary>
    [SerializeField]
    private CreateThumbnailNode _cardThumbnailNodeEvol;

    [SerializeField]
    private ButtonEx _objButton;

    public EvolutionNodeModel _model;
    private bool _isProtection = false;

    List<UnityAction<object>> _clickActionList = new List<UnityAction<object>>();
    List<UnityAction<object>> _protectionClickActionList = new List<UnityAction<object>>();

    /// <summary>
    /// Baseのカードは常時表示し、進化後のカードは進化補助パネルや素材の有無によって描画タイミングとボタンアクションのOn/Offを変動させる
    /// </summary>
    public override void create(object obj, List<UnityAction<object>> callBackList)
    {
        //値型の判定
        _model = obj as EvolutionNodeModel;
        // The base card is optional; when it is null the base thumbnail node is not created.
        if (_model._baseUserCardModel != null)
        {
            _cardThumbnailNodeBase.create(setCreateThumbnailNodeModel(_model._baseUserCardModel), null);
        }

        var ucModel = new UserCardModel();
        // The evolved card is described by its card id alone.
        ucModel.DeSerialize(new Dictionary<string, object>() { { DefsJsonKey.UserCard.CARD_ID, _model._evolutionCardId } });
        _cardThumbnailNodeEvol.create(setCreateThumbnailNodeModel(ucModel), null);

        // _isActive only turns the shell on; when it is false, the shell keeps its existing state.
        if (_model._isActive)
        {
            _gameObjShell.SetActive(true);
        }

        // 進化後カードの素材のサムネイル生成
        int thumbnailIndex = 1;
        // Only the first three material models get a slot; for example, with four models the
        // fourth is skipped. Slots that are not filled keep their existing active state.
        foreach (CreateItemThumbnailModel itemThumbnailModel in _model._itemThumbnailModels)
        {
            if (thumbnailIndex == 1)
            {
                _itemThumbnail1.create(itemThumbnailModel);
                _gameObjitemThumbnail1.SetActive(true);
            }
            else if (thumbnailIndex == 2)
            {
                _itemThumbnail2.create(itemThumbnailModel);
                _gameObjitemThumbnail2.SetActive(true);
            }
            else if (thumbnailIndex == 3)
            {
                _itemThumbnail3.create(itemThumbnailModel);
                _gameObjitemThumbnail3.SetActive(true);
            }
            thumbnailIndex++;
        }

        setActionList(_model, callBackList);

        // Every click goes through clickEvent, which picks the callback list.
        _objButton.onClick.AddListener(clickEvent);
    }

    public override void createNone()
    {
    }

    /// <summary>
    /// サムネイルノードのセットアップ
    /// </summary>
    private CreateThumbnailNodeModel setCreateThumbnailNodeModel(UserCardModel ucModel)
    {
        // The serialized card is wrapped under USER_CARD_LIST, which is the shape
        // CreateThumbnailNodeModel.DeSerialize reads.
        var dic = new Dictionary<string, object>();
        dic.Add(DefsJsonKey.Thumbnail.USER_CARD_LIST, ucModel.Serialize());
        var result = new CreateThumbnailNodeModel();
        result.DeSerialize(dic);

        return result;
    }

    /// <summary>
    /// アクションのセットアップ
    /// </summary>
    private void setActionList(EvolutionNodeModel model, List<UnityAction<object>> actionList)
    {
        // Each name is matched against the delegate's method name, and the first match is kept.
        // Unknown names are skipped, the order follows the name list, and a name listed twice adds
        // its action twice.
        if (model._actionClickNameList != null)
        {
            // 通常クリック時
            foreach (string name in model._actionClickNameList)
            {
                foreach (UnityAction<object> action in actionList)
                {
                    if (name == action.Method.Name.ToString())
                    {
                        _clickActionList.Add(action);
                        break;
                    }
                }
            }
        }

        // Same matching rule, filling the list used while _isProtection is set.
        if (model._actionProtectionClickNameList != null)
        {
            // 進化素材不足クリック時
            foreach (string name in model._actionProtectionClickNameList)
            {
                foreach (UnityAction<object> action in actionList)
                {
                    if (name == action.Method.Name.ToString())
                    {
                        _protectionClickActionList.Add(action);
                        break;
                    }
                }
            }
        }
    }

    private void clickEvent()
    {
        // Each callback receives this node as its argument, so handlers can read _model from it.
        if (_isProtection)
        {
            foreach (UnityAction<object> action in _protectionClickActionList)
            {
                action(this);
            }
        }
        else
        {
            foreach (UnityAction<object> action in _clickActionList)
            {
                action(this);
            }
        }
    }
}
