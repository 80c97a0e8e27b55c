/*
 * Maps the name of an animation step to one sound effect and plays it through the shared sound
 * manager singleton; a name with no matching case is ignored.
 */
using UnityEngine;

namespace Torrenia.Fc.BossAnim {
public class RaidBattleSE : MonoBehaviour {

    /// <summary>
    /// 演出名に応じたSEを再生するメソッド
    /// </summary>
    /// <param name="name"></param>
    public void PlaySE(string name)
    {
        // Matching is exact string equality, so case matters; "PLAYER_ATTACK" differs in style
        // from the other names and must be passed exactly as written. "Entry" and "UnitSkill" play
        // the same effect.
        switch (name)
        {
            case "PLAYER_ATTACK":
                //プレイヤー移動
                SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_040);
                break;
            case "Entry":
                //チーム登場
                SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_042);
                break;
            case "Attack":
                //攻撃
                SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_046);
                break;
            case "LeaderSkill":
                //リーダースキル
                SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_043);
                break;
            case "UnitSkill":
                //ユニットスキル
                SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_042);
                break;
            case "TouchEntry":
                //タッチ登場
                SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_048);
                break;
            case "TouchSuccess":
                //タッチ成功
                SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_044);
                break;
            default:
                break;
        }
    }
}
}
