/*
 * Presents the progress stage's flying scene. It has a scrolling background whose speed is set
 * from outside, the character loaded from the result, and a thumbnail updated with each reward
 * shown. It also maps sound cues to sound effects.
 */
using System.Collections;
using Extensions;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.BoardGameGachaAnim
{
    public class FlyingAnimation : MonoBehaviour
    {
        [SerializeField] Tool_UVScrollController uvBackGround;
        [SerializeField] CreateSdCharacter sdChara;
        [SerializeField] Torrenia.Fc.Test.Thumbnail.Thumbnail itemThumbnail;

        BoardGameGachaAnimModel animModel;
        
        /// <summary>
        /// Sound cues for the flying scene, mapped to sound effects by PlaySE.
        /// </summary>
        enum SelectSE
        {
            None,
            Appear,
            ItemGet,
            Exit,
        }

        // 初期設定
        public void Initialize()
        {
            // The background starts still; SetScrollSpeed must be called to move it.
            animModel = new BoardGameGachaAnimModel();
            uvBackGround.MainMapSpeedU = 0;
        }

        public IEnumerator CreateSdChara(BoardGameGachaAnimModel model)
        {
            animModel = model;
            if (animModel != null)
            {
                // Uses CharaId from the result info; a null model skips loading.
                yield return sdChara.Create(animModel.ResultInfo.CharaId,
                    CreateSdCharacter.CharacterSize.Normal).ToYieldInstruction();
            }

            yield return null;
        }

        // アニメ設定
        public void SetScrollSpeed(float speed)
        {
            uvBackGround.MainMapSpeedU = speed;
        }

        // ---------------------------------------------
        // Thumbnail画像設定
        // ---------------------------------------------
        public void SetThumbnailView(RewardItemInfo rewardInfo)
        {
            var itemInfo = new ItemInfo(rewardInfo.Type, rewardInfo.ItemId);

            // Only the Item and Card types update the thumbnail; other types keep what was shown
            // before.
            switch (itemInfo.Type)
            {
                case ItemType.Item:
                    itemThumbnail.UpdateContents(itemInfo, false, false);
                    break;
                case ItemType.Card:
                    itemThumbnail.UpdateContents(itemInfo, false, false);
                    break;
            }

            // The limit-break display is turned off for every reward, whatever its type.
            itemThumbnail.ExpansionController.ChangeLimitBreakActive(false);
        }

        // ---------------------------------------------
        // SE
        // ---------------------------------------------
        void PlaySE(SelectSE se)
        {
            // None and any unlisted value play no sound.
            switch (se)
            {
                case SelectSE.Appear:
                    SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_042);
                    break;
                case SelectSE.ItemGet:
                    SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_046);
                    break;
                case SelectSE.Exit:
                    SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_041);
                    break;
            }
        }
    }
}
