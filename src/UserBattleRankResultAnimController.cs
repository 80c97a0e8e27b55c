/*
 * Relays an animation event: ChangeSpriteEvent fires animationSubject and then
 * animationEndSubject.
 */
using UnityEngine;
using UniRx;

public class UserBattleRankResultAnimController : MonoBehaviour
{
    public Subject<Unit> animationSubject = new Subject<Unit>();

    public Subject<Unit> animationEndSubject = new Subject<Unit>();

    public void ChangeSpriteEvent()
    {
        animationSubject.OnNext(Unit.Default);
        animationEndSubject.OnNext(Unit.Default);
    }

}
