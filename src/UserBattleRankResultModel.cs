/*
 * Holds the before and after rank values for the result screen, plus the reactive values observers
 * read. Deserialize must run first, because it loads the atlas sprites and creates the three
 * reactive properties from the before values. RankUp, RankDown and SetPoint then overwrite those
 * properties as the animation moves from the old rank to the new one.
 */
using UnityEngine;
using UniRx;

public class UserBattleRankResultModel
{
    //前の順位のポイント
    public int before_rank_pt { get; private set; }
    //次のランクまでに必要なポイント
    public int before_need_pt{ get; private set; }
    //加算されたポイント
    public int add_rank_pt{ get; private set; }
    //加算後のポイント
    public int after_need_pt{ get; private set; }
    //前のランク
    public int before_rank{ get; private set; }
    //次のランク
    public int after_rank{ get; private set; }

    public string card_img_path { get; private set; }

    /// <summary>
    /// ATTLAS_PATH
    /// </summary>
    private readonly string atlasPath = "Atlas/UserBattleAtlas";

    //マックスランク
    private readonly int maxRank = 16;

    /// <summary>
    /// ランクポイントIDRb
    /// </summary>
    public ReactiveProperty<int> viewRankPoint { get; private set; }

    /// <summary>
    /// 次のランクまでR_ポイントRb
    /// </summary>
    public ReactiveProperty<int> viewNextRankPoint { get; private set; }

    /// <summary>
    /// ランクID
    /// </summary>
    public ReactiveProperty<int> viewRank { get; private set; }

    /// <summary>
    /// ANIMATIONアニメーション管理
    /// </summary>
    public bool isAnimation { get; set; }
    
    /// <summary>
    /// ポイント増減のアニメーション管理
    /// </summary>
    public bool isRankUp {
        get {
            // Zero added points count as a rise, so only a negative add_rank_pt selects the
            // decrease animation.
            return add_rank_pt >= 0 ? true : false;
        }
    }
    /// <summary>
    /// ランク最大
    /// </summary>
    public bool isRankMax
    {
        get
        {
            // A zero point requirement for the next rank is read as the top rank.
            return before_need_pt == 0 ? true : false;
        }
    }

    /// <summary>
    /// スプライト配列
    /// </summary>
    /// <value>The sprite arr.</value>
    public Sprite[] spriteArr { get; set; }
    public Sprite charaSprite { get; set; }

    public Subject<Unit> screanButtonSubJect = new Subject<Unit>();
    public Subject<Unit> pointUpSubJect = new Subject<Unit>();
    public Subject<Unit> RanKUpAnimationSubJect = new Subject<Unit>();
    /// <summary>
    /// Deserialize
    /// </summary>
    public void Deserialize()
    {
        // The atlas sprites and reactive properties exist only after this call; until then the
        // three properties are null.
        spriteArr = Resources.LoadAll<Sprite>(atlasPath);
        viewRankPoint = new ReactiveProperty<int>(before_rank_pt);
        viewNextRankPoint = new ReactiveProperty<int>(before_need_pt);
        viewRank = new ReactiveProperty<int>(before_rank);
    }

    /// <summary>
    /// ランクアップアニメーション用
    /// </summary>
    public void RankUp()
    {
        
        // ランクを格納
        viewRank.Value = after_rank;

        // On reaching rank 16, before_need_pt is cleared, so isRankMax reads true from then on.
        if (after_rank == maxRank)
        {
            viewNextRankPoint.Value = after_need_pt;
            //次のランクアップ用処理前にリセットしておく
            before_need_pt = 0;
            return;
        }

        viewNextRankPoint.Value = after_need_pt;
    }

    /// <summary>
    /// ランクダウンアニメーション用
    /// </summary>
    public void RankDown()
    {
        // ランクを格納
        viewRank.Value = after_rank;
        viewNextRankPoint.Value = after_need_pt;
        after_need_pt = -10;
    }

    /// <summary>
    /// Sets the displayed point total directly; subscribers to viewRankPoint receive each value.
    /// </summary>
    public void SetPoint(int num)
    {
        //更新
        viewRankPoint.Value = num;
    }
}
