using System;
using UniRx;
using UnityEngine;

namespace Modules.UI
{
	/// <summary>
	/// An item of a VirtualScroll: Initialize runs once when it is made, UpdateContents each time it is given its
	/// row's data.
	/// </summary>
	public abstract class VirtualScrollItem<T> : MonoBehaviour
	{
		/// <summary>The row this item shows.</summary>
		public int Index { get; internal set; }

		/// <summary>Runs once when the item is made; the scroll fills it once this has emitted.</summary>
		public virtual IObservable<Unit> Initialize()
		{
			return Observable.ReturnUnit();
		}

		protected abstract void UpdateContents(T content);

		internal void SetContents(T content)
		{
			UpdateContents(content);
		}
	}
}
