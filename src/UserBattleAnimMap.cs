/*
 * Keeps a singleton minimap whose player and enemy icons move among eight fixed course points:
 * four buoys and a point between each buoy and the next. The positions come from a static table of
 * local positions, and getMapPosition turns a buoy count and a shortcut flag into one of those
 * points.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UserBattleAnimMap : SingletonMonoBehaviour<UserBattleAnimMap> {
    public enum MapPosition {
        Bouy1,
        Bouy1ForBouy2,
        Bouy2,
        Bouy2ForBouy3,
        Bouy3,
        Bouy3ForBouy4,
        Bouy4,
        Bouy4ForBouy1
    }

    /// <summary>
    /// Every MapPosition member has an entry, so any defined value resolves in setMapPosition.
    /// </summary>
    private static readonly Dictionary<MapPosition, Vector3> _mapPositionDataList = new Dictionary<MapPosition, Vector3>() {
        { MapPosition.Bouy1, new Vector3(4f,29f,0) },
        { MapPosition.Bouy1ForBouy2, new Vector3(59f,16f,0) },
        { MapPosition.Bouy2, new Vector3(110f,4.5f,0) },
        { MapPosition.Bouy2ForBouy3, new Vector3(56f,-13.5f,0) },
        { MapPosition.Bouy3, new Vector3(1f,-30f,0) },
        { MapPosition.Bouy3ForBouy4, new Vector3(-50f,-16f,0) },
        { MapPosition.Bouy4, new Vector3(-110f,3.5f,0) },
        { MapPosition.Bouy4ForBouy1, new Vector3(-50f,16f,0) }
    };
    
    [SerializeField]
    private Image _player;
    [SerializeField]
    private Image _enemy;

    /// <summary>
    /// マップを更新する
    /// </summary>
    /// <param name="player">プレイヤーのステータス</param>
    /// <param name="enemy">敵のステータス</param>
    public void setMapPosition(MapPosition player, MapPosition enemy) {
        this._player.transform.localPosition = _mapPositionDataList[player];
        this._enemy.transform.localPosition = _mapPositionDataList[enemy];
    }

    /// <summary>
    /// 画像をクリア
    /// </summary>
    public void clearImage() {
        // Only the references are dropped; the Image objects are neither hidden nor destroyed.
        this._player = null;
        this._enemy = null;
    }

    /// <summary>
    /// ブイトリの数とショートカットであるかにより、アニメーション前の位置を判定する
    /// </summary>
    /// <param name="bouyCount">ブイトリの数</param>
    /// <param name="isShortcut">ショートカットであるか</param>
    /// <returns></returns>
    public static MapPosition getMapPosition(int bouyCount, bool isShortcut) {
        // Counts 1 to 3 give the next buoy, or with a shortcut the point after it: 2 gives Bouy3,
        // and 2 with a shortcut gives Bouy3ForBouy4. A count of 4, and any count outside 1 to 4,
        // gives Bouy1.
        switch (bouyCount) {
            case 1: return isShortcut ? MapPosition.Bouy2ForBouy3 : MapPosition.Bouy2;
            case 2: return isShortcut ? MapPosition.Bouy3ForBouy4 : MapPosition.Bouy3;
            case 3: return isShortcut ? MapPosition.Bouy4ForBouy1 : MapPosition.Bouy4;
            case 4: return isShortcut ? MapPosition.Bouy1 : MapPosition.Bouy1;
        }

        return MapPosition.Bouy1;
    }
}
