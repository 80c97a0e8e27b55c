/*
 * Thumbnail subclass holding a serialized thumbnail object and an initialize entry point that
 * takes a card type.
 */
using Torrenia.Fc.Test.Thumbnail;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Torrenia.Fc.Thumbnail
{
    public class CardCompositionMaterialThumbnailView : Torrenia.Fc.Test.Thumbnail.Thumbnail
    {
        [SerializeField] GameObject _thumbnail;

        public void initialize(Defs.CardType cardType)
        {
        }
    }
}
