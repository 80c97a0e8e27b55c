/*
 * Moves one failure sprite straight down by a random whole number of units each frame and destroys
 * its base object once its world y drops below zero. CommandPopup sets its image and may destroy
 * it earlier on close.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

namespace Torrenia.Fc.Command
{
    /// <summary>
    /// SDキャラエフェクトの挙動
    /// </summary>
    public class SdCharaObject : MonoBehaviour
    {
        [SerializeField]
        private GameObject baseObject;
        [SerializeField]
        private GameObject sdCharaObj;

        /// <summary>
        /// 下へ落下する速度
        /// </summary>
        private int vectorY;

        void Start()
        {
            // The int overload excludes 20, so the speed is 1 to 19 units per frame. Speed is per
            // frame, so it depends on frame rate: 19 at 60 fps is 1140 units per second.
            vectorY = UnityEngine.Random.Range(1, 20);
            this.UpdateAsObservable()
                .Subscribe(_ =>
                {
                    // オブジェクトを上から落下させる
                    this.transform.position += new Vector3(0, -vectorY, 0);
                    // 画面下まで行ったらオブジェクトを消す
                    if (this.transform.position.y < 0)
                    {
                        // This destroys baseObject, and CommandPopup's null check then skips it at
                        // close.
                        this.DestoryObj();
                    }
                })
                .AddTo(this);
        }

        /// <summary>
        /// イメージのセット
        /// </summary>
        /// <param name="sprite"></param>
        public void SetSdCharaImage(Sprite sprite)
        {
            sdCharaObj.GetComponent<Image>().sprite = sprite;
        }

        /// <summary>
        /// オブジェクトの破棄
        /// </summary>
        public void DestoryObj()
        {
            Destroy(this.baseObject);
        }
    }
} // Torrenia.FC.Command
