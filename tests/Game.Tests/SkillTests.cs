/*
 * Tests battle skills that are built and judged through Lua. Each test writes prefab assets into a
 * temporary data folder. It then starts the Lua runtime with stub Battle callbacks that copy their
 * arguments into Lua globals, places actors, casts a skill and advances the game a fixed number of
 * steps. Finally it reads those globals back with GameLua.Run and checks the scene's objects. In
 * every test Battle runs before any actor is made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Battle scenes for skills, pools and drops: assets load from <temp>/Resources (a missing one is a blank object).
    public abstract class BattleTest : AssetFolderTest
    {

        /// <summary>
        /// A GUID in "N" form gives each test instance a folder name of its own, so prefabs written
        /// by one test are never seen by another.
        /// </summary>
        protected BattleTest()
        {
            Application.dataPath = Path.Combine(Path.GetTempPath(), "battletests-" + Guid.NewGuid().ToString("N"));
            // The flag is set here, before any Battle scene adds its AssetLoader, so it is already
            // in place when that loader is created.
            GlobalDefine.IsUseResources = true;
        }

        public override void Dispose()
        {
            // The existence check is needed because a test that writes no prefab may never create
            // the folder, and Directory.Delete throws on a missing path; the recursive delete then
            // removes every asset file the test wrote.
            if (Directory.Exists(Application.dataPath))
            {
                Directory.Delete(Application.dataPath, true);
            }
            base.Dispose();
        }

        // Writes a prefab asset file under Resources.
        internal static void Prefab(string path, string json)
        {
            // Passing Application.dataPath as the root puts the file in this instance's own
            // folder; the path carries no extension, and the JSON lists the GameObject's
            // components with their field values.
            Resource(Application.dataPath, path, json);
        }

        // The battle scene: the game's kept objects, the Lua callers' globals and a LevelBattle.
        internal static LevelBattle Battle(string lua, Action scene = null)
        {
            // The prelude creates the Battle table before the test's script runs, because a Lua
            // statement such as function Battle.calSkillDamage needs Battle to exist already; an
            // empty lua string still yields a valid scene.
            GameLua.Start("InputManager = { ACTOR_ROTATE_SPEED = 5 } Battle = {} " + lua);
            var go = new GameObject("LevelBattle");
            go.AddComponent<AssetLoader>();
            var battle = go.AddComponent<LevelBattle>();
            // The callback runs after LevelBattle is added but before the first step, so objects
            // it creates (a UIController, walkable ground) exist by the first update.
            scene?.Invoke();
            GameLua.Steps(1);
            return battle;
        }

        // Lua Battle.createSkill making a skill of one effect action of class cls that plays effect fx.
        internal static string EffectSkill(string cls, string fx)
        {
            // cls is spliced in as a Lua identifier and fx inside single quotes; for example,
            // EffectSkill("SkillActionEffect", "fx/quake") yields local e =
            // SkillActionEffect.New() and e:SetAnim('fx/quake'), with an empty effect point and an
            // effect time of 1.
            return @"function Battle.createSkill(id, actor)
                    local s = SkillBase.New()
                    s.m_skillID = id
                    local e = " + cls + @".New()
                    e.m_skill = s
                    e.m_effectPoint = ''
                    e.m_effectTime = 1
                    e:SetAnim('" + fx + @"')
                    s:AddAction(e)
                    actor:AddSkill(id, s)
                end ";
        }

        internal static Actor MakeActor(string name, Vector3 pos, ActorCamp camp)
        {
            var go = new GameObject(name);
            go.transform.position = pos;
            // The collider and Animator are added before Actor, so both already exist when that
            // component is attached; m_uniqueId reuses the object name.
            go.AddComponent<BoxCollider>();
            go.AddComponent<Animator>();
            var a = go.AddComponent<Actor>();
            a.m_actorCamp = camp;
            a.m_uniqueId = name;
            return a;
        }
    }

    public class SkillTests : BattleTest
    {
        [Fact]
        public void SkillBuiltByLuaIsCastAndHitsTheActorsInItsSector()
        {
            Battle(@"
                function Battle.createSkill(id, actor)
                    local s = SkillBase.New()
                    s.m_skillID = id
                    s.m_animName = 'attack'
                    local anim = SkillActionPlayAnim.New()
                    anim.m_skill = s
                    anim:SetAnim('attack')
                    s:AddAction(anim)
                    local eff = SkillActionEffect.New()
                    eff.m_skill = s
                    eff.m_effectPoint = ''
                    eff.m_effectTime = 0.3
                    eff:SetAnim('fx/slash')
                    s:AddAction(eff)
                    local dmg = SkillActionDealDamage.New()
                    dmg.m_skill = s
                    dmg.m_hitFrame = '3'
                    dmg.m_aoeType = 1
                    dmg.m_aoeRange = '3,60'
                    dmg.m_effectAction = eff
                    s:AddAction(dmg)
                    local pet = SkillActionSummon.New()
                    pet.m_skill = s
                    pet._petId = 9
                    s:AddAction(pet)
                    local ticks = 0
                    local lua = SkillActionLua.New()
                    lua.m_skill = s
                    lua:SetLuaTable({ OnUpdate = function(dt) ticks = ticks + 1 lua.m_finish = ticks >= 25 end })
                    s:AddAction(lua)
                    actor:AddSkill(id, s)
                end
                function Battle.calSkillDamage(atk, defs, id) hitDefs = defs hitId = id end
                function Battle.callPet(id, time, atk) summoned = id end");
            // Actor placement covers each exclusion: front is 2 ahead, behind is opposite the
            // facing, far is 6 away, and friend shares the attacker's camp, so only front may be
            // hit.
            var atk = MakeActor("atk", Vector3.zero, ActorCamp.Camp_A);
            var front = MakeActor("front", new Vector3(0, 0, 2), ActorCamp.Camp_B);
            MakeActor("behind", new Vector3(0, 0, -2), ActorCamp.Camp_B);
            MakeActor("far", new Vector3(0, 0, 6), ActorCamp.Camp_B);
            MakeActor("friend", new Vector3(0.5f, 0, 1), ActorCamp.Camp_A);

            atk.transSelfAction(ActionType.Attack, 1001);
            var skill = atk.m_skill[1001];
            // Index 1 is the effect action because it was the second one added, after the
            // animation action.
            var effect = (SkillActionEffect)skill.m_listAction[1];
            // Twenty steps keep the Lua action's tick count under the 25 that sets its m_finish,
            // so the skill must still be playing.
            GameLua.Steps(20);
            Assert.True(skill.m_isPlaying);
            Assert.NotNull(effect.m_effectObj);
            var r = GameLua.Run("return hitDefs, hitId");
            Assert.Equal(new[] { front }, (List<Actor>)r[0]);
            // Lua numbers return as doubles, so the skill id 1001 is compared as 1001.0.
            Assert.Equal(1001.0, r[1]);
            Assert.Equal(9.0, GameLua.Run("return summoned")[0]);
            // Six more steps push the counter past 25; the skill then ends, and the effect object
            // must be gone with it.
            GameLua.Steps(6);
            Assert.False(skill.m_isPlaying);
            Assert.Null(effect.m_effectObj);
        }

        [Fact]
        public void EffectActionsPlaceTheirEffectsAndTheBulletHitsTheTarget()
        {
            // The bullet needs a trigger collider and a Rigidbody, the combination Unity requires
            // for trigger contact with the target's BoxCollider.
            Prefab("Arts/FX/Prefab/fx/bullet", @"{""type"":""GameObject"",""name"":""bullet"",""components"":[
                {""type"":""BoxCollider"",""fields"":{""isTrigger"":true}},{""type"":""Rigidbody""}]}");
            Battle(@"
                function Battle.createSkill(id, actor)
                    local s = SkillBase.New()
                    s.m_skillID = id
                    local function add(a) a.m_skill = s s:AddAction(a) return a end
                    local at = add(SkillActionEffectAttach.New())
                    at:SetAnim('fx/aura')
                    at.m_effectAttachPoint = 'hand'
                    add(SkillActionEffectAttach2Weapon.New()):SetAnim('fx/weapon')
                    add(SkillActionEffectAttacked.New()):SetAnim('fx/hit')
                    add(SkillActionDuration.New()).m_duration = 0.5
                    local b = add(SkillActionEffectBullet.New())
                    b.m_effectName1 = 'fx/cast'
                    b.m_effectName1Time = 0.2
                    b.m_effectName2 = 'fx/bullet'
                    b.m_effectName3 = 'fx/boom'
                    b.m_effType = 1
                    b.m_effSpeed = 10
                    actor:AddSkill(id, s)
                end
                function Battle.CalDamage(atk, defs, id) bulletDefs = defs end");
            var atk = MakeActor("atk", Vector3.zero, ActorCamp.Camp_A);
            // An empty child named hand gives the attach action's m_effectAttachPoint something to
            // resolve, and the aura clone is expected under it.
            new GameObject("hand").transform.SetParent(atk.transform, false);
            var target = MakeActor("target", new Vector3(0, 0, 3), ActorCamp.Camp_B);
            // Setting m_target aims the bullet and places the attacked effect, which must sit
            // exactly at the target's position.
            atk.m_target = target.gameObject;
            atk.transSelfAction(ActionType.Attack, 1002);
            GameLua.Steps(10);
            Assert.NotNull(atk.transform.Find("hand/aura(Clone)"));
            Assert.NotNull(GameObject.Find("weapon(Clone)"));
            Assert.Equal(target.transform.position, GameObject.Find("hit(Clone)").transform.position);
            GameLua.Steps(20);
            // After 30 steps the bullet has reached the target, CalDamage has been called with its
            // GameObject, and the 0.5 duration has ended the skill, taking the attached and hit
            // effects with it.
            Assert.Equal(new[] { target.gameObject }, (List<GameObject>)GameLua.Run("return bulletDefs")[0]);
            Assert.False(atk.m_skill[1002].m_isPlaying);
            Assert.Null(atk.transform.Find("hand/aura(Clone)"));
            Assert.Null(GameObject.Find("hit(Clone)"));
        }

        [Fact]
        public void FireWallSegmentsBurnEnemiesInRangeUntilTheyExpire()
        {
            // The wall prefab lives at a fixed path that differs from the fx/fire name passed to
            // SetAnim, so the fire-wall action is expected to load this path itself.
            Prefab("Arts/FX/Prefab/skillhuman01/human@skill04_02", @"{""type"":""GameObject"",""name"":""wall"",""components"":[
                {""type"":""BoxCollider"",""fields"":{""size"":[4,1,4]}},{""type"":""SkillEffectFireWall""}]}");
            Battle(EffectSkill("SkillActionEffectFireWall", "fx/fire") + @"
                burns = 0
                function Battle.calSkillDamage(atk, defs, id) burns = burns + 1 burnt = defs end");
            var atk = MakeActor("atk", Vector3.zero, ActorCamp.Camp_A);
            var enemy = MakeActor("enemy", new Vector3(0, 0, 2.5f), ActorCamp.Camp_B);
            atk.transSelfAction(ActionType.Attack, 1003);
            GameLua.Steps(3);
            // The attacker is moved between steps so the test can check where the wall appears: no
            // wall exists after six steps, and the one found later sits at z 1, the position held
            // when it spawned.
            atk.transform.position = new Vector3(0, 0, 0.5f);
            GameLua.Steps(3);
            Assert.Null(GameObject.Find("wall(Clone)"));
            atk.transform.position = new Vector3(0, 0, 1f);
            GameLua.Steps(20);
            var wall = GameObject.Find("wall(Clone)");
            Assert.Equal(new Vector3(0, 0, 1f), wall.transform.position);
            var r = GameLua.Run("return burns, burnt");
            // The 4x4 box centred at z 1 spans z -1 to 3 and so contains the enemy at 2.5; burns
            // only needs at least one tick.
            Assert.True((double)r[0] >= 1);
            Assert.Equal(new[] { enemy }, (List<Actor>)r[1]);
            GameLua.Steps(100);
            // Unity's overloaded == reports a destroyed object as null, while Assert.Null would
            // still see the live C# reference.
            Assert.True(wall == null);
        }

        [Fact]
        public void CastNeedsTheCostNoCooldownAndATargetInRangeAndPaysOnCast()
        {
            Battle("");
            var atk = MakeActor("atk", Vector3.zero, ActorCamp.Camp_A);
            var target = MakeActor("target", new Vector3(0, 0, 4), ActorCamp.Camp_B);
            // The skill costs 10 of type 2, has a 3-second cooldown and a cast distance of 3, and
            // requires a target.
            var s = new SkillBase { m_skillID = 7, m_consumeType = 2, m_consumeValue = 10, m_maxCd = 3, m_skillDis = 3, m_bRequireTarget = true };
            atk.AddSkill(7, ref s);
            atk.setAttrValue("mp", 5);
            Assert.Equal(8, s.isMagicEnough());
            atk.setAttrValue("mp", 20);
            // Mana now covers the cost, but no target is set while m_bRequireTarget is true.
            Assert.False(s.canUseSkill());
            atk.m_target = target.gameObject;
            // The target stands 4 away, beyond m_skillDis 3; raising the distance to 4 lets the
            // cast go through.
            Assert.False(s.canUseSkill());
            s.m_skillDis = 4;
            Assert.Equal(0.2f, atk.playSkill(7));
            // The cast pays the cost (20 - 10 = 10) and starts the cooldown at m_maxCd, so an
            // immediate second playSkill returns 0.
            Assert.Equal(10f, atk.getAttrValue("mp"));
            Assert.Equal(3f, s.m_cd);
            Assert.Equal(0f, atk.playSkill(7));
        }

        [Fact]
        public void HitFramesShortenWithAttackSpeedAndEachHitCallsLuaOnce()
        {
            Battle("hits = {} function Battle.calSkillDamage(atk, defs, id) hits[#hits + 1] = defs end");
            var atk = MakeActor("atk", Vector3.zero, ActorCamp.Camp_A);
            var target = MakeActor("target", new Vector3(0, 0, 1), ActorCamp.Camp_B);
            var s = new SkillBase { m_skillID = 9, m_attacked = target.gameObject };
            atk.AddSkill(9, ref s);
            atk.setAttrValue("atk_speed", 2);
            // With bAttackRole set, each hit goes to the skill's m_attacked object; frames "10,20"
            // give two hits.
            var d = new SkillActionDealDamage { m_skill = s, m_hitFrame = "10,20", bAttackRole = true };
            d.OnPlay();
            // At atk_speed 2 the first hit must land between 0.16 s and 0.17 s of elapsed time, so
            // 0.16 alone triggers nothing and another 0.01 triggers it.
            d.OnUpdate(0.16f);
            Assert.Equal(0.0, GameLua.Run("return #hits")[0]);
            d.OnUpdate(0.01f);
            Assert.Equal(new[] { target }, (List<Actor>)GameLua.Run("return hits[1]")[0]);
            target.m_death = true;
            // The total of 0.34 s passes the second frame; the target is now dead, so Lua is still
            // called once but with an empty list, and the action finishes after its last frame.
            d.OnUpdate(0.17f);
            Assert.Empty((List<Actor>)GameLua.Run("return hits[2]")[0]);
            Assert.True(d.m_finish);
        }

        [Fact]
        public void SkillEffectHitsEnemiesAtItsFramesAddsItsBuffsAndRemovesItself()
        {
            Prefab("Arts/FX/Prefab/fx/quake", @"{""type"":""GameObject"",""name"":""quake"",""components"":[
                {""type"":""SkillEffect"",""fields"":{""damageFrame"":""3,6"",""buffIds"":[10029]}},
                {""type"":""BoxCollider"",""fields"":{""size"":[2,1,2]}},{""type"":""NcCurveAnimation"",""fields"":{""m_fDurationTime"":0.5}}]}");
            Battle(EffectSkill("SkillActionEffect", "fx/quake") + @"
                hits, buffs = {}, {}
                function Battle.CalDamage(atk, targets, id) hits[#hits + 1] = targets end
                function Battle.addBuff(atk, def, buff) buffs[#buffs + 1] = buff end");
            var atk = MakeActor("atk", Vector3.zero, ActorCamp.Camp_A);
            var enemy = MakeActor("enemy", new Vector3(0, 0, 1.5f), ActorCamp.Camp_B);
            MakeActor("friend", new Vector3(1, 0, 0), ActorCamp.Camp_A);
            atk.transSelfAction(ActionType.Attack, 1004);
            GameLua.Steps(4);
            Assert.NotNull(GameObject.Find("quake(Clone)"));
            GameLua.Steps(26);
            // The second hit must list only the enemy, not the friendly actor; two addBuff calls
            // are expected, the first with id 10029.
            var r = GameLua.Run("return #hits, hits[2], #buffs, buffs[1]");
            Assert.Equal(2.0, r[0]);
            Assert.Equal(new[] { enemy.gameObject }, (List<GameObject>)r[1]);
            Assert.Equal(new object[] { 2.0, 10029.0 }, new[] { r[2], r[3] });
            Assert.Null(GameObject.Find("quake(Clone)"));
        }

        [Fact]
        public void ManaOrbFliesToTheEnemyAndBackAndRefillsTheCastersManaUpToItsCap()
        {
            Prefab("Arts/FX/Prefab/skillhuman01/human@skill14_05", @"{""type"":""GameObject"",""name"":""orb"",""components"":[{""type"":""SkillSMEffect""}]}");
            Battle(@"
                function Battle.createSkill(id, actor)
                    local s = SkillBase.New()
                    s.m_skillID = id
                    local sm = SkillActionEffectSM.New()
                    sm.m_skill = s
                    sm.damage_formula = 'mp'
                    sm:SetAnim('fx/sm')
                    s:AddAction(sm)
                    actor:AddSkill(id, s)
                end
                function Battle.executionFormula(f, n, lv) return 30 end", () => GameObject.Find("UI Root").AddComponent<UIController>());
            var atk = MakeActor("atk", Vector3.zero, ActorCamp.Camp_A);
            var enemy = MakeActor("enemy", new Vector3(0, 0, 1), ActorCamp.Camp_B);
            atk.setAttrValue("upper_mp", 100);
            atk.setAttrValue("mp", 80);
            atk.transSelfAction(ActionType.Attack, 1006);
            GameLua.Steps(8);
            var orb = GameObject.Find("orb(Clone)");
            // After eight steps the orb must be roughly halfway to the enemy at z 1, and the enemy
            // must have turned its target to the attacker.
            Assert.InRange(orb.transform.position.z, 0.3f, 0.7f);
            Assert.Same(atk.gameObject, enemy.m_target);
            GameLua.Steps(20);
            Assert.True(orb == null);
            Assert.Equal(100, atk.getAttrValue("mp"));
        }

        [Fact]
        public void MovingEffectGoesForwardForItsTimeThenPullsTheEnemiesNearWhereItStops()
        {
            Prefab("Arts/FX/Prefab/skillhuman01/human@skill16_03", @"{""type"":""GameObject"",""name"":""hand"",""components"":[{""type"":""SkillEffect""}]}");
            Prefab("Arts/FX/Prefab/skillhuman01/human@skill16_01", @"{""type"":""GameObject"",""name"":""pull"",""components"":[
                {""type"":""SkillAttractMonster"",""fields"":{""resetTime"":0.5}},{""type"":""BoxCollider"",""fields"":{""size"":[2,1,2]}},
                {""type"":""NcCurveAnimation"",""fields"":{""m_fDurationTime"":1}}]}");
            Battle(@"
                function Battle.createSkill(id, actor)
                    local s = SkillBase.New()
                    s.m_skillID = id
                    local mv = SkillActionEffectMove.New()
                    mv.m_skill = s
                    mv.m_effectTime = 0.5
                    s:AddAction(mv)
                    actor:AddSkill(id, s)
                end", () =>
                {
                    // The walkable ground covers a 20x20 area under the moving effect's whole
                    // path, with its top surface at y 0.
                    var ground = new GameObject("ground");
                    ground.layer = LayerMask.NameToLayer("walkable");
                    ground.transform.position = new Vector3(0, -0.5f, 0);
                    ground.AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
                });
            var atk = MakeActor("atk", Vector3.zero, ActorCamp.Camp_A);
            var enemy = MakeActor("enemy", new Vector3(0, 0, 3.5f), ActorCamp.Camp_B);
            atk.transSelfAction(ActionType.Attack, 1007);
            GameLua.Steps(20);
            Assert.False(enemy.m_bAttract);
            GameLua.Steps(10);
            // The pull effect must appear between z 2 and 2.5, where the moving effect stopped,
            // and draw in the enemy at 3.5, putting it into Move.
            Assert.InRange(GameObject.Find("pull(Clone)").transform.position.z, 2f, 2.5f);
            Assert.True(enemy.m_bAttract);
            Assert.Equal(ActionType.Move, enemy.getCurStatusType());
            // Sixty steps outlast the pull's resetTime 0.5 and its curve duration 1, so the enemy
            // is released.
            GameLua.Steps(30);
            Assert.False(enemy.m_bAttract);
        }

        [Fact]
        public void PullEffectDrawsEnemiesToItThenLetsThemGo()
        {
            Prefab("Arts/FX/Prefab/fx/pull", @"{""type"":""GameObject"",""name"":""pull"",""components"":[
                {""type"":""SkillEffectAttract"",""fields"":{""resetTime"":0.5}},{""type"":""BoxCollider"",""fields"":{""size"":[3,1,3]}}]}");
            var battle = Battle(EffectSkill("SkillActionEffect", "fx/pull") + @"
                function Battle.getAttractNum(id, formula) return 1 end");
            // The player controller is set on the returned battle after its first step but before
            // the cast.
            battle.m_playerController = new GameObject("player").AddComponent<PlayerController>();
            var atk = MakeActor("atk", Vector3.zero, ActorCamp.Camp_A);
            var enemy = MakeActor("enemy", new Vector3(0, 0, 2), ActorCamp.Camp_B);
            atk.transSelfAction(ActionType.Attack, 1005);
            GameLua.Steps(5);
            Assert.True(enemy.m_bAttract);
            Assert.Equal(ActionType.Move, enemy.getCurStatusType());
            // After the 0.5 reset time has passed, the enemy must be released and back in Idle.
            GameLua.Steps(25);
            Assert.False(enemy.m_bAttract);
            Assert.Equal(ActionType.Idle, enemy.getCurStatusType());
        }
    }
}
