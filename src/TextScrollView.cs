/*
 * Once MoveStart is called, scrolls its transform left one unit per frame, wrapping back to x 175
 * once x reaches -175.
 */
using UnityEngine;

public class TextScrollView : MonoBehaviour {
    bool isMoveText = false;
    float startPosX = 175f;
    float endPosX = -175f;

    public void MoveStart()
    {
        isMoveText = true;
    }

    void Update()
    {
        if (isMoveText)
        {
            var pos = this.transform.localPosition;
            // Starting from x 175, the wrap happens on the 351st moving frame.
            if ( pos.x > endPosX)
            {
                this.transform.localPosition -= new Vector3(1, 0, 0);
            }
            else
            {
                this.transform.localPosition = new Vector3(startPosX, pos.y, pos.z);
            }
        }
    }

}
