/*
 * Splits the home screen setup among its parts: it sets the background for the facilities model's
 * selected group, passes the home and chat models to the information view, and passes the
 * facilities model to the facility group view.
 */
using UnityEngine;
using UnityEngine.UI;

using Torrenia.Fc.Chat;

namespace Torrenia.Fc.Circle
{
/// <summary>
/// サークルホーム画面のビュー.
/// </summary>
public class CircleHomeView : MonoBehaviour
{
// ----------------------------------
// SerializeField values.
// ----------------------------------
    [SerializeField]
    private CircleHomeInformationView _informationView;

    [SerializeField]
    private CircleFacilityGroup circleFacilityGroup;

    [SerializeField]
    private Image background;

// ----------------------------------
// Player methods.
// ----------------------------------
    public void initialize(CircleHomeModel homeModel, CircleFacilitiesModel facilitiesModel, ChatFunctionModel chatModel)
    {
        background.sprite = CommonObject.Instance._CircleAssetBundleManager.getBgSprite(facilitiesModel._SelectGroupId);
        _informationView.initialize(homeModel,chatModel);
        circleFacilityGroup.initialize(facilitiesModel);
    }
}

} // namespace Torrenia.Fc.Circle {
