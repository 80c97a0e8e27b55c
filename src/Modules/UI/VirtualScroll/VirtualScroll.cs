using System;
using System.Collections.Generic;
using Extensions;
using UniRx;
using UnityEngine;

namespace Modules.UI.VirtualScroll {
	/// <summary>
	/// A scroll list of the subclass's Contents: one item made from the prefab under the scroll's content for each
	/// entry, laid one after another in the scroll's direction, each given its entry's data on every update.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public abstract class VirtualScroll<T> : MonoBehaviour {
		[SerializeField]
		private RectTransform content;
		[SerializeField]
		private RectTransform itemPrefab;
		[SerializeField]
		private Direction direction;

		private readonly List<GameObject> listItems = new List<GameObject>();
		private readonly Subject<GameObject> onCreateItem = new Subject<GameObject>();

		protected abstract T[] Contents { get; }

		/// <summary>The items made so far, in row order.</summary>
		protected GameObject[] ListItems {
			get { return listItems.ToArray(); }
		}

		/// <summary>Emits each item as it is made, after its Index is set and before it is initialized.</summary>
		public IObservable<GameObject> OnCreateItemAsObservable() {
			return onCreateItem;
		}

		/// <summary>
		/// Makes the items the contents need anew, initializes them, then fills them; the items made before are the
		/// caller's, which destroys them before it sets up again (FriendList.cs:196).
		/// </summary>
		public IObservable<Unit> SetupContents() {
			listItems.Clear();
			return UpdateContents();
		}

		/// <summary>
		/// Re-reads Contents: makes (and initializes) the items that are missing (a caller may have destroyed some),
		/// fills one item per entry and hides the items left over.
		/// </summary>
		public IObservable<Unit> UpdateContents() {
			var contents = Contents ?? new T[0];
			listItems.RemoveAll(item => item == null);
			var created = new List<IObservable<Unit>>();
			while (listItems.Count < contents.Length) {
				var item = UnityUtility.Instantiate(content.gameObject, itemPrefab.gameObject);
				var itemView = item.GetComponent<VirtualScrollItem<T>>();
				itemView.Index = listItems.Count;
				item.GetComponent<RectTransform>().anchoredPosition = ItemStep() * listItems.Count;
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
					var length = ItemStep() * contents.Length;
					content.sizeDelta = direction == Direction.Vertical
						? new Vector2(content.sizeDelta.x, -length.y)
						: new Vector2(length.x, content.sizeDelta.y);
				});
		}

		/// <summary>Moves the content so that the item of the row stands in the middle of the scroll.</summary>
		public void CenterToItem(int index) {
			var viewSize = GetComponent<RectTransform>().rect.size;
			var itemSize = itemPrefab.rect.size;
			var position = -(ItemStep() * index);
			content.anchoredPosition = direction == Direction.Vertical
				? new Vector2(content.anchoredPosition.x, position.y - (viewSize.y - itemSize.y) / 2f)
				: new Vector2(position.x + (viewSize.x - itemSize.x) / 2f, content.anchoredPosition.y);
		}

		// The offset from one item to the next: down for a vertical scroll, right for a horizontal one.
		private Vector2 ItemStep() {
			var itemSize = itemPrefab.rect.size;
			return direction == Direction.Vertical ? new Vector2(0f, -itemSize.y) : new Vector2(itemSize.x, 0f);
		}
	}
}
