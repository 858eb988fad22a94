/*
 * Fades a bullet effect by lowering its _TintColor alpha: Shoot or Show sets it to 0.5, and Update
 * lowers it each frame and writes the colour back to the material, unless ForceShow holds it at
 * 0.5.
 */
using UnityEngine;

public class BulletEffect : MonoBehaviour {
	
	protected Transform m_Transform;							// 自身的Transform组分
	protected float m_FadeSpeed = 0.075f;						// 淡化速度
	private float m_TimeScale;								// 当前慢动作时间缩放
	protected bool m_ForceShow = false;						// 是否强制显示
	protected Color m_Color = new Color( 1, 1, 1, 0.0f );		// 显示颜色，用于指定shader中ofset的值
	
	
	public float m_StartFadeSpeed = 0.075f;					// 淡化速度
	
	public float FadeSpeed
	{
		get { return m_FadeSpeed; }
		set { m_FadeSpeed = value; }
	}
	
	public bool ForceShow
	{
		get { return m_ForceShow; }
		set { m_ForceShow = value; }
	}
	
	void Awake()
	{
		m_Transform = transform;
		m_Color = renderer.material.GetColor( "_TintColor" );
		m_Color.a = 0.0f;
		
		m_ForceShow = false;
	}
	
	void Update()
	{
		if( m_ForceShow )
			Show();
		else if( Time.timeScale == 0f )
		{
			if( m_Color.a > 0.0f )
				m_Color.a -= m_FadeSpeed * m_TimeScale;
			
			// With time frozen, Time.deltaTime is 0, so the fade uses this counter instead; it
			// grows by 0.001 per frame, so the fade starts near zero and speeds up.
			m_TimeScale += 0.001f;
		}
		else
			if( m_Color.a > 0.0f )
				m_Color.a -= m_FadeSpeed * ( Time.deltaTime * 60f );

		renderer.material.SetColor( "_TintColor", m_Color );
	}
	
	public void Show()
	{
		m_Color.a = 0.5f;
	}
	
	public void Shoot()
	{
		m_Transform.Rotate( 0, 0, Random.Range( 0, 360 ) );
		m_Color.a = 0.5f;
	}
}
