/*
 * Flies a visual from the attacker to the defender and back, then adds mp to the attacker. m_atk
 * and m_def must be set and play must be called before Update moves anything. The object turns
 * back within 0.1 units of the defender, or as soon as the defender is dead. Within 0.1 units of
 * the attacker it grants mp, shows a label and an effect, and destroys itself.
 */
using UnityEngine;
using LuaFramework;

public class SkillSMEffect : MonoBehaviour {
    [HideInInspector]
    public Actor m_atk;
    [HideInInspector]
    public Actor m_def;

    bool bBack;
    bool bPlay;
    public string damage_formula;
    public float speed = 10;
    public int skillLv = 1;
    float speed2 = 0.01f;

    public void play() {
        if (LevelBattle.getInstance().PVX_BATTLE) {
            Destroy(this);
            return;
        }
        bPlay = true;
    }

    void Update() {
        if (!bPlay) { return; }
        if (!m_def.m_death && Vector3.Distance(transform.position, m_def.transform.position) <= 0.1f) {
            bBack = true;
        }
        if (m_def.m_death) {
            bBack = true;
        }
        if (bBack) {
            // Each frame moves speed * speed2 units, 0.1 with the defaults, without deltaTime, so
            // travel speed follows the frame rate.
            transform.position = transform.position + (m_atk.transform.position - transform.position).normalized * speed * speed2;
            if (Vector3.Distance(m_atk.transform.position, transform.position) <= 0.1f) {
                addMagic();
                Destroy(gameObject);
            }
        } else {
            if (!m_def.m_death) {
                transform.position = transform.position + (m_def.transform.position - transform.position).normalized * speed * speed2;
            }
        }
    }

    void addMagic() {
        // The result of Battle.executionFormula must parse as an int. mp is capped at upper_mp: mp
        // 80 plus 30 with a cap of 100 stores 100.
        int add = int.Parse(Util.CallMethod("Battle", "executionFormula", damage_formula, 1, skillLv)[0].ToString());

        float _mp = m_atk.getAttrValue("mp") + add;
        _mp = Mathf.Min(_mp, m_atk.getAttrValue("upper_mp"));
        m_atk.setAttrValue("mp", _mp);
        Util.CallMethod("Battle", "refreshMp");

        // The label shows the negated formula amount, not the capped gain.
        m_atk.showAddMagicLabel(-Mathf.Floor(add));
        showEffect();
    }

    void showEffect() {
        AssetLoader assetloader = LevelBattle.getInstance().m_assetLoader;
        AssetLoader.LoadAssetSubCallback cb = (string assetName, UnityEngine.Object obj) => {
            GameObject effectObj = Object.Instantiate(obj) as GameObject;
            // The effect is parented to the attacker so it follows it.
            effectObj.transform.SetParent(m_atk.transform);
            effectObj.transform.localPosition = Vector3.zero;
        };
        assetloader.LoadAssetSub("Arts/FX/Prefab/skillhuman01/jialan", cb);
    }
}
