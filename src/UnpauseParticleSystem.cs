using UnityEngine;

/// <summary>
/// Keeps a particle system moving while the game is slowed or paused.
/// </summary>
public class UnpauseParticleSystem : MonoBehaviour 
{
    private float _timeAtLastFrame ;
    private ParticleSystem _particleSystem ;
    private float _deltaTime ;
   
    public void Start()
    {
        _timeAtLastFrame = Time.realtimeSinceStartup;
        _particleSystem = gameObject.GetComponent<ParticleSystem>();
        _deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
    }
 
       public void Update () 
       {
           // Uses real time, so the step is unaffected by Time.timeScale.
           _deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
           _timeAtLastFrame = Time.realtimeSinceStartup;

           if (Player.getInstance.isSlow || Time.timeScale == 0) {
               // The engine steps the system by the scaled Time.deltaTime; this adds the rest of
               // the real elapsed time, without restarting. Play keeps the system running.
               _particleSystem.Simulate (_deltaTime - Time.deltaTime, false, false) ;
               _particleSystem.Play ();
           }
    }
}
