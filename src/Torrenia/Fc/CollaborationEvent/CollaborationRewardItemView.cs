/*
 * Shows one reward entry. The name is set at once, then the texture loads and the sprite is
 * assigned. The returned observable completes only after the sprite is set, which lets the popup
 * wait for each item in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc.CollaborationEvent
{
	public class CollaborationRewardItemView : MonoBehaviour
	{
		[SerializeField]
		private Image thumbnailImage = null;
		[SerializeField]
		private Text description = null;

		
        public IObservable<Unit> SetRewardItem(string itemName, string itemImage)
        {
            return Observable
                .FromCoroutine(() => SetRewardItemInternal(itemName, itemImage))
                .AsUnitObservable();
        }
        

		private IEnumerator SetRewardItemInternal(string itemName, string itemImage)
		{
    		description.text = itemName;
            // getSprite depends on the texture being loaded first.
            yield return StartCoroutine(ResourceManager.loadTexture(itemImage));
            thumbnailImage.sprite = ResourceManager.getSprite(itemImage);
			yield break;
		}
	}
}
