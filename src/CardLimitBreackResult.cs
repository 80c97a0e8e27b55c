/*
 * Result scene that rebuilds a limit-break result model from the cached CARD_COMPOSITION_RESULT
 * data, shows it in a four-count grid, and returns to the Card scene on OK.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class CardLimitBreackResult : MonoBehaviourBase {
	
	[SerializeField] private CardResultWindow _resultWindow;
	[SerializeField] private GridLayoutGroup _grid;
	
	public override IEnumerator openScene ()
	{
		SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu (false,true);
		Dictionary<string, object> json = (Dictionary<string, object>)Cache.getInstance().get( DefsCache.ApiResultData.CARD_COMPOSITION_RESULT);
		var model = CardResultWindowModel.factory(CardCompositionCache.getCardType(),  CardResultWindowModel.ResultType.LIMITBREAK);
		model.DeSerialize(json);
		// The grid's constraint count is set before the result window is filled, so the results
		// are laid out with it already in place.
		_grid.constraintCount = 4;
		yield return StartCoroutine(_resultWindow.setCompositionResult(model));
	}
	
	public void OnClickOK(){
		SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Card);
	}
}
