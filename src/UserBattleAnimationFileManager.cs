/*
 * Maps each AnimationList value to its Resources path under DebugUserBattleAnim; getAnimationPath
 * returns null for any value missing from the table.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserBattleAnimationFileManager
{
    public enum AnimationList
    {
        Test1,
        Test2,
        Test3
    }

    static private readonly Dictionary<AnimationList, string> _pathList = new Dictionary<AnimationList, string>()
    {
        {AnimationList.Test1, "DebugUserBattleAnim/DebugUserBattleAnim"},
        {AnimationList.Test2, "DebugUserBattleAnim/DebugUserBattleAnim2"},
        {AnimationList.Test3, "DebugUserBattleAnim/DebugUserBattleAnim3"}

    };

    static public string getAnimationPath(AnimationList key)
    {
        if (!_pathList.ContainsKey(key))
        {
            return null;
        }

        return _pathList[key];
    }
}
