/*
 * Loads a background texture by name through ResourceManager and shows it as a sprite on one
 * Image, skipping the load when the name matches the last one applied.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

using Modules.Effect;

public class QuestBgManager : SingletonMonoBehaviour<QuestBgManager>
{
    [SerializeField]
    private Image _BG;

    private Texture2D _bgImg;
    private string _imgName = string.Empty;

    public IEnumerator loadBG(string img = "")
    {
        if (!string.IsNullOrEmpty(img))
        {
            // _imgName only changes after a load yields a texture, so a failed load leaves it
            // unchanged and the same name is tried again on the next call.
            if (_imgName == string.Empty || _imgName != img)
            {
                Debug.Log(string.Format("現在の画像:{0},\n次の画像{1}", _imgName, img));
                yield return StartCoroutine(ResourceManager.loadTexture(img, (Texture2D texture) =>
                    {
                        _bgImg = texture;
                    }));

                if (_bgImg != null)
                {
                    _BG.sprite = Sprite.Create(_bgImg, new Rect(0, 0, _bgImg.width, _bgImg.height), Vector2.zero);
                    // Cleared so that a later failed load cannot reapply this texture.
                    _bgImg = null;
                    _imgName = img;

                }

            }

        }

        yield return null;
    }
}
