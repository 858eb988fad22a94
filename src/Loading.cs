/*
 * Drives a loading screen. It starts an asynchronous load of the scene named in
 * g_LoadName._LoadName while game data is loaded or saved. Each frame it scales a progress bar and
 * steps a row of dots. At Start it picks a background texture and a tip text from values kept in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    float time;
    /// <summary>
    /// Dot steps per second; 10 means one step every 0.1 s.
    /// </summary>
    float fps = 10;//调整这个参数实现不同的转圈速度

    public UILabel m_dot;
    public Transform m_loading;
    private int m_nowDot = 0;
    private int m_dot_num = 6;//"."点的个数
    private Vector3 m_vector = new Vector3(0, 1, 1);

    AsyncOperation async;
    GameDataManage gameData;
    private int progress;

    public UILabel m_firstLoadWrite;
    public UITexture m_BackGround;
    public Texture[] m_BackTextures;
    public string[] m_LoadingLabel;
    private float m_percent;
    void Start()
    {
        // The stored unit counts from 1; it is clamped to 0..2 so it can index the background
        // textures.
        int m_unit = PlayerPrefs.GetInt("_unit") - 1;
        if (m_unit < 0)
        {
            m_unit = 0;
        }
        else if (m_unit > 2)
        {
            m_unit = 2;
        }

        m_BackGround.mainTexture = m_BackTextures[m_unit];

        m_loading.localScale = m_vector;
        gameData = GameDataManage.Instance;
        StartCoroutine(loadScene());
        // The first two runs show tip 0. Later runs step through tips from index 1 upward and wrap
        // back to 1 once the index passes the end of the array.
        int m_isFirst = PlayerPrefs.GetInt("_isFirst");
        if (m_isFirst < 2)
        {
            m_isFirst++;
            PlayerPrefs.SetInt("_isFirst", m_isFirst);
            m_firstLoadWrite.text = m_LoadingLabel[0];
            PlayerPrefs.SetInt("_LoadingAtt", 1);
        }
        else
        {
            int m_nowNum = PlayerPrefs.GetInt("_LoadingAtt");
            if (m_nowNum >= m_LoadingLabel.Length)
            {
                m_nowNum = 1;

            }

            // A stored 0 picks a random tip from 1 to Length-1, because the integer Random.Range
            // excludes its upper bound.
            if (m_nowNum == 0)
            {
                m_firstLoadWrite.text = m_LoadingLabel[
                    Random.Range(1, m_LoadingLabel.Length)];
            }
            else
            {
                m_firstLoadWrite.text = m_LoadingLabel[m_nowNum];
            }
            m_nowNum++;
            PlayerPrefs.SetInt("_LoadingAtt", m_nowNum);
        }
    }

    IEnumerator loadScene()
    {

        // This runs inside Start's StartCoroutine call before the first yield, so async is set
        // before the first Update reads it.
        async = Application.LoadLevelAsync(g_LoadName._LoadName);

        if (gameData != null)
        {
            yield return gameData.Load();
        }
        else
        {
            yield return GameDataManage.saveInfo();
        }
        yield return async;
        
       
    }

    void Update()
    {
      
        progress = (int)(async.progress * 100);
        // Until real progress reaches 95, the bar creeps 0.008 per frame up to 0.8, then 0.0001
        // per frame toward 0.95. After that it shows the real value, for example 0.97 at 97.
        if (progress < 95)
        {

            if (m_percent < 0.8f)
            {
                m_percent += 0.008f;
            }
            else if (m_percent < 0.95f)
            {
                m_percent += 0.0001f;
            }

        }
        else
        {
            m_percent = progress / 100f;
        }
            m_vector.Set(m_percent, 1, 1);
            m_loading.localScale = m_vector;
            DrawAnimation();
        
    }

    void DrawAnimation()
    {
        time += Time.deltaTime;

        if (time >= 1.0 / fps)
        {

            time = 0;

            m_nowDot++;

            // Dot count cycles 0..5, since the count is reset to 0 when it reaches 6.
            if(m_nowDot >= m_dot_num)
            {
                m_nowDot = 0;
            }

            string tmp = string.Empty;
            for(int i = 0; i < m_nowDot; i ++)
            {
                tmp += ".";
            }

            m_dot.text = tmp;
        }
    }

}
