/*
 * Opens the composition result scene: it reads the cached API result and builds a result model for
 * the cached card type. It then passes the model to the card result window and waits on that
 * window's coroutine.
 */
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

public class CardCompositionResult : MonoBehaviourBase
{

    [SerializeField] private CardResultWindow _cardResultWindow;
    [SerializeField] private EquipmentResultWindow _equipmentResultWindow;
    [SerializeField] private GridLayoutGroup _grid;

    /// <summary>
    /// メインメニューから開く場合はスライドイン（左下）にする
    /// </summary>
    public override IEnumerator openScene()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(true,true);

        // The cached entry must be the result dictionary; a value of any other type makes the cast
        // throw.
        Dictionary<string, object> json = (Dictionary<string, object>)Cache.getInstance().get(DefsCache.ApiResultData.CARD_COMPOSITION_RESULT);
        CardResultWindowModel model = CardResultWindowModel.factory(CardCompositionCache.getCardType(), CardResultWindowModel.ResultType.COMPOSITION);
        model.DeSerialize(json);
        // Character results use a grid constraint count of 4, all other types 3.
        if( Defs.CardType.Character == model._cardType)
        {
            this._grid.constraintCount = 4;
        }
        else
        {
            this._grid.constraintCount = 3;
        }
        yield return StartCoroutine(this._cardResultWindow.setCompositionResult(model));
    }

    public override IEnumerator openAnimation()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu(false, true);
        yield return true;
    }
}
