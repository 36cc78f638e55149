/*
 * Spawns the visual parts of a projectile skill once their prefabs are loaded. start queues up to
 * three prefabs under Arts/FX/Prefab/ on the battle's shared asset loader and registers
 * LoadCallBack. The callback places a caster effect from the first name and launches a projectile
 * from the second by attaching a PVXBulletEffect, which receives the third name. Particle systems
 * on both spawned objects are sped up by the attacker's atk_speed and scaled by its x scale.
 * Fields must be filled before start, since the callback reads them.
 */
using UnityEngine;

public class PVXSkillBullet
{
		public string m_effectName1;
        public string m_effectName2;
        public string m_effectName3;
        public string m_pointName1;
		private GameObject m_efObj1;
        private GameObject m_efObj2;
        public int m_effType = 0;
        public int m_trackType = 0;
        public float m_effSpeed = 0.0f;
        public float m_effTime = 0.0f;
        /// <summary>
        /// Vertical offset added to the attacker's position where the projectile spawns, also
        /// passed on to startRun.
        /// </summary>
        public float m_oriHeight = 0.0f; 
        public PVXActor m_atkActor;
        public int m_skillId;
        private float m_duration = 1.0f;

        public void start()
        {
                var AssetLoader = LevelBattle.getInstance().m_assetLoader;
				if (m_effectName1 != null) {
						AssetLoader.LoadAsset ("Arts/FX/Prefab/" + m_effectName1);
				}
                if (m_effectName2 != null)
                {
                    AssetLoader.LoadAsset("Arts/FX/Prefab/" + m_effectName2);
                }
                if (m_effectName3 != null)
                {
                    AssetLoader.LoadAsset("Arts/FX/Prefab/" + m_effectName3);
                }
                AssetLoader.RegisterCallBack(LoadCallBack);
                AssetLoader.LoadingAsset();
        }

        void LoadCallBack()
        {
                var mActor = m_atkActor;
                var AssetLoader = LevelBattle.getInstance().m_assetLoader;
				if (m_effectName1 != null) {
						this.m_efObj1 = GameObject.Instantiate (AssetLoader.GetAsset ("Arts/FX/Prefab/" + m_effectName1)) as GameObject;
                        if (m_pointName1 != null)
						{
                            // Parented under the named child with its local transform reset, so it
                            // follows that bone and inherits its scale; a null FindChild result
                            // leaves it at the scene root.
                            m_efObj1.transform.parent  = mActor.transform.FindChild(m_pointName1);
                            m_efObj1.transform.localPosition =  Vector3.zero;
                            m_efObj1.transform.localScale =  Vector3.one;
                            m_efObj1.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
						}
						else
						{
                            // Without a point the effect is only placed at the attacker's pose,
                            // not parented, so its particles are scaled by hand.
                            m_efObj1.transform.position = mActor.transform.position;
                            m_efObj1.transform.rotation = mActor.transform.rotation;
							changeScale(m_efObj1);
						}
                        changeSpeed(m_efObj1);
                        // The lifetime comes from the battle's per-effect table and the object is
                        // destroyed after that many seconds.
                        m_duration = LevelBattle.getInstance().getEffectTime(m_effectName1);
                        GameObject.Destroy(m_efObj1, m_duration);
				}
                if (m_effectName2 != null)
                {
                    // Without a target no projectile is made, while effect 1 has already been
                    // spawned.
                    if (m_atkActor.m_target == null)
                    {
                        return;
                    }
                    var mDefActor = m_atkActor.m_target.GetComponent<PVXActor>();
                    this.m_efObj2 = GameObject.Instantiate(AssetLoader.GetAsset("Arts/FX/Prefab/" + m_effectName2)) as GameObject;
                    m_efObj2.transform.position = new Vector3(mActor.transform.position.x, mActor.transform.position.y + m_oriHeight, mActor.transform.position.z);
                    m_efObj2.transform.rotation = mActor.transform.rotation;
                    // The prefab must carry a BoxCollider, since a null GetComponent result would
                    // throw here.
                    m_efObj2.GetComponent<BoxCollider>().center = new Vector3(0.02f, 0.31f, -0.05f);
                    var bulletEffect = m_efObj2.AddComponent<PVXBulletEffect>();
                    bulletEffect.m_target = m_atkActor.m_target.transform;
                    // Read before changeSpeed runs below, so the bullet gets the unscaled start
                    // delay.
                    bulletEffect.m_delayTime = getDelayTime(m_efObj2);
                    bulletEffect.m_trackType = m_trackType;
                    bulletEffect.m_atkActor = m_atkActor;
                    bulletEffect.startRun(m_effectName3, m_effType, m_effTime, m_effSpeed, m_oriHeight);
                    changeSpeed(m_efObj2);
                    changeScale(m_efObj2);
                }

        }

        /// <summary>
        /// Divides each particle system's start delay by atk_speed and plays it at that rate;
        /// atk_speed 2 turns a 0.4 s delay into 0.2 s at double speed, and atk_speed 0 makes the
        /// float division give infinity.
        /// </summary>
        void changeSpeed(GameObject m_effectObj)
        {
            var partList = m_effectObj.GetComponentsInChildren<ParticleSystem>(); 
            foreach (var ps in partList)
            {
                ps.startDelay =  ps.startDelay / m_atkActor.m_attr.atk_speed;
                ps.playbackSpeed = m_atkActor.m_attr.atk_speed;
            }
        }

        /// <summary>
        /// Multiplies size, speed, rotation and gravity of each particle system by the attacker's x
        /// scale, e.g. scale 1.5 turns start size 2 into 3; applying it twice compounds the factor.
        /// </summary>
        void changeScale(GameObject m_effectObj)
		{

            var partList = m_effectObj.GetComponentsInChildren<ParticleSystem>(); 
            foreach (var ps in partList)
			{
                var scale = m_atkActor.transform.localScale.x;
                ps.startSize = scale * ps.startSize;
                ps.startSpeed = scale * ps.startSpeed;
                ps.startRotation = scale * ps.startRotation;
                ps.gravityModifier = scale * ps.gravityModifier;
			}
		}

        /// <summary>
        /// Returns the largest particle start delay, e.g. 0.1 and 0.3 give 0.3; if all are zero it
        /// takes the largest NcCurveAnimation m_fDelayTime, or 0 when there is none.
        /// </summary>
        float getDelayTime(GameObject obj)
        {
            float delayTime = 0;
            var partList = obj.GetComponentsInChildren<ParticleSystem>(); 
            foreach (var ps in partList)
            {
                float delay = 0;
                if (ps.emissionRate <= 0)
                {
                    delay = ps.startDelay;
                }
                else
                {
                    delay = ps.startDelay;
                }
                if (delay > delayTime)
                {
                    delayTime = delay;
                }
            }
            if (delayTime == 0)
            {
                var aniList = obj.GetComponentsInChildren<NcCurveAnimation>();
                foreach(var ps in aniList)
                {
                    if (ps.m_fDelayTime > delayTime)
                    {
                        delayTime = ps.m_fDelayTime;
                    }
                }
            }
            return delayTime;
        }
}
