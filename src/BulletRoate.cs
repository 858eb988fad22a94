/*
 * Spins its object 2 degrees about its local z axis each frame, only while the game status is
 * play.
 */
using UnityEngine;

public class BulletRoate : MonoBehaviour
{
    private Transform selfTransform;

    void Start()
    {
	selfTransform=transform;
    }

    /// <summary>
    /// update执行
    /// </summary>
    void Update()
    {
        if (GameControl.getInstance.GameStatus != GameControl.enGameStatus.play) return;
        selfTransform.Rotate(0, 0, 2);
    }
}
