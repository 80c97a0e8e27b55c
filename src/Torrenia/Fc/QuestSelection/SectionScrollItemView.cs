/*
 * One row of the quest section list. It shows the section's name, serial number, stamina cost, a
 * New or Clear badge and the drop item thumbnails. Thumbnails are created only as needed, into
 * fixed slots, and are reused when the row shows other content. setModel connects the button once,
 * so a click sends the row's current section to the quest model.
 */
using System;
using System.Collections.Generic;
using Torrenia.Fc.Thumbnail;
using Torrenia.Fc.Test.Thumbnail;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Modules.UI;
using Modules.UI.VirtualScroll;
using Extensions;
namespace Torrenia.Fc.QuestSelection
{
    /// <summary>
    /// クエストセクション情報のViewスクリプト
    /// </summary>
    public class SectionScrollItemView : VirtualScrollItem<QuestSectionInfo>
    {
        [SerializeField]
        Text _QuestNameSerial            = null;
        [SerializeField]
        Text _QuestName                  = null;
        [SerializeField]
        Text _Stamina                    = null;
        [SerializeField]
        Image _NewImage                  = null;
        [SerializeField]
        Image _ClearImage                = null;
        [SerializeField]
        Button _button                   = null;
        /// <summary>
        /// Thumbnail i is placed under ThumbnailRoot[i], so this array needs at least as many
        /// entries as the longest drop list.
        /// </summary>
        [SerializeField]
        GameObject[] ThumbnailRoot       = null;
        [SerializeField]
        private GameObject _ThumbnailPrefab = null;                         // ドロップアイテムの表示に使用するプレハブ

        /// <summary>
        /// Created in Initialize and only grows; extra entries are hidden rather than destroyed.
        /// </summary>
        List<Test.Thumbnail.Thumbnail> dropThumbnails = null; //ドロップアイテムのサムネ

        [SerializeField]
        private float thumbnailSize = 64f;          // ドロップアイテムのサイズ

        QuestModel _questModel;

        private QuestSectionInfo _questInfo;
        
        public void setModel(QuestModel model)
        {
            // Only the first model is kept, so a reused row never adds a second click handler.
            if(_questModel == null)
            {
                _questModel = model;
                _button.OnClickAsObservable().Subscribe(_=>
                {
                    _questModel.changeScene(_questInfo);
                }).AddTo(this);
            }
        }

        public override IObservable<Unit> Initialize()
        {
            // Initialize must run before UpdateContents, because UpdateContents reads this list.
            dropThumbnails = new List<Test.Thumbnail.Thumbnail>();

            return Observable.ReturnUnit();
        }

        protected override void UpdateContents( QuestSectionInfo content )
        {
            _questInfo = content;
            _QuestName.text = _questInfo._stageName;
            _QuestNameSerial.text = _questInfo._serial;
            _Stamina.text = "スタミナ:" + _questInfo._stamina.ToString();

            // Open shows the New badge, New shows neither badge, and Clear shows the Clear badge.
            // Any other value leaves both images as they were.
            switch(_questInfo._status)
            {
                case(int)QuestSectionInfo.StageStatus.Open: //New!表示
                {
                    _NewImage.enabled = true;
                    _ClearImage.enabled = false;
                    break;
                }
                case(int)QuestSectionInfo.StageStatus.New: //新規データ
                {
                    _NewImage.enabled = false;
                    _ClearImage.enabled = false;
                    break;
                }
                case(int)QuestSectionInfo.StageStatus.Clear: //クリア表示
                {
                    _NewImage.enabled = false;
                    _ClearImage.enabled = true;
                    break;
                }
            }
            // ドロップ品のサムネイル生成
            {
                // Creates only the missing thumbnails. For example, with 2 already made and 5
                // drops, indices 2 to 4 are created in slots 2 to 4.
                for (int i = dropThumbnails.Count; i < _questInfo.ThumbnailJsonList.Count; i++)
                {
                    var item = UnityUtility.Instantiate<Test.Thumbnail.Thumbnail>(ThumbnailRoot[i], _ThumbnailPrefab, false);
                    item.SetSize(thumbnailSize, thumbnailSize);
                    dropThumbnails.Add(item);
                }
                // Hides every thumbnail, then shows the first N again below. For example, with 5
                // made and 3 drops, thumbnails 0 to 2 are shown and 3 to 4 stay hidden.
                foreach (var item in dropThumbnails)
                {
                    UnityUtility.SetActive(item.gameObject, false);
                }

                var ix = 0;
                foreach(Dictionary<string, object> json in _questInfo.ThumbnailJsonList)
                {
                    // Each drop entry is parsed into a thumbnail type and id, which become the
                    // ItemInfo shown in the thumbnail at the same index.
                    var thumbnailInfo = new QuestThumbnailInfo();
                    thumbnailInfo.DeSerialize(json);

                    var info = new ItemInfo(thumbnailInfo._ThumbnailType, thumbnailInfo.Id);
                    dropThumbnails[ix].UpdateContents(info, false, false);
                    UnityUtility.SetActive(dropThumbnails[ix].gameObject, true);
                    ix++;
                }
            }
        }
    }
}
