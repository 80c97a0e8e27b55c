using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace Torrenia.Fc
{
    namespace Gacha
    {
        /// <summary>
        /// 限定バナー表示: shows the gacha's detail image over the screen; the stream ends when the
        /// close button is tapped.
        /// </summary>
        public class GachaRestrictedView : MonoBehaviour
        {
            [SerializeField]
            RawImage _bannerImage;

            [SerializeField]
            Button _closeButton;

            public IObservable<Unit> Open(GachaInfoModel model)
            {
                return Observable.FromCoroutine(() => OpenInternal(model));
            }

            IEnumerator OpenInternal(GachaInfoModel model)
            {
                Texture2D texture = null;
                yield return StartCoroutine(ResourceManager.loadTexture(model._detailImg, loaded => texture = loaded));
                _bannerImage.texture = texture;
                gameObject.SetActive(true);

                yield return _closeButton.OnClickAsObservable().First().ToYieldInstruction();
                gameObject.SetActive(false);
            }
        }
    }
}
