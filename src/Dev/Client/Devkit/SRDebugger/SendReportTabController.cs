/*
 * Adds a report-sending sheet to an SRDebugger tab, and the tab always reports itself enabled. On
 * Start, the sheet prefab is instantiated under the container, passed through SetLayer with this
 * object, and initialized.
 */
using Extensions;
using Modules.Devkit.Diagnosis.SRDebugger;
using SRDebugger.UI.Other;
using SRF;
using UnityEngine;
namespace Dev.Client.Devkit.SRDebugger
{
    public class SendReportTabController : SRMonoBehaviourEx, IEnableTab
    {
        [SerializeField] public GameObject sendReportSheetPrefab;
        [SerializeField] public GameObject container;
        

        public bool IsEnabled { get { return true; } }

        private SendReportSheetController sendReportSheet;

        protected override void Start()
        {
            base.Start();

            sendReportSheet = container.Instantiate<SendReportSheetController>(sendReportSheetPrefab, false);
            this.gameObject.SetLayer(sendReportSheet.gameObject, true);
            sendReportSheet.Initialize();
        }
    }
}
