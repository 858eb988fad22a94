using UnityEngine;

public class Wind : MonoBehaviour {

    public Vector3 m_Speed;
    // Update is called once per frame
    void Update()
    {
        // Adds m_Speed per second as an acceleration. It needs a Rigidbody. When timeScale is 0,
        // it adds nothing.
        rigidbody.velocity += m_Speed * Time.deltaTime;
    }
}
