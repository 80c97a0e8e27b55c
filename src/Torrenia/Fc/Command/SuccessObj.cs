/*
 * Animates one success sprite: each frame it drops 3 units and turns 5 degrees about Z, and it
 * destroys its base object once its world y goes below zero.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;

namespace Torrenia.Fc.Command
{
    /// <summary>
    /// 成功時のエフェクトの挙動
    /// </summary>
    public class SuccessObj : MonoBehaviour
    {
        [SerializeField]
        private GameObject baseObject;
        /// <summary>
        /// 下へ落下する速度
        /// </summary>
        readonly float vectorY = -3f;
        /// <summary>
        /// 回転速度
        /// </summary>
        readonly float angleZ = 5f;

        void Start()
        {
            this.UpdateAsObservable()
                .Subscribe(_ =>
                {
                    // オブジェクトを上から落下させる
                    this.transform.position += new Vector3(0, this.vectorY, 0);
                    // Movement and rotation are per frame, so at 60 fps this is 180 units and 300
                    // degrees per second.
                    this.transform.Rotate(0, 0, this.angleZ);

                    // 画面下まで行ったらオブジェクトを消す
                    if (this.transform.position.y < 0)
                    {
                        // The check uses world y, while spawning sets local y 500 under
                        // successObjPosition, so how far it falls depends on where that parent
                        // sits.
                        this.DestoryObj();
                    }
                })
                .AddTo(this);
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
