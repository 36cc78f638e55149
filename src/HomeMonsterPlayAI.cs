/*
 * Cycles a display monster through random animations. Whenever the timer passes the current
 * duration, it plays one of the seven names: attack is picked 1 time in 7, idle 4 and run 2.
 */
using UnityEngine;
using System;

public class HomeMonsterPlayAI : MonoBehaviour
{
    private float timer;
    private float duration;
    
    public string[] aniNames = new string[7]
    {"attack", "idle", "idle", "idle", "idle", "run", "run"};

    private Animator m_animator;

    void Start()
    {
        timer = 0;
        duration = 0;
        m_animator = gameObject.GetComponent<Animator>();
	}

    // Update is called once per frame
    void Update()
    {
        if (m_animator != null)
        {
            timer += Time.deltaTime;
            // duration starts at 0, so the first frame with an Animator already picks an
            // animation; without an Animator nothing ever plays.
            if(timer > this.duration )
            {
                int index = UnityEngine.Random.Range(0, this.aniNames.Length);

                m_animator.Play(aniNames[index]);

                timer = 0;

                //攻击动作时长比较特殊，特殊定义
                if (aniNames[index] == "attack")
                {
                    this.duration = 1.1f;
                }
                else
                {
                    this.duration = UnityEngine.Random.Range(3f, 6f);
                }
            }
        }
    }
}
