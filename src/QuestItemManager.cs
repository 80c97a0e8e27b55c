/*
 * Shows the got-item pop for a card, a regular item or the coin item, plays the matching SE and
 * remembers that object's Animator. The fade and sale methods drive whichever Animator the last
 * create call stored, so a create call must come before them.
 */
using UnityEngine;

using UnityEngine.UI;

using Modules.Effect;

public class QuestItemManager : SingletonMonoBehaviour<QuestItemManager> {

    [SerializeField]
    private GameObject _itemCardNode;
    [SerializeField]
    private GameObject _createItemObj;
    [SerializeField]
    private GameObject _createCardItemObj;

    [SerializeField]
    private GameObject _createitemGoldObj;

    [SerializeField]
    private Image _itemImage;
    [SerializeField]
    private Text _itemNum;
    [SerializeField]
    private Text _itemGoldNum;

    private GameObject _itemCardObj;
    private GameObject _itemObj;

    private Animator _itemAnimator;


    public void createCardItemImg(int _itemCardID)
    {
        // カードは演出SEが異なる
        SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_024);

        _createCardItemObj.SetActive(true);
        _itemAnimator = _createCardItemObj.GetComponent<Animator>();
    }

    public void createItemImg(int _itemId, int itemNum)
    {
        var iconSpriteName = ItemModel.getItemIconName(_itemId);


        // Any icon name other than this literal takes the regular item path with se_007; only the
        // equal case adds itemNum to the scene manager's money and blanks both number labels.
        if (iconSpriteName != "0004")
        {
            SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_007);


            _createItemObj.SetActive(true);
            _itemAnimator = _createItemObj.GetComponent<Animator>();

            _itemImage.sprite = ItemAssetBundleManager.getSprite(_itemId, ItemAssetBundleManager.ThumbnailType.Default);

        }
        else
        {
            // コインは演出SEが異なる
            SingletonMonoBehaviour<SoundManager>.Instance.playSE(DefsSound.SE.se_024);

            _createitemGoldObj.SetActive(true);
            _itemAnimator = _createitemGoldObj.GetComponent<Animator>();

            _itemImage.sprite = ItemAssetBundleManager.getSprite(_itemId, ItemAssetBundleManager.ThumbnailType.Default);

            // CMD画面に遷移したさいにSリールが消滅してしまうため、名所は行わないが数字を保持する処理を行う。
            SingletonMonoBehaviour<SceneManager>.Instance._MoneyPoint += itemNum;

            // 要素もにセットしない
            _itemGoldNum.text = string.Empty;
            _itemNum.text = string.Empty;
        }
    }

    public void itemFadeIn()
    {
        // Writing both bools each time keeps FadeIn and FadeOut opposite.
        _itemAnimator.SetBool("FadeOut", false);
        _itemAnimator.SetBool("FadeIn", true);

    }

    public void itemFadeOut()
    {
        _itemAnimator.SetBool("FadeOut", true);
        _itemAnimator.SetBool("FadeIn", false);
    }

    public void saleCardItem()
    {
        _itemAnimator.SetBool("FadeOut", false);
        // FadeIn is left as it was; only FadeOut is cleared and SaleItem set.
        _itemAnimator.SetBool("SaleItem", true);
    }
}
