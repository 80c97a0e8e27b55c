/*
 * Holds the boot info returned by the common boot API: the asset bundle URL groups, an invite-view
 * flag, the boot version, a review version string and the ids of simple tutorials. CommonBoot
 * reads these after firstApi deserializes the response.
 */
using System.Collections.Generic;

public class CommonBootInfoModel : Model
{
    public CommonBootInfoAssetBundleModel _assetBundle { get; private set; }
    public int _isInviteView { get; private set; }
    public int _bootVer { get; private set; }
	public string _review_version { get; private set; }
	public List<int> _simpleTutorialIdList { get; private set; }

    /// <summary>
    /// With a null jsonObj nothing is set, so _assetBundle and _simpleTutorialIdList stay null and
    /// the integers stay 0.
    /// </summary>
    public override void DeSerialize(Dictionary<string, object> jsonObj)
    {
        if (jsonObj != null)
        {
            this._assetBundle = new CommonBootInfoAssetBundleModel();
            this._assetBundle.DeSerialize(JsonObject.GetJsonDicForKey(jsonObj, DefsJsonKey.CommonBootInfo.ASSET_BUNDLE));

            this._isInviteView = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CommonBootInfo.IS_INVITE_VIEW);
            this._bootVer = JsonObject.GetIntegerForKey(jsonObj, DefsJsonKey.CommonBootInfo.BOOT_VER);
			this._review_version = JsonObject.GetStringForKey(jsonObj, DefsJsonKey.CommonBootInfo.REVIEW_VERSION);
			this._simpleTutorialIdList = JsonObject.GetListIntegerJsonDicForKey(jsonObj, DefsJsonKey.CommonBootInfo.SIMPLE_TUTORIAL_ID_LIST);
        }
    }

    public override Dictionary<string, object> Serialize()
    {
        return null;
    }
}
