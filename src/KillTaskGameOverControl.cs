/*
 * Runs the normal result animation, then on a win (type 1) adds this level's protect number to the
 * kill-task total.
 */
using UnityEngine;

/// <summary>
/// 杀戮任务的结算面板：同普通结算，胜利时本关目标数计入杀戮任务总数。
/// </summary>
public class KillTaskGameOverControl : GameOverControl
{
    public override void GameOverAnimationRun(int type)
    {
        // mapSuc 先记下本关完成，addKillTaskToTal 才能推进杀戮等级
        base.GameOverAnimationRun(type);
        if (type == 1)
        {
            PlayerData.Instance.addKillTaskToTal(PlayerData.Instance.getProtectNum());
        }
    }
}
