/*
 * Destroys its parent object when called, taking this object with it.
 */
using UnityEngine;

public class HeartAnim : MonoBehaviour
{
    //アニメーションイベントから呼ばれる。親オブジェクトごと破棄.
    private void HeartDestroy()
    {
        Destroy(transform.parent.gameObject);
    }
}
