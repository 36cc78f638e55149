/*
 * Spins the wheel image (RollContainer/Middle) so that it lands in one of eight 45° sectors, while
 * ten star markers step around 40 slots. Roll picks a random angle inside the sector and sets the
 * total travel to the gap plus Round whole turns. From that total it derives the acceleration for
 * the accelerate, uniform and slowdown phases. Update turns the wheel by speed times frame time
 * toward decreasing z. Once fewer than EndingAngle degrees remain, it switches to Lerp, which
 * steps about a degree per frame until the wheel is within endingValue of the target. It then
 * stops and schedules the Lua success callback 0.5 s later. Star stepping speed follows wheel
 * speed.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using System;
using BRABEDEX;

/// <summary>
/// 幸运转盘，转盘旋转速度计算公式（匀速加速度）为：
/// 转盘转动量 = 0.5 * （匀加速阶段时间 + 匀速阶段时间 + 匀减速阶段时间）* （加速度 * 每帧时间）
/// 其中，加速度均取正值。
/// </summary>
public class LuckyRoll : MonoBehaviour
{
    /// <summary>
    /// Multicast delegates built from Lua registrations: success fires 0.5 s after the wheel
    /// settles, and error-exit fires if the component is destroyed while not stopped.
    /// </summary>
    private LuckyRollSucceed m_RollSucceed;
    private LuckyRollErrorExit m_RollErrorExit;

    /// <summary>
    /// 加速度，速度的变化率
    /// </summary>
    public float acceleration;

    /// <summary>
    /// 减速的加速度，速度的变化率
    /// </summary>
    public float slowAcceleration;

    /// <summary>
    /// 转盘的图片
    /// </summary>
    private Transform target;

    /// <summary>
    /// 匀速滚动的转速
    /// </summary>
    private float speed;

    private enum RollState
    {
        Stop,           // 停止状态
        Accelerate,     // 加速阶段
        Uniform,        // 匀速阶段
        Slowdown,       // 减速阶段
        Lerp,           // 结束阶段
    }

    /// <summary>
    /// Stop is the enum's first member and so the default, which keeps Rolling false until Roll is
    /// called.
    /// </summary>
    private RollState curState;


    /// <summary>
    /// 加速阶段的时间
    /// </summary>
    public float AccelerationTime = 1;

    /// <summary>
    /// 匀速阶段的时间
    /// </summary>
    public float UniformTime = 1;

    /// <summary>
    /// 减速阶段的时间
    /// </summary>
    public float SlowdownTime = 3;

    /// <summary>
    /// 结束时滚动圈数
    /// </summary>
    public float EndingAngle = 70;

    /// <summary>
    /// 最小滚动圈数
    /// </summary>
    public int Round = 10;

    /// <summary>
    /// 加速阶段的计时。
    /// </summary>
    private float accelerateTimer;

    /// <summary>
    /// 匀速阶段的计时。
    /// </summary>
    private float uniformTimer;

    /// <summary>
    /// 减速阶段的计时。
    /// </summary>
    private float slowdownTimer;

    /// <summary>
    /// 结束阶段的计时。
    /// </summary>
    private float endingTimer;

    /// <summary>
    /// 插值结束判定值
    /// </summary>
    public float endingValue = 0.8f;

    /// <summary>
    /// 插值滚动速度
    /// </summary>
    public float endingSpeed = 1.5f;

    /// <summary>
    /// 滚动的转速
    /// </summary>
    private float rollSum;

    /// <summary>
    /// 目标滚动角度
    /// </summary>
    private float targetRotation;

    /// <summary>
    /// 滚动总位移角度
    /// </summary>
    private float totalDistance;

    /// <summary>
    /// Width in degrees of the random span added to a sector's centre minus 7 when the landing
    /// angle is chosen.
    /// </summary>
    [Range(0, 15)]
    public float miniAngles = 30;

    /// <summary>
    /// 滚动信息，key为所属分区，value为角度最值
    /// </summary>
    Dictionary<int, RollRotation> rotationInfos = new Dictionary<int, RollRotation>();

    /// <summary>
    /// 星星列表
    /// </summary>
    List<Transform> stars = new List<Transform>();

    /// <summary>
    /// Seconds between star steps: starSpeed / speed while spinning, 0.2 in Lerp, and stopStarSpeed
    /// once settled.
    /// </summary>
    private float starAnimInterval = 0.2f;

    [Range(10, 100)]
    public float starSpeed = 30;
    public float stopStarSpeed = 100000;

    /// <summary>
    /// Slot index 0..39 mapped to the slot transform whose local position a star copies.
    /// </summary>
    Dictionary<int, Transform> containers = new Dictionary<int, Transform>();

    /// <summary>
    /// Current slot of each star; the ten stars start four slots apart.
    /// </summary>
    Dictionary<Transform, int> starsLocation = new Dictionary<Transform, int>();
    public float TimeAfterRoll = 10;

    /// <summary>
    /// 星星动画计时
    /// </summary>
    private float starTimer = 0;
    /// <summary>
    /// Seconds since the last settle. It starts at TimeAfterRoll so the idle gate is already open
    /// at load.
    /// </summary>
    public float TimerAfterRollTimer = 0;
    

    void Awake()
    {
        target = transform.Find("RollContainer/Middle");

        // Signed sectors: ids 1–4 cover 0..179.9 and ids 5–8 cover -179.9..0. Keys 1–8 are the
        // only ids that Roll and GetAngleById accept; any other id throws KeyNotFoundException.
        rotationInfos.Add(1, new RollRotation(new Vector2(0, 45)));
        rotationInfos.Add(2, new RollRotation(new Vector2(45, 90)));
        rotationInfos.Add(3, new RollRotation(new Vector2(90, 135)));
        rotationInfos.Add(4, new RollRotation(new Vector2(135, 179.9f)));
        rotationInfos.Add(5, new RollRotation(new Vector2(-179.9f, -135)));
        rotationInfos.Add(6, new RollRotation(new Vector2(-135, -90)));
        rotationInfos.Add(7, new RollRotation(new Vector2(-90, -45)));
        rotationInfos.Add(8, new RollRotation(new Vector2(-45, 0)));

        stars.Add(transform.Find("Circle/star0"));
        stars.Add(transform.Find("Circle/star4"));
        stars.Add(transform.Find("Circle/star8"));
        stars.Add(transform.Find("Circle/star12"));
        stars.Add(transform.Find("Circle/star16"));
        stars.Add(transform.Find("Circle/star20"));
        stars.Add(transform.Find("Circle/star24"));
        stars.Add(transform.Find("Circle/star28"));
        stars.Add(transform.Find("Circle/star32"));
        stars.Add(transform.Find("Circle/star36"));

        starsLocation.Add(transform.Find("Circle/star0"), 0);
        starsLocation.Add(transform.Find("Circle/star4"), 4);
        starsLocation.Add(transform.Find("Circle/star8"), 8);
        starsLocation.Add(transform.Find("Circle/star12"), 12);
        starsLocation.Add(transform.Find("Circle/star16"), 16);
        starsLocation.Add(transform.Find("Circle/star20"), 20);
        starsLocation.Add(transform.Find("Circle/star24"), 24);
        starsLocation.Add(transform.Find("Circle/star28"), 28);
        starsLocation.Add(transform.Find("Circle/star32"), 32);
        starsLocation.Add(transform.Find("Circle/star36"), 36);
        // Stars start at the idle interval; with stopStarSpeed at its default of 100000 s they are
        // effectively still until a roll begins.
        starAnimInterval = stopStarSpeed;

        TimerAfterRollTimer = TimeAfterRoll;

        for(int i = 0; i < 40; i++)
        {
            containers.Add(i, transform.Find("Circle/container"+i));
        }
    }

    void Start()
    {
    }


    void Update()
    {
        starTimer += Time.deltaTime;
        TimerAfterRollTimer += Time.deltaTime;
        // Every star moves one slot per elapsed interval. While stopped, stars also wait until
        // TimeAfterRoll seconds have passed since the last settle.
        if (starTimer > starAnimInterval)
        {
            starTimer = 0;

            if(curState == RollState.Stop)
            {
                if(TimerAfterRollTimer > TimeAfterRoll)
                {
                    ChangeAllStars();
                }
            }else
            {
                ChangeAllStars();
            }
        }

        // Turns the wheel in every moving phase except Lerp. The motion uses the speed left by the
        // previous frame's state step. rollSum counts the degrees covered so the Lerp switch fires
        // when fewer than EndingAngle degrees remain.
        if(Rolling && curState != RollState.Lerp)
        {
            Vector3 angle = target.localRotation.eulerAngles;
            angle.z -= speed*Time.deltaTime;
            target.localRotation = Quaternion.Euler(angle);

            rollSum += speed * Time.deltaTime;
            if(totalDistance - rollSum < EndingAngle)
            {
                curState = RollState.Lerp;
            }
            // A faster wheel gives faster stars: starSpeed 30 at 600°/s means a step every 0.05 s.
            // At speed 0 the float division yields infinity rather than throwing, so no step
            // happens.
            starAnimInterval = starSpeed / speed;
        }

        switch (curState)
        {
            case RollState.Stop:
                // Holding Stop clears speed, acceleration and the phase timers on every frame, so
                // the next Roll starts from rest.
                acceleration = 0;
                speed = 0;
                accelerateTimer = 0;
                uniformTimer = 0;
                slowdownTimer = 0;
                break;
            case RollState.Accelerate:
                // The 0.015 s tolerance can end the phase up to about one frame early. Speed is
                // then set exactly to acceleration * AccelerationTime so frame-time error doesn't
                // carry into the uniform phase.
                if(accelerateTimer >= AccelerationTime - 0.015f)
                {
                    accelerateTimer = 0;
                    curState = RollState.Uniform;
                    speed = acceleration * AccelerationTime;
                }else
                {
                    accelerateTimer += Time.deltaTime;
                    speed += acceleration * Time.deltaTime;
                }
                break;
            case RollState.Uniform:
                uniformTimer += Time.deltaTime;
                if (uniformTimer >= UniformTime - 0.015f)
                {
                    uniformTimer = 0;
                    curState = RollState.Slowdown;
                }
                break;
            case RollState.Slowdown:
                // Reaching Stop through this branch schedules no success callback; only the Lerp
                // branch does that.
                if(speed <= 0 || slowdownTimer >= SlowdownTime - 0.015f)
                {
                    slowdownTimer = 0;
                    speed = 0;
                    curState = RollState.Stop;
                }else
                {
                    slowdownTimer += Time.deltaTime;
                    speed -= slowAcceleration * Time.deltaTime;
                }
                break;
            case RollState.Lerp:
                endingTimer += Time.deltaTime;

                // Step size from frame time measured against 33 ms. A 16.7 ms frame moves about
                // 0.56°. Frames of about 30 ms or more move 1°. Shorter frames move in proportion
                // to their length.
                float speedByTime = Mathf.Max(SmoothStep(0.2f, 0.9f, Time.deltaTime /0.033f), Mathf.Min(1f, Time.deltaTime / (0.9f * 0.033f)));
                
                // eulerAngles.z lies in 0..360. For a negative target, angles above 179.9 are
                // shifted down by 360 so both values share the signed range. Example: target
                // -157.45 and z 205 give dis -155, which then steps down toward the target.
                float dis = target.localRotation.eulerAngles.z % 360;
                starAnimInterval = 0.2f;

                if(targetRotation < 0 && dis > 179.9f)
                {
                    dis -= 360;
                }else if(targetRotation > 0 && dis < 0)
                {
                    dis += 360;
                }

                float thedis2 = dis > targetRotation ? dis - speedByTime : dis + speedByTime;
                target.localRotation = Quaternion.Euler(0, 0, thedis2);

                // The wheel settles once it is within endingValue degrees (0.8 by default). The
                // success call is deferred 0.5 s through TimerManager, and the idle star gate
                // restarts from zero.
                if (Mathf.Abs(thedis2  - targetRotation) < endingValue)
                {
                    endingTimer = 0;
                    curState = RollState.Stop;
                    starAnimInterval = stopStarSpeed;
                    if (null != m_RollSucceed)
                    {
                        BRABEDEX.TimerManager.self.AddOneTimer(0.5f, (args) => 
                        {
                            m_RollSucceed();
                        });
                    }

                    TimerAfterRollTimer = 0;
                }
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 开始滚动转盘。
    /// </summary>
    public void Roll(int id)
    {
        // Any call made while a phase other than Stop is active is ignored.
        if (Rolling || curState == RollState.Lerp)
            return;

        targetRotation = GetTargetRotation(id);
        // 转动距离等于预留的最少圈数 + 差值
        float currentRotation = target.localRotation.eulerAngles.z;

        rollSum = 0;
        float diffAngle = 0;
        // Travel is measured toward decreasing z. Current 10 with target -157 gives 167. Current
        // 10 with target 20 gives 360 - 10 = 350, ending at -340, which is the same angle as 20.
        if (targetRotation < currentRotation)
        {
            diffAngle = currentRotation - targetRotation;
        }
        else
        {
            diffAngle = 360 - (targetRotation - currentRotation);
        }

        // For example, a gap of 90 with Round 10 gives 3690°.
        totalDistance = diffAngle + 360 * Round;
        acceleration = CalculateAcceleration(totalDistance);
        // Chosen so that speed falls from its peak, acceleration * AccelerationTime, to zero in
        // exactly SlowdownTime.
        slowAcceleration = acceleration * AccelerationTime / SlowdownTime;
        curState = RollState.Accelerate;
    }

    /// <summary>
    /// 根据滚动总量计算加速度。
    /// </summary>
    /// <param name="sum">总滚动量</param>
    /// <returns>加速度</returns>
    float CalculateAcceleration(float sum)
    {
        // Peak speed v = a*Ta. Travel is 0.5*v*Ta + v*Tu + 0.5*v*Ts. With the defaults 1, 1, 3 the
        // divisor is 3, so 3690° needs 1230°/s² and peaks at 1230°/s.
        float divisor = 0.5f * AccelerationTime * AccelerationTime + AccelerationTime * UniformTime + 0.5f * AccelerationTime * SlowdownTime;
        return sum / divisor;
    }

    /// <summary>
    /// 获取目标角度。
    /// </summary>
    /// <param name="id">分区id</param>
    /// <returns>角度</returns>
    float GetTargetRotation(int id)
    {
        var rotationMsg = rotationInfos[id];
        //随机生成目标角度
        float random = UnityEngine.Random.Range(0, miniAngles);
        // Example: sector 3 has centre 112.5, so with miniAngles 15 the result lies from 105.5 to
        // 120.5 inclusive.
        return rotationMsg.center - 7 + random;
    }

    /// <summary>
    /// 是否滚动中
    /// </summary>
    public bool Rolling
    {
        get
        {
            return curState != RollState.Stop;
        }
    }

    /// <summary>
    /// 每个转盘分区的角度相关的信息
    /// </summary>
    class RollRotation
    {
        //分区角度范围
        public Vector2 angles;

        public float center
        {
            get
            {
                // Sector 4, with angles (135, 179.9), has centre 157.45.
                return (angles.x + angles.y) / 2;
            }
        }

        public RollRotation(Vector2 angles)
        {
            this.angles = angles;
        }
    }

    public void RegisterSucceedCallback(LuaInterface.LuaFunction func)
    {
        // Each registration adds another call, so registering the same Lua function twice runs it
        // twice.
        m_RollSucceed += () =>
        {
            func.Call();
        };
    }

    /// <summary>
    /// 滚动成功时的回调声明。
    /// </summary>
    private delegate void LuckyRollSucceed();

    /// <summary>
    /// 滚动失败时的回调声明。
    /// </summary>
    private delegate void LuckyRollErrorExit();

    /// <summary>
    /// 失败时的回调函数注册
    /// </summary>
    /// <param name="func"></param>
    public void RegisterErrorExitCallback(LuaInterface.LuaFunction func)
    {
        m_RollErrorExit += () =>
        {
            func.Call();
        };
    }

    /// <summary>
    /// Clamped Hermite smoothstep. With a 0.2, b 0.9 and x 0.55, w is 0.5 and the result is 0.5. If
    /// a equals b, the two early returns cover every x before the division.
    /// </summary>
    public float SmoothStep(float a, float b, float x)
    {
        if (x < a)
            return 0;
        if (x >= b)
            return 1;
        float w = (x - a) / (b - a);
        return w * w * (3 - 2 * w);
    }

    private void ChangeTheParent(Transform star)
    {
        // Moves the star's position one slot forward, wrapping from slot 39 to 0. Its transform
        // parent stays the same.
        int curLoc = starsLocation[star];
        curLoc++;
        if(curLoc == 40)
        {
            curLoc = 0;
        }

        starsLocation[star] = curLoc;
        star.transform.localPosition = containers[curLoc].localPosition;
    }

    private void ChangeAllStars()
    {
        foreach (Transform var in stars)
        {
            ChangeTheParent(var);
        }
    }

    void OnDestroy()
    {
        // Destroying the wheel in any phase other than Stop, Lerp included, fires the error-exit
        // callback.
        if (curState != RollState.Stop && m_RollErrorExit != null)
            this.m_RollErrorExit();
    }

    public float GetAngleById(int id)
    {
        // Returns the sector centre without the random offset that Roll adds.
        return rotationInfos[id].center;
    }
}
