/*
 * Base for field items that scroll past the flight area: each keeps whether it is in the area and
 * raises an event on entering and on leaving. Managers subscribe to these events, for example to
 * return pooled items. Initialize must run before UpdateObject, which reads the model's area.
 */
using System;
using UniRx;
using UnityEngine;

namespace Torrenia.Fc.FlappyCircus
{
	public abstract class FieldObject : MonoBehaviour
	{
		public bool InArea { get; private set; } // エリア内かどうか
		
		private Subject<Unit> onEnterArea;

		private Subject<Unit> onRemoveArea;

		protected FlightTrainingModel model;
		
		public virtual void Initialize(FlightTrainingModel model)
		{
			this.model = model;
			this.InArea = false;
		}

		/// <summary>
		/// Both edges use a margin of 30% of the area width. With xMin 0 and width 10, an object
		/// enters once x &lt; 13 and leaves once x &lt; -3. Both checks run in one call, so an
		/// object already below -3 enters and leaves at once.
		/// </summary>
		public virtual void UpdateObject()
		{
			var rect = this.model.FlightAreaRect;
			var pos = this.transform.position;
			
			// 次に入ってくる人がいるので少し前で出す
			if (!this.InArea && pos.x < rect.xMax + rect.width * 0.3f)
			{
				this.EnterArea();
			}

			if (this.InArea && pos.x < rect.xMin - rect.width * 0.3f)
			{
				this.RemoveArea();
			}
		}

		/// <summary>
		/// The subjects are created lazily, so events raised before anyone subscribes are dropped.
		/// InArea changes only after OnNext, so subscribers still read the old value.
		/// </summary>
		private void EnterArea()
		{
			if (this.onEnterArea != null)
			{
				this.onEnterArea.OnNext(Unit.Default);
			}
			this.InArea = true;
		}
		
		private void RemoveArea()
		{
			if (this.onRemoveArea != null)
			{
				this.onRemoveArea.OnNext(Unit.Default);
			}
			this.InArea = false;
		}
		
		public IObservable<Unit> OnEnterAreaAsObservable()
		{
			return this.onEnterArea ?? (onEnterArea = new Subject<Unit>());
		}
		
		public IObservable<Unit> OnRemoveAreaAsObservable()
		{
			return this.onRemoveArea ?? (onRemoveArea = new Subject<Unit>());
		}

		public abstract bool CheckPlayerUnitCollision(PlayerUnit playerUnit);
	}
}
