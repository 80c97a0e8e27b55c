/*
 * Singleton that maps each BattlePosType to a scene Transform set in the inspector, so other code
 * can fetch anchor points by kind. The table is built in Awake, so both getters work only after
 * Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;
using DalsaVio;

namespace DalsaVio {
	public class BattlePositionsMgr : SingletonMonoBehaviour<BattlePositionsMgr> {
		// serialized
		
		[SerializeField]
		private Transform	_rightSidePos;
		[SerializeField]
		private Transform	_leftEnterPosUp;
		[SerializeField]
		private Transform	_leftEneterPosDown;
		[SerializeField]
		private Transform	_fasterStopPosX;
		[SerializeField]
		private Transform	_slowerStopPosX;
		[SerializeField]
		private Transform	_hitEffectPos1;
		
		// private

		private Dictionary<BattlePosType, Transform> _battlePosDic = null;

		// public
		
		public override void Awake () {
			base.Awake();
			
			_battlePosDic = new Dictionary<BattlePosType, Transform>()
			{
				{BattlePosType.RightSide,				_rightSidePos},
				{BattlePosType.LeftEnterPosUpper,		_leftEnterPosUp},
				{BattlePosType.LeftEnterPosDownner,		_leftEneterPosDown},
				{BattlePosType.FasterStopPosX,			_fasterStopPosX},
				{BattlePosType.SlowerStopPosX,			_slowerStopPosX},
				{BattlePosType.HitEffectPos1,			_hitEffectPos1},
			};
		}
		
		public Vector3 getPosition(BattlePosType type)
		{
			// Returns the position relative to the Transform's parent, not world space; a type
			// missing from the table throws KeyNotFoundException.
			return _battlePosDic[type].localPosition;
		}
		
		public Transform getTransform(BattlePosType type)
		{
			return _battlePosDic[type];
		}
	}
}
