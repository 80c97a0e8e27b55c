/*
 * Field object that reports its obstacle kind, for damage handling.
 */
using UnityEngine;

namespace Torrenia.Fc.FlappyCircus
{
	public abstract class ObstacleObject : FieldObject
	{
		public enum Type
		{
			Pillar,
		}

		public abstract Type ObstacleType { get; }
	}
}
