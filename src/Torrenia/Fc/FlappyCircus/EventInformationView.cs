/*
 * Shows the player's event standing as either a total-score panel or a high-score panel, with two
 * tab buttons to switch between them. Initialize hands the shared model to both panels, wires the
 * tabs and subscribes to the model's event-data update. Tab visibility is decided only when that
 * update fires in SetInformationStatus, so the model must be fetched after Initialize for anything
 * here to change.
 */
using System;
using UniRx;
using UniRx.Triggers;
using Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Torrenia.Fc.FlappyCircus
{
    public class EventInformationView : MonoBehaviour
    {
        [SerializeField] EventInformationViewItem totalRankingItem;
        [SerializeField] EventInformationViewItem hiScoreRankingItem;
        [SerializeField] ButtonExtension totalTabButton;
        [SerializeField] ButtonExtension hiScoreTabButton;
        FlappyEventTopModel model;

        public IObservable<Unit> Initialize(FlappyEventTopModel model)
        {
            this.model = model;
            totalRankingItem.Initialize(model, false);
            hiScoreRankingItem.Initialize(model, true);
            totalTabButton.Button.OnClickAsObservable()
                .Subscribe(_ =>
                {                
                    EnableView(true);
                })
                .AddTo(this);            
            hiScoreTabButton.Button.OnClickAsObservable()
                .Subscribe(_ =>
                {                
                    EnableView(false);
                })
                .AddTo(this);
            
           model.OnUpdateEventDataAsObservable()
            .Subscribe(_ => 
            {
                SetInformationStatus();
            })
            .AddTo(this);
            
            return Observable.ReturnUnit();
        }

        void SetInformationStatus()
        {
            // Tabs appear only when both rankings apply, and then the total panel is selected
            // first. With one flag or neither, the tabs are hidden and each panel follows its own
            // flag, so both panels can end up hidden.
            if (model.IsRanking && model.IsHiScoreRanking)
            {
                totalTabButton.SetActive(true);
                hiScoreTabButton.SetActive(true);
                EnableView(true);
            }
            else
            {
                totalTabButton.SetActive(false);
                hiScoreTabButton.SetActive(false);
                totalRankingItem.SetActive(model.IsRanking);
                hiScoreRankingItem.SetActive(model.IsHiScoreRanking);
            }
        }
        
        void EnableView(bool isEnable)
        {
            // The selected tab's button is made non-clickable and the other tab's button
            // clickable. For example, EnableView(true) shows the total panel, disables the total
            // tab and enables the high-score tab.
            totalTabButton.Button.interactable = !isEnable;
            totalRankingItem.SetActive(isEnable);
            hiScoreTabButton.Button.interactable = isEnable;
            hiScoreRankingItem.SetActive(!isEnable);
        }
    }
}
