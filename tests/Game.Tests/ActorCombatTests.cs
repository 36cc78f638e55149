/*
 * Exercises the damage path an actor takes when Lua calls DealDamage on it: hp loss, floating
 * labels, the blood bar, shielding, stun, silence and mark buffs, kills and skill cooldowns. Each
 * test first builds the scene with Dungeon.Start. Most then add monsters through the Monster
 * helper, so they are set up by the same Lua calls the game makes. They then drive those monsters
 * from Lua or C# and advance frames with GameLua.Steps. The timing checks treat each step as 0.02
 * s of game time, so 26 steps outlast a 0.5 s buff and 15 steps take 0.3 s off a 1 s cooldown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ActorCombatTests : AssetFolderTest
    {
        // A monster set up by Lua as the game does (Init, attributes, monster list), 100 of 100 hp.
        static MonsterController Monster(Vector3 pos, string setup = "")
        {
            // The actor is created in C# first, so Lua receives a live MonsterController; setup
            // text runs inside the same Lua function after the hp attributes, so its buffs and
            // skills land on an initialised monster.
            var m = Dungeon.Actor<MonsterController>("m", pos);
            Dungeon.Lua("function(m) m.m_ai_type = 0 m.m_uniqueId = 'm7' m:Init() m:SetMonsterId(7)\n"
                + " m:setAttrValue('upper_hp', 100) m:setAttrValue('hp', 100) " + setup + " end", m);
            GameLua.Steps(2);
            return m;
        }

        // The last label of that name under the UI camera (it comes a frame after it is asked for).
        static GameObject Label(string name)
        {
            GameLua.Steps(2);
            // The search includes inactive objects and then keeps only the active ones, which
            // skips labels that have been hidden again. LastOrDefault then takes the newest match,
            // so the result is null when no active label of that name exists.
            return UIController.getInstance().m_camera.GetComponentsInChildren<Transform>(true)
                .Where(t => t.name == "UI/Battle/" + name && t.gameObject.activeSelf).Select(t => t.gameObject).LastOrDefault();
        }

        [Fact]
        public void LuaDealsDamageThatLowersHpAndShowsTheLabelAndTheBar()
        {
            // Battle.DealDamage is replaced so the test can read what C# reports to Lua: the sign,
            // the skill id, the damage and whether the attacker is the player LevelBattle holds.
            var hero = Dungeon.Start("function Battle.DealDamage(sign, skill, atk, def, dmg) dealt = {sign, skill, dmg, atk == LevelBattle.getInstance().m_playerController} end");
            var m = Monster(new Vector3(3, 0, 0));
            Dungeon.Lua("function(m, h) m:DealDamage(h, false, false, false, 30, 1, 1001) end", m, hero);
            // 100 hp minus 30 leaves 70, and the bar below shows the same ratio, 70 / 100 = 0.7.
            Assert.Equal(70, m.getAttrValue("hp"));
            // Lua numbers come back as doubles, hence 1001.0 and 30.0.
            Assert.Equal(new object[] { "0", 1001.0, 30.0, true }, GameLua.Run("return table.unpack(dealt)"));
            Assert.Equal("30", Label("monsterLoseHpLabel").GetComponent<UILabel>().text);
            Transform bar = m.m_bloodPrefab.transform.Find("UIBlood");
            Assert.True(bar.gameObject.activeSelf);
            Assert.Equal(0.7f, bar.GetComponent<UISlider>().value, 3);
            // Being hit makes the monster take its attacker as its target.
            Assert.Same(hero.gameObject, m.m_target);
        }

        [Fact]
        public void MissBlockAndCritEachShowTheirOwnFeedback()
        {
            var hero = Dungeon.Start();
            var m = Monster(new Vector3(3, 0, 0));
            Transform cam = Camera.main.transform;
            Quaternion rest = cam.rotation;
            // The second argument marks a miss: no hp is lost and only the miss label shows.
            Dungeon.Lua("function(m, h) m:DealDamage(h, true, false, false, 30, 1, 1) end", m, hero);
            Assert.Equal(100, m.getAttrValue("hp"));
            Assert.NotNull(Label("missLabel"));
            Dungeon.Lua("function(m, h) m:DealDamage(h, false, false, true, 12, 1, 1) end", m, hero);
            Assert.Equal("12", Label("blockLabel").transform.Find("Label").GetComponent<UILabel>().text);
            Dungeon.Lua("function(m, h) m:DealDamage(h, false, true, false, 25, 1, 1) end", m, hero);
            Assert.Equal("25", Label("critLabel").transform.Find("Label").GetComponent<UILabel>().text);
            // The miss took nothing, so 100 − 12 − 25 = 63: the blocked and the crit hits each
            // lower hp by their full amount.
            Assert.Equal(63, m.getAttrValue("hp"));
            // One more frame lets the camera shake started by these hits turn the main camera away
            // from its resting rotation.
            GameLua.Steps(1);
            Assert.True(Quaternion.Angle(rest, cam.rotation) > 1);
        }

        [Fact]
        public void KillingBlowKillsTheMonsterAndCreditsTheHeroEvenForHisPet()
        {
            var hero = Dungeon.Start();
            Dungeon.Actor<PetController>("pet", new Vector3(-2, 0, 0));
            var a = Monster(new Vector3(3, 0, 0));
            var b = Monster(new Vector3(5, 0, 0));
            // The pet is found and initialised from Lua before either blow, so its kill on b can
            // be credited to the hero.
            Dungeon.Lua("function(a, b, h) local p = UnityEngine.GameObject.Find('pet'):GetComponent('PetController') p:Init()\n"
                + " a:DealDamage(h, false, false, false, 120, 1, 1) b:DealDamage(p, false, false, false, 100, 1, 1) end", a, b, hero);
            // 120 damage against 100 hp kills a, with hp held at 0 rather than −20; 100 damage is
            // exactly enough for b.
            Assert.True(a.m_death && b.m_death);
            Assert.Equal(ActionType.Dead, a.getCurStatusType());
            Assert.False(a.gameObject.activeSelf);
            Assert.Equal(0, a.getAttrValue("hp"));
            // The kill count is 2 because b's kill, dealt by the pet, counts for the hero too;
            // actionDeadCallLua is reached once per death.
            Assert.Equal(2, hero.m_KillNum);
            Assert.Equal(2, Dungeon.Calls("actionDeadCallLua"));
            // The test waits 2.6 s of wall-clock time before stepping; after that, Unity's == null
            // reports both monsters destroyed and LevelBattle's monster list is empty.
            System.Threading.Thread.Sleep(2600);
            GameLua.Steps(2);
            Assert.True(a == null && b == null);
            Assert.Empty(LevelBattle.getInstance().getMonsterList());
        }

        [Fact]
        public void ActorThatCannotBeHitTakesNoDamage()
        {
            var hero = Dungeon.Start();
            var m = Monster(new Vector3(3, 0, 0));
            // During Enter the actor cannot be hit (ActorTests sees _bCanBeHit false then), so the
            // blow neither lowers hp nor counts as a hit.
            m.transSelfAction(ActionType.Enter);
            Dungeon.Lua("function(m, h) m:DealDamage(h, false, false, false, 30, 1, 1) end", m, hero);
            Assert.Equal(100, m.getAttrValue("hp"));
            Assert.Equal(0, m.m_beHitCount);
        }

        [Fact]
        public void AbsorbShieldTakesHitsUpToItsValueThenEnds()
        {
            // Every buff lookup returns buff_value '50', which the buff added in the monster's
            // setup uses as its shield.
            var hero = Dungeon.Start("TableData = {getBuffById = function(kind, id) return {buff_value = '50'} end}");
            var m = Monster(new Vector3(3, 0, 0), "m:addBuff(501, 16, 10, '', '', 0)");
            // 30 damage fits inside the 50 shield, so hp stays at 100 and the absorb label shows.
            Dungeon.Lua("function(m, h) m:DealDamage(h, false, false, false, 30, 1, 1) end", m, hero);
            Assert.Equal(100, m.getAttrValue("hp"));
            Assert.NotNull(Label("xishouLabel"));
            // Only 20 of the shield is left, so 40 damage lets 20 through: 100 − 20 = 80, and the
            // used-up buff is gone a frame later.
            Dungeon.Lua("function(m, h) m:DealDamage(h, false, false, false, 40, 1, 1) end", m, hero);
            Assert.Equal(80, m.getAttrValue("hp"));
            GameLua.Steps(1);
            Assert.Empty(m.m_buffs);
        }

        [Fact]
        public void StunStopsTheHeroAndRefusesMovesUntilItEndsAndImmunityRefusesIt()
        {
            var hero = Dungeon.Start();
            hero.transSelfAction(ActionType.Move, 5f, 0f, 0f);
            // The 0.5 s buff added while the hero is moving drops him to Idle, and the Move asked
            // for next is refused.
            Dungeon.Lua("function(h) h:addBuff(1, 12, 0.5, '', '', 0) end", hero);
            Assert.Equal(ActionType.Idle, hero.getCurStatusType());
            hero.transSelfAction(ActionType.Move, 5f, 0f, 0f);
            Assert.Equal(ActionType.Idle, hero.getCurStatusType());
            // 26 steps are 0.52 s, just past the buff's 0.5 s; after that the buff list is empty
            // and Move is taken again.
            GameLua.Steps(26);
            Assert.Empty(hero.m_buffs);
            hero.transSelfAction(ActionType.Move, 5f, 0f, 0f);
            Assert.Equal(ActionType.Move, hero.getCurStatusType());
            // The kind-14 buff is added first, so the kind-12 buff that stopped the hero before is
            // refused: he keeps moving and isVertigoBuff is false.
            Dungeon.Lua("function(h) h:addBuff(2, 14, 5, '', '', 0) h:addBuff(3, 12, 5, '', '', 0) end", hero);
            Assert.Equal(ActionType.Move, hero.getCurStatusType());
            Assert.False(hero.isVertigoBuff());
        }

        [Fact]
        public void SilenceBlocksSkillsNotMovesAndSheepBlocksTheChase()
        {
            var hero = Dungeon.Start();
            var m = Monster(new Vector3(1, 0, 0), "Battle.createSkill(2001, m) m:addBuff(1, 13, 5, '', '', 0)");
            m.SetTarget(hero.gameObject);
            // The hero stands 1 unit away, inside the skill's 1.5 range, yet the attack is refused
            // under the kind-13 buff, while the Move below is accepted.
            m.transSelfAction(ActionType.Attack, 2001);
            Assert.Equal(ActionType.Idle, m.getCurStatusType());
            m.transSelfAction(ActionType.Move, 2f, 0f, 2f);
            Assert.Equal(ActionType.Move, m.getCurStatusType());
            // cleanBuff clears the first buff, so the next checks see only the kind-18 buff, which
            // puts the monster to Idle and refuses the pursuit.
            m.cleanBuff();
            Dungeon.Lua("function(m) m:addBuff(2, 18, 5, '', '', 0) end", m);
            Assert.Equal(ActionType.Idle, m.getCurStatusType());
            m.transSelfAction(ActionType.Pursuit, hero.gameObject);
            Assert.Equal(ActionType.Idle, m.getCurStatusType());
        }

        [Fact]
        public void BuffHangsItsEffectOnItsPointAndRemovesItWhenItsTimeIsUp()
        {
            var hero = Dungeon.Start("function Battle.DealDamage(sign) signs = (signs or '') .. sign .. ' ' end");
            var m = Dungeon.Actor<MonsterController>("m", new Vector3(3, 0, 0));
            // The child named point01 is where the buff hangs its effect; its child count shows
            // whether the effect is there.
            var point = new GameObject("point01");
            point.transform.SetParent(m.transform, false);
            Dungeon.Lua("function(m, h) m.m_uniqueId = 'm7' m:setAttrValue('upper_hp', 50) m:setAttrValue('hp', 50) m:addBuff(9, 17, 0.3, 'skillmonster01/mark', 'point01', 4)\n"
                + " m:DealDamage(h, false, false, false, 1, 1, 1) end", m, hero);
            GameLua.Steps(2);
            Assert.Equal(1, point.transform.childCount);
            // 2 + 14 = 16 steps are 0.32 s, past the buff's 0.3 s, so the buff is gone and its
            // effect is removed from point01.
            GameLua.Steps(14);
            Assert.Empty(m.m_buffs);
            Assert.Equal(0, point.transform.childCount);
            Dungeon.Lua("function(m, h) m:DealDamage(h, false, false, false, 1, 1, 1) end", m, hero);
            // The hit made while the buff was on reported the monster's m_uniqueId 'm7'; this one,
            // after the buff ended, reported '0'.
            Assert.Equal("m7 0 ", GameLua.Run("return signs")[0]);
        }

        [Fact]
        public void SkillCoolsDownAfterItsAttackAndLuaCanResetIt()
        {
            var hero = Dungeon.Start();
            var m = Monster(new Vector3(1, 0, 0), "Battle.createSkill(2001, m)");
            m.SetTarget(hero.gameObject);
            m.transSelfAction(ActionType.Attack, 2001);
            // Starting the attack sets the cooldown to the skill's full m_maxCd of 1.
            Assert.Equal(1, m.m_skill[2001].m_cd);
            GameLua.Steps(15);
            Assert.Equal(ActionType.Idle, m.getCurStatusType());
            m.transSelfAction(ActionType.Attack, 2001);
            // After 15 steps (0.3 s) the attack is over, and a second one is refused while 1 − 0.3
            // = 0.7 s of cooldown remain.
            Assert.Equal(ActionType.Idle, m.getCurStatusType());
            Assert.Equal(0.7f, m.m_skill[2001].m_cd, 3);
            // resetSkillCd lets the skill start again at once; playSkillCallLua has then been
            // reached once per started attack, 2 in all.
            Dungeon.Lua("function(m) m:resetSkillCd(2001) end", m);
            m.transSelfAction(ActionType.Attack, 2001);
            Assert.Equal(ActionType.Attack, m.getCurStatusType());
            Assert.Equal(2, Dungeon.Calls("playSkillCallLua"));
        }
    }
}
