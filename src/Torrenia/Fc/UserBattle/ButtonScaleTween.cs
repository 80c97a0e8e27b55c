/*
 * Makes the object pulse: PingPong(time×1.5, 1.2) swings the scale 0→1.2→0 every 1.6 s, and values
 * below 1 are raised to 1. The object rests at normal size and briefly swells to 1.2 (time 0.8
 * gives 1.2; time 0.4 gives 0.6, shown as 1).
 */
using UnityEngine;

using UnityEngine.UI;

namespace Torrenia.Fc.UserBattle
{
    public class ButtonScaleTween : MonoBehaviour 
    {
        void Update()
        {
            this.transform.localScale = new Vector3(Mathf.PingPong(Time.time * 1.5f, 1.2f), Mathf.PingPong(Time.time * 1.5f, 1.2f), 1);
            if(this.transform.localScale.x<1)
            {
                this.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }
}
