/*
 * One row of the character select scroll list. Initialize creates one select button per parent
 * slot. UpdateContents shows the characters of one group and hides the unused buttons. OnDestroy
 * destroys the created buttons.
 */
using Modules.UI;
using UniRx;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Torrenia.Fc.ScenarioCharacter
{
    public class ScenarioCharacterScrollItemView : VirtualScrollItem<ScenarioCharacterSelectInfoList> 
    {
        [SerializeField]
        private List<RectTransform>             _parentList     = null;
        [SerializeField]
        private GameObject                      _prefab         = null;

        private ScenarioCharacterSelectInfoList    _infoList       = null;
        private ScenarioCharacterModel          _model          = null;
        private List<ScenarioCharacterSelectButtonView>    _selectButtonList = new List<ScenarioCharacterSelectButtonView>();   // キャラの生成したプレハブの詳細

        public void setModel(ScenarioCharacterModel model)
        {
            // Only the first model is kept.
            if ( _model == null )
            {
                _model = model;
            }
        }


        public override IObservable<Unit> Initialize() 
        {
            // Each button is given whatever _model holds when this runs, so setModel must be
            // called before Initialize for the buttons to get the model.
            return Observable.FromCoroutine(() => createSelectButtonList()); // キャラの要素生成
        }

        protected override void UpdateContents( ScenarioCharacterSelectInfoList content )
        {
            _infoList = content;
            UpdateViews();
        }

        private void UpdateViews()
        {
            if ( _infoList != null )
            {
                // Buttons are indexed by info position, so a group must not have more entries than
                // there are parent slots.
                for ( var i = 0; _infoList._getInfoList.Length > i; i++ )
                {
                    _selectButtonList[i].UpdateView(_infoList._getInfoList[i]);
                }

                // For example, with 3 slots and 1 character, button 0 is shown and buttons 1 and 2
                // are hidden.
                for( var i = 0; _selectButtonList.Count > i; i ++)
                {
                    if ( _infoList._getInfoList.Length > i )
                    {
                        // Calls SetActive only when the button is actually hidden.
                        if ( !_selectButtonList[i].gameObject.activeSelf )
                        {
                            _selectButtonList[i].gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        _selectButtonList[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        public IEnumerator createSelectButtonList()
        {
            int count = 0;
            while (_parentList.Count > count)
            {
                var tmp = Instantiate(_prefab);
                // SetParent with false keeps the prefab's local layout instead of its world
                // position.
                tmp.GetComponent<RectTransform>().SetParent(_parentList[count].transform, false);
                var selectButtonView = tmp.GetComponent<ScenarioCharacterSelectButtonView>();
                selectButtonView.setModel(_model);

                _selectButtonList.Add(selectButtonView);

                count++;
            }

            // All buttons are created in the same frame, before this single yield.
            yield return null;
        }

        void OnDestroy()
        {
            foreach ( var selectButtonView in _selectButtonList ) 
            {
                // The created buttons are destroyed together with the row.
                Destroy(selectButtonView.gameObject);
            }
        }
    }
}
