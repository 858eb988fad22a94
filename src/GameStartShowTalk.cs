/*
 * Setting m_obj stores the transform and copies its GameObject's name into the name label at once.
 */
using UnityEngine;

/// <summary>
/// 开场面板上的目标介绍：显示开场镜头对准的敌人的名字。
/// </summary>
public class GameStartShowTalk : MonoBehaviour
{
    public UILabel m_nameLabel;  // 目标名字

    private Transform _obj;
    public Transform m_obj
    {
        get { return _obj; }
        set
        {
            _obj = value;
            m_nameLabel.text = value.name;
        }
    }
}
