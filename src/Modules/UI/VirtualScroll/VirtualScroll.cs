using System;
using System.Collections.Generic;
using System.Linq;
using Extensions;
using UniRx;
using UnityEngine;

namespace Modules.UI.VirtualScroll {
	/// <summary>
	/// A scroll list of the subclass's Contents: one item made from the prefab under the scroll's content for each
	/// entry, each given its entry's data on every update.
	/// </summary>
	public abstract class VirtualScroll<T> : MonoBehaviour {
		[SerializeField]
		private GameObject content;
		[SerializeField]
		private GameObject itemPrefab;

		private readonly List<GameObject> listItems = new List<GameObject>();
		private readonly Subject<GameObject> onCreateItem = new Subject<GameObject>();

		protected abstract T[] Contents { get; }

		/// <summary>The items made so far, in row order.</summary>
		protected IEnumerable<GameObject> ListItems {
			get { return listItems; }
		}

		/// <summary>Emits each item as it is made, after its Index is set and before it is initialized.</summary>
		public IObservable<GameObject> OnCreateItemAsObservable() {
			return onCreateItem;
		}

		/// <summary>Makes the items the contents need, initializes them, then fills them.</summary>
		public IObservable<Unit> SetupContents() {
			return UpdateContents();
		}

		/// <summary>
		/// Re-reads Contents: makes (and initializes) the items that are missing, fills one item per entry and
		/// hides the items left over.
		/// </summary>
		public IObservable<Unit> UpdateContents() {
			var contents = Contents ?? new T[0];
			var created = new List<IObservable<Unit>>();
			while (listItems.Count < contents.Length) {
				var item = UnityUtility.Instantiate(content, itemPrefab);
				var itemView = item.GetComponent<VirtualScrollItem<T>>();
				itemView.Index = listItems.Count;
				listItems.Add(item);
				onCreateItem.OnNext(item);
				created.Add(itemView.Initialize());
			}
			return (created.Count == 0 ? Observable.ReturnUnit() : Observable.WhenAll(created.ToArray()).AsUnitObservable())
				.Do(_ => {
					for (var i = 0; i < listItems.Count; i++) {
						var active = i < contents.Length;
						listItems[i].SetActive(active);
						if (active) {
							listItems[i].GetComponent<VirtualScrollItem<T>>().SetContents(contents[i]);
						}
					}
				});
		}
	}
}
