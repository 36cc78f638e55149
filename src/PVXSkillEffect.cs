/*
 * Shows one skill effect prefab for the master of a PVXSkillBase. initParam records whether it
 * belongs to the attacking role and starts an asynchronous load. When the loader calls back,
 * showEffect instantiates the prefab, gives it a DelayDestroy lifetime, places it by point name or
 * role, adjusts speed and scale, and keeps the instance so destroy can remove it early.
 */
using UnityEngine;

public class PVXSkillEffect
{
		private string m_path;
		private string m_point;
		private PVXSkillBase m_skill;
		private bool m_bAttackRole;
		private GameObject m_effObj;

		public PVXSkillEffect (string path, string point, PVXSkillBase skill)
		{
				m_path = path;
				m_point = point;
				m_skill = skill;
		}

		public void initParam (bool bAttackRole)
		{
               
				m_bAttackRole = bAttackRole;
				loadRes ();
		}

		private void loadRes ()
		{
				var AssetLoader = LevelBattle.getInstance ().m_assetLoader;
				AssetLoader.LoadAsset ("Arts/FX/Prefab/" + m_path);
                AssetLoader.LoadAssetCallback callback = () =>
                {
                    showEffect();
                };
				AssetLoader.RegisterCallBack (callback);
				AssetLoader.LoadingAsset ();
		}

		private void showEffect ()
		{
				var AssetLoader = LevelBattle.getInstance ().m_assetLoader;
				var go = GameObject.Instantiate (AssetLoader.GetAsset ("Arts/FX/Prefab/" + m_path)) as GameObject;
                var ds = go.GetComponent<DelayDestroy>();
                if (ds == null)
                {
                    ds = go.AddComponent<DelayDestroy>();
                    
                }
                ds.delayTime = LevelBattle.getInstance().getEffectTime(m_path);
				// A named point attaches the effect to that child, or to the master's root when
				// the child is missing, and both cases get the attack-speed change.
				if (m_point != string.Empty) {
						var mPoint = m_skill.m_master.transform.FindChild (m_point);
						if (mPoint != null) {
								go.transform.SetParent (mPoint);
								go.transform.localPosition = Vector3.zero;
								go.transform.localRotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
						} else {
								go.transform.SetParent (m_skill.m_master.transform);
								go.transform.localPosition = Vector3.zero;
								go.transform.localRotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
						}
                        changeSpeed(go);
				} else {
						if (m_bAttackRole) {
								go.transform.SetParent (m_skill.m_master.transform);
								go.transform.localPosition = Vector3.zero;
								go.transform.localRotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
                                changeSpeed(go);
						} else {
                                // For a non-attacking role with no point the effect becomes a
                                // sibling of the master and copies its local pose, so it does not
                                // follow later movement, and its speed is left unchanged.
                                go.transform.SetParent(m_skill.m_master.transform.parent);
								go.transform.localPosition = m_skill.m_master.transform.localPosition;
								go.transform.localRotation = m_skill.m_master.transform.localRotation;
						}
                }
                // Only normal skills of Player actors have their NcAttachPrefab speed and delay
                // adjusted.
                if (m_skill.m_bNormalSkill && m_skill.m_master.m_actorType == PVXActorType.Player)
                {
                    changePlayerNormalSkillSpeed(go);
                }
                //根据角色大小重置特效的大小
                changeEffScale(go);
				m_effObj = go;
		}

        /// <summary>
        /// Besides the particle values it multiplies the object's own localScale, so master scale 2
        /// doubles both particle size and transform size.
        /// </summary>
        void changeEffScale(GameObject eff)
        {
            var scale = m_skill.m_master.transform.localScale.x;

			var partList = eff.GetComponentsInChildren<ParticleSystem>(); 
			foreach (var ps in partList) {
                ps.startSize = scale * ps.startSize;
                ps.startSpeed = scale * ps.startSpeed;
                ps.startRotation = scale * ps.startRotation;
                ps.gravityModifier = scale * ps.gravityModifier;
			}
            eff.transform.localScale = eff.transform.localScale * scale;

        }

		/// <summary>
		/// Sets each NcAttachPrefab speed to atk_speed and divides its delay by it; atk_speed 2
		/// turns a 0.6 s delay into 0.3 s.
		/// </summary>
		private void changePlayerNormalSkillSpeed (GameObject eff)
		{
				var prefabList = eff.GetComponentsInChildren<NcAttachPrefab> ();
				foreach (var ap in prefabList) {
						ap.m_fPrefabSpeed = m_skill.m_master.m_attr.atk_speed;
						ap.m_fDelayTime /= m_skill.m_master.m_attr.atk_speed;
				}
		}

        void changeSpeed(GameObject eff)
        {
            LevelBattle.getInstance().chnageEffectSpeed(eff, m_skill.m_master.m_attr.atk_speed);
        }

		/// <summary>
		/// The field is cleared after destroying, so a second call does nothing.
		/// </summary>
		public void destroy ()
		{
                if (m_effObj)
                {
                    GameObject.Destroy(m_effObj);
                    m_effObj = null;
                }
		}
}
