/*
 * Plays a fixed three-prefab skill for m_atkActor: start queues the prefabs on the battle asset
 * loader and LoadCallBack builds the effects once they are loaded. The first prefab is placed at
 * the actor's pose, scaled, deactivated and handed to a PVXClownMove, and the third is attached to
 * a child transform found by a fixed bone path. m_atkActor must be set before start.
 */
using UnityEngine;

public class PVXSkillClownBox
{
        public PVXActor m_atkActor;
        private string m_effectName1 = "skillhuman01/human@skill16_02";
        private string m_effectName2 = "skillhuman01/human@skill16_01";
        private string m_effectName3 = "skillhuman01/human@skill16_03";

        public void start()
        {
            var AssetLoader = LevelBattle.getInstance().m_assetLoader;
            AssetLoader.LoadAsset("Arts/FX/Prefab/" + m_effectName1);
            AssetLoader.LoadAsset("Arts/FX/Prefab/" + m_effectName2);
            AssetLoader.LoadAsset("Arts/FX/Prefab/" + m_effectName3);
            AssetLoader.RegisterCallBack(LoadCallBack);
            AssetLoader.LoadingAsset();
        }

        void LoadCallBack()
        {
            PVXActor mActor = m_atkActor;
            var AssetLoader = LevelBattle.getInstance().m_assetLoader;
            var effObj = GameObject.Instantiate(AssetLoader.GetAsset("Arts/FX/Prefab/" + m_effectName1)) as GameObject;
            var pos = mActor.transform.position;
            var rot = mActor.transform.rotation;
            effObj.transform.position = pos;
            effObj.transform.rotation = rot;
            changeScale(effObj);
            // Left inactive when handed to PVXClownMove, whose play() is called right after its
            // attacker is set.
            effObj.SetActive(false);
            var clowMove = effObj.AddComponent<PVXClownMove>();
            clowMove.m_atkActor = mActor;
            clowMove.play();
            var ef3 = GameObject.Instantiate(AssetLoader.GetAsset("Arts/FX/Prefab/" + m_effectName3)) as GameObject;
            Transform pot = mActor.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand");
            // If Find returns null the effect ends up at the scene root.
            ef3.transform.parent = pot;
            ef3.transform.localPosition = Vector3.zero;
            ef3.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            changeScale(ef3);
        }

        /// <summary>
        /// Multiplies each particle system's size, speed, rotation and gravity by the actor's x
        /// scale, as PVXSkillBullet does.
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
}
