/*
 * Turns a result type into money and experience taken from PlayerData, records them with mapSuc or
 * mapFail, and shows the matching title and amounts.
 */
using UnityEngine;

/// <summary>
/// 结算面板：显示胜负，并按结果发放本关的金钱和经验。
/// </summary>
public class GameOverControl : MonoBehaviour
{
    public GameObject m_winObj;   // 胜利标题
    public GameObject m_loseObj;  // 失败标题
    public UILabel m_moneyLabel;  // 获得的金钱
    public UILabel m_expLabel;    // 获得的经验

    // type: 1 胜利, 2 失败
    public virtual void GameOverAnimationRun(int type)
    {
        // Any type other than 1 or 2 records nothing, hides both titles and shows 0 for both
        // amounts.
        int money = 0;
        int exp = 0;
        if (type == 1)
        {
            money = PlayerData.Instance.MapSucBaseMoney();
            exp = PlayerData.Instance.MapSucExperces();
            PlayerData.Instance.mapSuc(money, exp);
        }
        else if (type == 2)
        {
            money = PlayerData.Instance.MapFailBaseMoney();
            exp = PlayerData.Instance.MapFailExperces();
            PlayerData.Instance.mapFail(money, exp);
        }
        m_winObj.SetActive(type == 1);
        m_loseObj.SetActive(type == 2);
        m_moneyLabel.text = money.ToString();
        m_expLabel.text = exp.ToString();
    }
}
