/*
 * First stage of the animation screen. It runs the slot board while two character effects loop,
 * then spins the slot again when the result has a multiplier above 1.
 */
using System.Collections;
using Extensions;
using Modules.Effect;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.BoardGameGachaAnim
{
    public class BoardGameGachaAnimStartView : MonoBehaviour
    {
        [SerializeField] SlotBoardView slotBoardView;

        [SerializeField] EffectController misakiAnim;
        [SerializeField] EffectController asukaAnim;
        
        BoardGameGachaAnimModel animModel;

        public void Initialize()
        {
            animModel = new BoardGameGachaAnimModel();
            slotBoardView.Initialize();
        }

        public IEnumerator Prepare(BoardGameGachaAnimModel model)
        {
            animModel = model;
            if(animModel != null)
            {
            yield return slotBoardView.Prepare(animModel);
            }
            
            yield return null;
        }

        public IEnumerator StartAnimation()
        {
            // A magnification above 1 adds a second spin after a one-second pause; a magnification
            // of 1 runs one spin only.
            var mag = animModel.ResultInfo.Magnification;

            // 演出Start
            CharactersAnimationPlayLoop();
            
            yield return slotBoardView.SlotStart();

            CharactersAnimationStopLoop();
            
            if (mag > 1){
                yield return new WaitForSeconds(1f);
                yield return slotBoardView.ReSlotStart();
            }

            yield return new WaitForSeconds(1f);
        }

        void CharactersAnimationPlayLoop()
        {
            misakiAnim.Loop = true;
            asukaAnim.Loop = true;
            
            // ToYieldInstruction subscribes to each effect without waiting for it, so both
            // characters start at once and keep looping while the slot runs.
            misakiAnim.Play("MisakiAnim").ToYieldInstruction();
            asukaAnim.Play("AsukaAnim").ToYieldInstruction();
        }

        void CharactersAnimationStopLoop()
        {
            // Clearing the Loop flags is the only step taken here to stop the character effects.
            misakiAnim.Loop = false;
            asukaAnim.Loop = false;
        }
        
        public void Skip()
        {
            slotBoardView.Skip();
        }
    }
}
