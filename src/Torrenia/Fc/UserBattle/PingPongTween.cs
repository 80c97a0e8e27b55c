/*
 * Bobs the object up and down in world space. Each frame y becomes adjustHeight plus
 * PingPong(time/8, movePositionValue), and x and z are kept. With the defaults y moves between 0.5
 * and 0.6, taking 0.8 s each way. Any other change to y is overwritten every frame.
 */
using UnityEngine;

using Extensions;

namespace Torrenia.Fc.UserBattle
{
    public class PingPongTween : MonoBehaviour 
    {
        [SerializeField]
        private float movePositionValue = 0.1f;

        [SerializeField]
        private float adjustHeight = 0.5f;

        void Update()
        { 
            this.transform.position = new Vector3(this.transform.position.x, Mathf.PingPong(Time.time / 8, movePositionValue) + adjustHeight, this.transform.position.z);
        }
    }
}
