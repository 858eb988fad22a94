using UnityEngine;

/// <summary>
/// Trail moves forward and is destroyed after m_lifeTime scaled seconds or m_dist units, whichever
/// comes first.
/// </summary>
public class BulletWei : MonoBehaviour {
 
	public float m_speed = 10.0f;
	public float m_lifeTime = 0.5f;
	public float m_dist = 1000;
	private Transform m_selfTransform;
	private float m_spawnTime ;
	private bool _isStart;

	// Use this for initialization
	void Start () {
		m_selfTransform = transform;
		m_spawnTime = Time.time ;
		_isStart = true;
	}
	
	// Update is called once per frame
	void Update () {
	    if(_isStart){
		m_selfTransform.position += m_selfTransform.forward*m_speed*Time.deltaTime;    // frame rate independent...
		m_dist-=m_speed*Time.deltaTime;    // frame rate independent...
		if(Time.time > m_spawnTime + m_lifeTime || m_dist < 0)
		{
			_isStart = false;
			Destroy(gameObject);
		}
		}
	}
}
