/*
 * Builds one page of the board. For a range of grid indices it instantiates a start, goal or sized
 * square for each grid entry and places it at the matching position from a board sheet asset. It
 * then adds the character on the square flagged IsPosition. Prepare must run as a coroutine
 * because it first waits for LoadSheetInfo, which fills the sheet and goal sprite fields that the
 * placement loop reads. The sheet reference is cleared after building, so each Prepare call loads
 * it again.
 */
using System.Collections;
using System.Linq;
using Extensions;
using Modules.PackedSprite;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.BoardGameGacha
{
    /// <summary>
    /// 板の部分
    /// </summary>
    public class SquaresItem : MonoBehaviour
    {
        /// <summary>
        /// Prefabs for small, normal and rare squares, chosen by grid category in Prepare.
        /// </summary>
        [SerializeField] GameObject square_sPrefab;
        [SerializeField] GameObject square_mPrefab;
        [SerializeField] GameObject square_lPrefab;
        [SerializeField] GameObject startPrefab;
        [SerializeField] GameObject goalPrefab;
        [SerializeField] GameObject sdCharaPrefab;

        /// <summary>
        /// Set by LoadSheetInfo and read for positions and thumbnail sizes. It is indexed by the
        /// absolute grid index, so it must hold entries for the whole board and not just this page.
        /// </summary>
        BoardGameSheet boardSheet;
        Sprite goalSprite;

        BoardGameGachaModel gachaModel = new BoardGameGachaModel();
        
        /// <summary>
        /// startNum is inclusive and endNum exclusive; for example, 19 and 38 build grid entries 19
        /// to 37. A null model builds nothing.
        /// </summary>
        public IEnumerator Prepare(BoardGameGachaModel model, SpriteAtlas spriteAtlas, int startNum, int endNum)
        {
            gachaModel = model;
            if (gachaModel != null)
            {
                yield return LoadSheetInfo().ToYieldInstruction();

                var boardInfo = gachaModel.BoardGameInfo;

                // Index of the last square in the range flagged IsPosition, or -1 when the
                // character stands on another page.
                var isChara = -1;
                for (int i = startNum; i < endNum; i++)
                {
                    CreateSquare square = null;

                    switch (boardInfo.GridListInfos[i].Category)
                    {
                        case BoardGameGachaModel.GridCategory.Start:
                            // Start and goal leave square null, so they are positioned here and
                            // skip the number and thumbnail setup below.
                            var start = UnityUtility.Instantiate<CreateStartGoal>(gameObject, startPrefab, false);
                            start.Create(spriteAtlas, "sheet_cloud_m");
                            start.transform.localPosition = boardSheet.Positions[i].position;
                            break;

                        case BoardGameGachaModel.GridCategory.Small:
                            square = UnityUtility.Instantiate<CreateSquare>(gameObject, square_sPrefab, false);
                            square.Create(false, false, spriteAtlas, "sheet_cloud_s");
                            break;

                        case BoardGameGachaModel.GridCategory.Normal:
                            square = UnityUtility.Instantiate<CreateSquare>(gameObject, square_mPrefab, false);
                            square.Create(true, true, spriteAtlas, "sheet_cloud_m");
                            break;

                        case BoardGameGachaModel.GridCategory.Rare:
                            square = UnityUtility.Instantiate<CreateSquare>(gameObject, square_lPrefab, false);
                            square.Create(true, true, spriteAtlas, "sheet_cloud_l");
                            break;

                        case BoardGameGachaModel.GridCategory.Goal:
                            var goal = UnityUtility.Instantiate<CreateStartGoal>(gameObject, goalPrefab, false);
                            goal.Create(goalSprite);
                            goal.transform.localPosition = boardSheet.Positions[i].position;
                            break;

                        default:
                            break;
                    }

                    if (boardInfo.GridListInfos[i].IsPosition)
                    {
                        isChara = i;
                    } 
                    
                    if (square != null)
                    {
                        square.transform.localPosition = boardSheet.Positions[i].position;
                        square.SetNumText(boardInfo.GridListInfos[i].GridCnt);
                        square.SetThumbnailSize(boardSheet.Positions[i].thumbnailSize);
                        square.SetThumbnail(boardInfo.GridListInfos[i].Item, boardInfo.GridListInfos[i].IsGet);
                    }
                }

                if (isChara != -1)
                {
                    var sdChara = UnityUtility.Instantiate<CreateSdCharacter>(gameObject, sdCharaPrefab, false);
                    yield return sdChara.Create(boardInfo.SheetInfo.CharacterId,
                        CreateSdCharacter.CharacterSize.Normal).ToYieldInstruction();

                    // The character stands 60 units above its square; for example, a square at
                    // (120, -40) puts it at (120, 20).
                    var charaPosX = boardSheet.Positions[isChara].position.x;
                    var charaPosY = boardSheet.Positions[isChara].position.y + 60;
                    sdChara.transform.localPosition = new Vector2(charaPosX, charaPosY);

                    // The last square of the board has no next square, so the character keeps
                    // its facing there.
                    if (isChara + 1 < boardSheet.Positions.Length)
                    {
                        var nextPosX = boardSheet.Positions[isChara + 1].position.x;
                        // Turns the character around when the next square lies to its left.
                        if (nextPosX < charaPosX)
                        {
                            sdChara.transform.localRotation = new Quaternion(0, 180, 0, 0);
                        }
                    }
                    sdChara.PlayAnim();
                }
                
                // Drops the sheet once placement is done; a later Prepare reloads it.
                boardSheet = null;
                spriteAtlas = null;
            }

            yield return null;
        }

        System.IObservable<UniRx.Unit> LoadSheetInfo()
        {
            // Loads the board sheet, then the goal sprite from the same bundle, storing each in
            // its field. The bundle is released only after both loads have emitted, and the chain
            // emits Unit once the goal sprite arrives.
            var assetUrl = gachaModel.BoardGameInfo.SheetInfo.SheetAssetUrl;
            return AssetBundleLoader.Load<BoardGameSheet>(assetUrl, "BoardSheet")
                .Do(x => boardSheet = x)
                .SelectMany(_ => AssetBundleLoader.Load<Sprite>(assetUrl, "goal_chara"))
                .Do(x => goalSprite = x)
                .Do(x => AssetBundleLoader.Release(assetUrl))
                .AsUnitObservable();

        }
    }
}
