/*
 * runAnimation starts a coroutine that passes setDeadTexture i/60 for i = 1..60, one value per
 * frame, and then sets gameover.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 死亡面板的渐变：逐帧加深遮罩，结束后进入结算。按帧计数，不受时间缩放影响。
/// </summary>
public class UISceneAnimation : MonoBehaviour
{
    private const int FadeFrames = 60;

    public void runAnimation()
    {
        StartCoroutine(fade());
    }

    private IEnumerator fade()
    {
        for (int i = 1; i <= FadeFrames; i++)
        {
            // Yielding before the first step means 1/60 arrives a frame after runAnimation.
            yield return null;
            UIInputControl.getInstance.setDeadTexture((float)i / FadeFrames);
        }
        GameControl.getInstance.GameStatus = GameControl.enGameStatus.gameover;
    }
}
