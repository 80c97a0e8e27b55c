/*
 * Shows the player's and enemy's card thumbnails, names, and attack, defense and speed values.
 * setModel stores both card models, fills the thumbnails and names once, then writes the stats.
 * After that, Update calls UpdateText every frame, so the numbers and their colors follow any
 * change in the models' calculation data. Before setModel is called, both models are null and
 * UpdateText leaves the texts alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserBattleAnimUsersStatusManager : MonoBehaviour {
    [SerializeField]
    private Torrenia.Fc.Test.Thumbnail.Thumbnail _playerThumbnail; // プレイヤーのサムネイル部分
    [SerializeField]
    private Text _playerCardNameText; // プレイヤーのカード名の表示部分
    [SerializeField]
    private Text _playerAttackText; // プレイヤーのアタックの値の表示部分
    [SerializeField]
    private Text _playerDefenseText; // プレイヤーのディフェンスの値の表示部分
    [SerializeField]
    private Text _playerSpeedText; // プレイヤーのスピードの値の表示部分
    [SerializeField]
    private Torrenia.Fc.Test.Thumbnail.Thumbnail _enemyThumbnail; // 敵のサムネイル部分
    [SerializeField]
    private Text _enemyCardNameText; // 敵のカード名の表示部分
    [SerializeField]
    private Text _enemyAttackText; // 敵のアタックの値の表示部分
    [SerializeField]
    private Text _enemyDefenseText; // 敵のディフェンスの値の表示部分
    [SerializeField]
    private Text _enemySpeedText; // 敵のスピードの値の表示部分

    // プレイヤーのデータ
    private UserBattleAnimCardModel _playerModel;
    // 相手のデータ
    private UserBattleAnimCardModel _enemyModel;

    /// <summary>
    /// Update
    /// </summary>
    private void Update() {
        // The null checks in UpdateText make this do nothing until setModel has stored the models.
        this.UpdateText(); // テキスト部分の更新
    }

    /// <summary>
    /// 画面更新のために、データを流し込む
    /// </summary>
    /// <param name="player">プレイヤー</param>
    /// <param name="enemy">相手</param>
    public void setModel(UserBattleAnimCardModel player, UserBattleAnimCardModel enemy) {
        // Both arguments are dereferenced below without checks, so neither may be null.
        this._playerModel = player; // プレイヤーのモデルの初期化
        this._enemyModel = enemy; // 相手のモデルの初期化

        // プレイヤーのサムネイルの更新
        var playerInfo = this._playerModel.SerializeThumbnail();
        // The serialized card data goes into a ThumbnailBaseInfo. The thumbnail control shows it,
        // and its _Card is also passed to the expansion controller.
        Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo playerThumbnail = new Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo();
        playerThumbnail.setUserCardInformation(playerInfo);
        this._playerThumbnail.UpdateContents(playerThumbnail, false);
        this._playerThumbnail.OtherExpansionController.UpdateContentsCard(playerThumbnail._Card);
        // The name is written only here; UpdateText refreshes the stat values and colors but not
        // the name.
        this._playerCardNameText.text = this._playerModel._data.getStatusStr(CardStatusStr.Name);

        // 相手のサムネイルの更新
        var enemyInfo = this._enemyModel.SerializeThumbnail();
        Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo enemyThumbnail = new Torrenia.Fc.Test.Thumbnail.ThumbnailBaseInfo();
        enemyThumbnail.setUserCardInformation(enemyInfo);
        this._enemyThumbnail.UpdateContents(enemyThumbnail, false);
        this._enemyThumbnail.OtherExpansionController.UpdateContentsCard(enemyThumbnail._Card);
        this._enemyCardNameText.text = this._enemyModel._data.getStatusStr(CardStatusStr.Name);

        // ステータステキストの更新
        this.UpdateText();
    }

    /// <summary>
    /// ステータステキストの更新
    /// </summary>
    public void UpdateText() {
        // Each side is checked on its own, so one model can be shown while the other is still
        // null.
        if (this._playerModel != null) {
            this._playerAttackText.text = this._playerModel._calculationData._calculationAttack.ToString();
            // getColor on the same card model picks the color from the current value and the two
            // CardStatus keys passed with it.
            this._playerAttackText.color = this._playerModel.getColor(this._playerModel._calculationData._calculationAttack, CardStatus.CalculationAttack, CardStatus.EquipmentCalculationAttack);

            this._playerDefenseText.text = this._playerModel._calculationData._calculationDefense.ToString();
            this._playerDefenseText.color = this._playerModel.getColor(this._playerModel._calculationData._calculationDefense, CardStatus.CalculationDefault, CardStatus.EquipmentCalculationDefence);

            this._playerSpeedText.text = this._playerModel._calculationData._calculationSpeed.ToString();
            this._playerSpeedText.color = this._playerModel.getColor(this._playerModel._calculationData._calculationSpeed, CardStatus.CalculationSpeed, CardStatus.EquipmentCalculationSpeed);
        }

        // The enemy texts use the enemy model's getColor with the same key pairs as the player's.
        if (this._enemyModel != null) {
            this._enemyAttackText.text = this._enemyModel._calculationData._calculationAttack.ToString();
            this._enemyAttackText.color = _enemyModel.getColor(this._enemyModel._calculationData._calculationAttack, CardStatus.CalculationAttack, CardStatus.EquipmentCalculationAttack);

            this._enemyDefenseText.text = this._enemyModel._calculationData._calculationDefense.ToString();
            this._enemyDefenseText.color = _enemyModel.getColor(this._enemyModel._calculationData._calculationDefense, CardStatus.CalculationDefault, CardStatus.EquipmentCalculationDefence);

            this._enemySpeedText.text = this._enemyModel._calculationData._calculationSpeed.ToString();
            this._enemySpeedText.color = _enemyModel.getColor(this._enemyModel._calculationData._calculationSpeed, CardStatus.CalculationSpeed, CardStatus.EquipmentCalculationSpeed);
        }
    }
}
