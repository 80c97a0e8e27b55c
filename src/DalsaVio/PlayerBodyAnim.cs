/*
 * Names player body animations; values follow implicitly from CountDown at 0, so FlyIdle is 1.
 */
namespace DalsaVio
{
    //==============================================================================
    /** プレイヤーの胴体アニメーションの種類
     */
    internal enum PlayerBodyAnim
    {
        CountDown = 0,
        FlyIdle,
        Collapse,
        BendBack,
    }
}
