/*
 * Fills the profile tab's texts from a card detail model, adding units and labels to the raw
 * values.
 */
using UnityEngine;
using UnityEngine.UI;

public class BookProfileDetailView : MonoBehaviour {

    [SerializeField]
    private Text _name;
    [SerializeField]
    private Text _style;
    [SerializeField]
    private Text _height;
    [SerializeField]
    private Text _weight;
    [SerializeField]
    private Text _threeSize;
    [SerializeField]
    private Text _favorite;
    [SerializeField]
    private Text _personality;
    [SerializeField]
    private Text _clubName;

    [SerializeField]
    private Transform _parent;

    public void SetData(CardBookDetailModel model) {
        // The name and its reading are joined as "name(reading)".
        _name.text = model._name + "(" + model._name_yomi + ")";
        _style.text = CardElement.getElement(model._element);
        _height.text = model._height + "cm";
        _weight.text = model._weight + "kg";
        // Three sizes of 80, 58 and 82 show as "B80  W58  H82", with two spaces between the parts.
        _threeSize.text = "B" + model._3size_b + "  W" + model._3size_w + "  H" + model._3size_h;
        _favorite.text = model._favorite;
        _personality.text = model._personality;
        _clubName.text = model._club_name;
    }
}
