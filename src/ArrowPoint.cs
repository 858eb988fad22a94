/*
 * Shows a mesh during a series of timed windows counted from Start, plays a clip as each window
 * opens, and bobs the object up and down while it is visible.
 */
using UnityEngine;

public class ArrowPoint : MonoBehaviour {

    public MeshRenderer m_selfMesh;
    /// <summary>
    /// Delay in seconds from Start to each window; m_ShowTimeLast gives that window's length at the
    /// same index.
    /// </summary>
    public float[] m_ShowTime;
    public float[] m_ShowTimeLast;
    public AudioClip m_StartAudio;
    Vector3 m_moveVec = Vector3.zero;
    float m_moveAdd = 0.1f;
    float m_stratTime;
    int m_stratNum;
    Transform m_selfTransform;
    int m_addNum;
	void Start () 
    {
        m_selfMesh.enabled = false;
        m_stratTime = Time.time;
        m_selfTransform = transform;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (m_stratNum < m_ShowTime.Length
            && m_stratTime + m_ShowTime[m_stratNum] < Time.time)
        {
            if (!m_selfMesh.enabled)
            {
                m_selfMesh.enabled = true;
                if (m_StartAudio != null)
                {
                    AudioSource.PlayClipAtPoint(m_StartAudio, transform.position);
                }
            }
            // Window end = start + delay + length; for example, delays {2} and lengths {3} show
            // the mesh from 2 s to 5 s, then move to the next entry.
            if (m_stratTime + m_ShowTime[m_stratNum]
                + m_ShowTimeLast[m_stratNum] < Time.time)
            {
                m_stratNum++;

                if (m_selfMesh.enabled)
                {
                    m_selfMesh.enabled = false;
                }
                
            }
            else
            {
                m_addNum ++;

                // Every 21 visible frames the 0.1 step flips sign, so the object alternates rising
                // and falling.
                if(m_addNum > 20)
                {
                    m_addNum = 0;

                    m_moveAdd *= -1;
                }
                m_moveVec = Vector3.up * m_moveAdd;
          
                m_selfTransform.position += m_moveVec;
            }
        }
	}
}
