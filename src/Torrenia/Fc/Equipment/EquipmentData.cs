using System.Collections.Generic;
using Torrenia.Fc.Master;
using Torrenia.Fc.Test.Card;

namespace Torrenia.Fc.Equipment
{
    /// <summary>
    /// A user equipment as a thumbnail shows it: the stored record, its UI state, its master row
    /// and its computed stats.
    /// </summary>
    public class EquipmentData
    {
        public UserEquipmentInformation _UserEquipment { get; private set; }
        public EquipmentVariableData _EquipmentVariableData { get; private set; }
        public EquipmentMasterData _EquipmentMaster { get; private set; }
        public CalculationStatus _CalculationEquipment { get; private set; }

        public EquipmentData(Dictionary<string, object> jsonObj)
        {
            _UserEquipment = new UserEquipmentInformation(jsonObj);
            _EquipmentVariableData = new EquipmentVariableData(_UserEquipment);
            _EquipmentMaster = EquipmentMaster.GetMasterByEquipmentId(_UserEquipment._EquipmentId);
            _CalculationEquipment = new CalculationStatus(new Fc.Card.CardInfo(jsonObj, Fc.Thumbnail.ThumbnailType.Equipment));
        }
    }
}
