/*
 * Runs the stage boss intro. setStageBossInfoModel must supply data before init runs. When that
 * data's flag is set, init may play a warning, then passes the name and message to
 * QuestSerifManager, loads the boss, silhouette and background images, fills the name and HP text,
 * switches BGM, and finally shows the boss object and enables its Animator. changeScene later
 * writes the stage ID saved by init to the cache and starts the boss scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 
public class StageBossManager : SingletonMonoBehaviour<StageBossManager>
{
    [SerializeField] private GameObject _stageBossObj;
    [SerializeField] private GameObject _stageBossAlternative;
    [SerializeField] private Text _stageBossName;
    [SerializeField] private Text _hpText;
    [SerializeField] private Text _stagebossname;
    [SerializeField] private Text _stagebossserif;
	[SerializeField] private GameObject _warning   = null;

   	// ボスバトル終了の理由
    public enum LoseType
    {
        // アドベント限界生産クエスト
        AdventProductionQuestAnim = 0,
        // クエストに戻る
        ReturnQuestAnim = 2,
    }

    private Animator _stageAnimtor;
    private readonly string ANIMATOR_SET_BOOL_NAME = "isFirst";
    private Texture2D _bossImage;
    private Texture2D _silhouetteBossImage;
    private GetStageBossInfoModel _getStageBossInfoModel;
    private int _stageId;
    
	void Start()
    {
        // Caches the Animator that init toggles at its end, so init must not finish before Start
        // has run.
        _stageAnimtor = _stageBossObj.GetComponent<Animator>();
    }
    
    public void setStageBossInfoModel(GetStageBossInfoModel model)
    {
        _getStageBossInfoModel = model;
    }

    /// <summary>
    /// ステージボス情報
    /// </summary>
    public IEnumerator init(bool isStageClear, int stageId = 0)
    {
        // _stageId is 0 when the caller omits the argument, and changeScene writes it to the cache
        // unchanged.
        _stageId = stageId;
         bool isActive = false;
        
        // A null model or a cleared flag skips this whole block, so the boss object is hidden and
        // its Animator disabled.
        if(isStageBossInfo()) {
           if(isStageClear) {
               // ワーニング表示
               SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE();
               SingletonMonoBehaviour<SoundManager>.Instance.playLoopSE(DefsSound.LoopSE.se_037);
        		_warning.SetActive(true);
               // The warning loop sound plays for 1.35 seconds before it is stopped and the
               // warning is hidden.
               yield return new WaitForSeconds(1.35f);
               SingletonMonoBehaviour<SoundManager>.Instance.stopLoopSE();
               // ワーニングを非表示
               _warning.SetActive(false);
           }
           
           SingletonMonoBehaviour<QuestSerifManager>.Instance.SetSerifName(_stagebossname, _stagebossserif);
		   SingletonMonoBehaviour<QuestSerifManager>.Instance.initNameSerifText(_getStageBossInfoModel._name, _getStageBossInfoModel._msg);
           

           // The texture loads run one after another; this callback stores the boss image that
           // setBossImg reads below.
           yield return StartCoroutine(ResourceManager.loadTexture(_getStageBossInfoModel._boss_img, (Texture2D texture) => {
               _bossImage = texture;
           }));

            yield return StartCoroutine(ResourceManager.loadTexture(_getStageBossInfoModel._boss_silhouette, (Texture2D texture) => {
               _silhouetteBossImage = texture;
           }));

            // 背景リソース読み込み
            yield return StartCoroutine(SingletonMonoBehaviour<QuestBgManager>.Instance.loadBG(_getStageBossInfoModel._bg_img));
            
           setBossImg();
           _stageBossName.text = _getStageBossInfoModel._name;
           _hpText.text = _getStageBossInfoModel._hp.ToString();
           
           // サウンド演出　
           SingletonMonoBehaviour<SoundManager>.Instance.changeBGM(DefsSound.BGM.BGM04);
           
           isActive = true;
       }

       _stageBossObj.SetActive(isActive);

		// When the boss is not shown, QuestSerifManager is reset instead of receiving boss text.
		if (_stageBossObj.activeSelf == false) {
			SingletonMonoBehaviour<QuestSerifManager>.Instance.Init();
		}

       _stageAnimtor.enabled = isActive;
    }
    
    private bool isStageBossInfo()
    {
        return _getStageBossInfoModel != null ? _getStageBossInfoModel._stageBossInfoFlg : false;
    }

    public bool isStageBoss()
    {
        // Returns the same flag as isStageBossInfo, and false when no model has been set.
        return _getStageBossInfoModel != null ? _getStageBossInfoModel._stageBossInfoFlg : false;
    }
    
    private void setBossImg()
    {
        // The sprite covers the whole texture, so a 512×256 image gives Rect(0, 0, 512, 256), and
        // its pivot is the bottom-left corner (Vector2.zero).
        _stageBossObj.GetComponent<Image>().sprite = Sprite.Create(_bossImage, new Rect(0, 0, _bossImage.width, _bossImage.height), Vector2.zero);
    }
    
    public void changeScene()
    {
        if(isStageBossInfo()) {
            Cache.getInstance().set(DefsCache.QuestAnim.SELECT_STAGE_BATTLE_ID, _stageId);
		    // The raid ID is zeroed because RaidResult skips its result request when that ID is 0.
		    Cache.getInstance().set(DefsCache.QuestAnim.SELECT_RAID_BATTLE_ID, 0);
            SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.BossAnim);
        }
    }

   public void backQuest()
    {
        SingletonMonoBehaviour<SceneManager>.Instance.pushScene(SceneManager.Scenes.Quest);
    }
    
    private IEnumerator waitEndAnim()
    {
        // After half a second, the alternative boss object is shown and the main menu slides in.
        yield return new WaitForSeconds(0.5f);
        _stageBossAlternative.SetActive(true);
        SingletonMonoBehaviour<SceneManager>.Instance.slideInMainMenu (true, false);
    }

    public void endAnim()
    {
        StartCoroutine(waitEndAnim());
    }
}
