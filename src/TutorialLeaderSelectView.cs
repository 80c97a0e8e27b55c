/*
 * Shows one selectable leader character. create loads every sprite at the tutorial atlas path,
 * picks the portrait and name images whose names are built from the character id, then keeps the
 * model for the popup-text and id getters.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialLeaderSelectView : MonoBehaviour {
    [SerializeField]
    Image _imageChara;

    [SerializeField]
    Image _imageName;

    GetTutorialCharaDetailModel _model;

    public string _popupText {
        get {
            return "<color=red>" + _model._name + "</color>をリーダーにしますか？";
        }
    }

    public int _characterId {
        get {
            return _model._characterId;
        }
    }

    public void create(GetTutorialCharaDetailModel model) {
        if (model != null) {
            Sprite[] sprites = Resources.LoadAll<Sprite>(DefsClient.AtlasPaths.TUTORIAL_PATH);

            // Array.Find returns null when no sprite has the expected name, which leaves the Image
            // without a sprite.
            _imageChara.sprite = Array.Find(sprites, (Sprite sprite) => {
                return sprite.name.Equals("Chara" + model._characterId);
            });

            _imageName.sprite = Array.Find(sprites, (Sprite sprite) => {
                return sprite.name.Equals("tutorial_name" + model._characterId);
            });

            _model = model;
        }
    }
}
