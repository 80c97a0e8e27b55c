/*
 * Wraps a UI Dropdown so callers can replace its option texts, size its template to a number of
 * rows, set the selection and listen for selection changes. Awake forwards each value change to a
 * subject that OnUpdateSelection creates on first request, so changes made before anyone asks are
 * dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Extensions;
using UniRx;

namespace Torrenia.Fc
{
    public class DropdownExtension : MonoBehaviour
    {
        [SerializeField]
        private Dropdown dropdown;
        [SerializeField]
        private RectTransform dropdownItemRt;

        private Subject<int> onUpdateSelection;

        public List<Dropdown.OptionData> GetOptions
        {
            get
            {
                return dropdown.options;
            }
        }

        // Use this for initialization
        void Awake()
        {
            // Polled once per frame, so values set by Selection are reported too, and only the
            // last of several changes within one frame is reported.
            dropdown.ObserveEveryValueChanged(x => x.value).Subscribe(x =>
            {
                if(onUpdateSelection != null)
                {
                    onUpdateSelection.OnNext(x);
                }
            }).AddTo(this);
        }

        public void SetDropdownCount(int count)
        {
            var templateRt = dropdown.template;
            templateRt.SetHeight(dropdownItemRt.GetHeight() * count);
        }

        public void UpdateContents(string[] contents)
        {
            dropdown.options.Clear();
            foreach (var content in contents)
            {
                dropdown.options.Add(new Dropdown.OptionData(content));
            }
            dropdown.RefreshShownValue();
        }

        /// <summary>
        /// 対象のアイテムを選択
        /// </summary>
        public void Selection(int target)
        {
            dropdown.value = target;
        }

        public IObservable<int> OnUpdateSelection()
        {
            return onUpdateSelection ?? (onUpdateSelection = new Subject<int>());
        }
    }
}
