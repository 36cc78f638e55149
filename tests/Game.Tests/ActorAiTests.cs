/*
 * Each test starts a dungeon with Dungeon.Start, which returns the hero and can take Lua text that
 * redefines Battle functions. It then places actors through Dungeon.Actor or bare GameObjects and
 * sets them up with Lua code run by Dungeon.Lua or GameLua.Run, and GameLua.Steps moves the game
 * on. Asserts placed right after a Lua call, with no Steps between, check what that call did by
 * itself. Results are read from positions, getCurStatusType, targets and attack slots, and from
 * the counts Dungeon.Calls gives for named Lua functions.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ActorAiTests : AssetFolderTest
    {
        // A monster as Lua sets it up: its "detect" trigger child, its AI type and distances, Init, the monster
        // list, 100 hp and a normal attack of range 1.5 (Battle.createSkill).
        static MonsterController Monster(Vector3 pos, int aiType, string setup = "")
        {
            // Every monster from this helper is named "m" and gets uniqueId 'u1' and monster id 5,
            // so a test that finds it by name, as the guide pet test does, relies on there being
            // only one.
            var m = Dungeon.Actor<MonsterController>("m", pos);
            var detect = new GameObject("detect");
            // Passing false keeps detect's local position at zero, so the trigger sphere sits on
            // the monster; with true it would keep its world spot, e.g. local (-6, 0, 0) under a
            // monster at (6, 0, 0).
            detect.transform.SetParent(m.transform, false);
            var sphere = detect.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            // Radius 3 matches the _view_distance set below; the tests expect it to become 8, the
            // _pursuit_distance, once the monster has a target, and to return to 3 after a
            // fallback.
            sphere.radius = 3;
            detect.AddComponent<MonsterDetectArea>();
            // setup is pasted just before the closing end, so it runs after Init and the skill are
            // set up, e.g. "m.m_surviveTime = 5" for the chest monster.
            Dungeon.Lua("function(m) m.m_ai_type = " + aiType + " m._view_distance = 3 m._pursuit_distance = 8 m.m_uniqueId = 'u1'\n"
                + " m:Init() m:SetMonsterId(5) m:setAttrValue('upper_hp', 100) m:setAttrValue('hp', 100) Battle.createSkill(2001, m) " + setup + " end", m);
            return m;
        }

        [Fact]
        public void MonsterAggroesWhenTheHeroEntersItsDetectAreaThenChasesToItsSlotAndAttacks()
        {
            var hero = Dungeon.Start("function Battle.activeMonsterAndGetCd(uid) return 3 end");
            var m = Monster(new Vector3(6, 0, 0), 1);
            // The hero is given a Move with (3, 0, 0), toward the monster at x = 6, so it has to
            // reach the radius-3 detect sphere before the monster takes it as its target.
            hero.transSelfAction(ActionType.Move, 3f, 0f, 0f);
            GameLua.Steps(200);
            Assert.Same(hero.gameObject, m.m_target);
            // The detect sphere has grown from the view distance 3 to the pursuit distance 8 set
            // in Monster.
            Assert.Equal(8, m.transform.Find("detect").GetComponent<SphereCollider>().radius);
            // The monster has taken a slot on the hero: the hero's m_attackPointTarget at the
            // monster's m_attackPointIndex refers back to it.
            Assert.Same(m, hero.m_attackPointTarget[m.m_attackPointIndex]);
            GameLua.Steps(200);
            Assert.True(Dungeon.Calls("playSkillCallLua") >= 1);
            // The 1.5 upper bound is the reach of the normal attack the helper gives the monster,
            // so it must have stopped within striking range.
            Assert.InRange(Vector3.Distance(m.transform.position, hero.transform.position), 1f, 1.5f);
        }

        [Fact]
        public void FallbackFromLuaSendsTheMonsterHomeHealedAndFreesItsSlot()
        {
            var hero = Dungeon.Start();
            var m = Monster(new Vector3(6, 0, 0), 1);
            // SetTarget from Lua gives the target without the detect trigger; the next assert
            // checks that the monster has left x = 6, so the later home check proves a move back.
            Dungeon.Lua("function(m, h) m:SetTarget(h) end", m, hero.gameObject);
            GameLua.Steps(150);
            Assert.NotEqual(6, m.transform.position.x);
            // The slot is read now because the fallback is expected to free it, and afterwards the
            // hero's entry at this saved index is checked.
            int slot = m.m_attackPointIndex;
            // hp is dropped to 20 first, so that reading 100 afterwards shows the fallback healed
            // the monster.
            Dungeon.Lua("function(m) m:setAttrValue('hp', 20) m:doFallback() end", m);
            // No steps run after doFallback, so the return home, the heal, the Idle state and the
            // cleared target all happen inside that call; Assert.Equal uses Vector3.Equals, which
            // compares components exactly, so the monster must be put back at exactly (6, 0, 0).
            Assert.Equal(new Vector3(6, 0, 0), m.transform.position);
            Assert.Equal(100, m.getAttrValue("hp"));
            Assert.Equal(ActionType.Idle, m.getCurStatusType());
            Assert.Null(m.m_target);
            Assert.Null(hero.m_attackPointTarget[slot]);
            // The detect sphere is back at the view distance 3.
            Assert.Equal(3, m.transform.Find("detect").GetComponent<SphereCollider>().radius);
            Assert.Equal(1, Dungeon.Calls("monsterDoFallCallLua"));
        }

        [Fact]
        public void WormHidesWithoutATargetAndComesOutToStrikeTheHeroComingNear()
        {
            var hero = Dungeon.Start();
            // aiType 3 at x = 5; 20 steps with no target are expected to leave it hidden in Idle2,
            // where _bCanBeHit is false.
            var m = Monster(new Vector3(5, 0, 0), 3);
            GameLua.Steps(20);
            Assert.Equal(ActionType.Idle2, m.getCurStatusType());
            Assert.False(m._bCanBeHit);
            // At x = 3.8 the hero is 1.2 from the worm, inside the radius-3 detect sphere, and two
            // steps are expected to bring the worm out in Enter.
            hero.transform.position = new Vector3(3.8f, 0, 0);
            GameLua.Steps(2);
            Assert.Equal(ActionType.Enter, m.getCurStatusType());
            GameLua.Steps(30);
            // Exactly one skill is expected in those 30 steps, not one per step.
            Assert.Equal(1, Dungeon.Calls("playSkillCallLua"));
        }

        [Fact]
        public void ChestMonsterWandersOnceActiveThenDisappearsWhenLuaSaysSo()
        {
            var hero = Dungeon.Start();
            // aiType 2 with m_surviveTime 5 added through the setup text; it is expected to stay
            // Idle until m_bFirstActive is set and to be moving one step later.
            var m = Monster(new Vector3(10, 0, 0), 2, "m.m_surviveTime = 5");
            GameLua.Steps(30);
            Assert.Equal(ActionType.Idle, m.getCurStatusType());
            m.m_bFirstActive = true;
            GameLua.Steps(1);
            Assert.Equal(ActionType.Move, m.getCurStatusType());
            // onDisappear alone, with no step after it, is expected to deactivate the object,
            // report OnMonsterDeath once and empty LevelBattle's monster list, which held only
            // this monster.
            Dungeon.Lua("function(m) m:onDisappear() end", m);
            Assert.False(m.gameObject.activeSelf);
            Assert.Equal(1, Dungeon.Calls("OnMonsterDeath"));
            Assert.Empty(LevelBattle.getInstance().getMonsterList());
        }

        [Fact]
        public void TrapStrikesTheHeroWhoWalksIntoIt()
        {
            // The redefined Battle.playSkillCallLua sets the Lua global struck to whether the
            // defender was the player controller; each call overwrites it, so the final check sees
            // only the last strike.
            var hero = Dungeon.Start("function Battle.playSkillCallLua(id, atk, def) struck = def == LevelBattle.getInstance().m_playerController end");
            var go = new GameObject("trap");
            go.transform.position = new Vector3(3, 0, 0);
            go.AddComponent<Animator>();
            var box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            // The 1 by 2 by 1 trigger box at x = 3 lies in the path of the hero's Move with (5, 0,
            // 0).
            box.size = new Vector3(1, 2, 1);
            var trap = go.AddComponent<TrapController>();
            Dungeon.Lua("function(t) t:Init() Battle.createSkill(3001, t) end", trap);
            hero.transSelfAction(ActionType.Move, 5f, 0f, 0f);
            GameLua.Steps(150);
            Assert.Equal(true, GameLua.Run("return struck")[0]);
            // Init is expected to have marked the controller as a trap.
            Assert.Equal(ActorType.Trap, trap.m_actorType);
        }

        [Fact]
        public void EntityTellsLuaWhenTheHeroEntersAndLeaves()
        {
            var hero = Dungeon.Start();
            var go = new GameObject("chest");
            go.transform.position = new Vector3(2, 0, 0);
            var box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            go.AddComponent<EntityController>();
            // The EntityController is found through Lua by the object's name; log starts empty,
            // entry appends "in " and exit appends "out", so "in out" means exactly one entry
            // followed by one exit, where a second pass would give "in outin ".
            GameLua.Run("local e = UnityEngine.GameObject.Find('chest'):GetComponent('EntityController') log = ''\n"
                + "e:SetLuaTriggerCallback(function() log = log .. 'in ' end) e:SetLuaExitTriggerCallback(function() log = log .. 'out' end)");
            hero.transSelfAction(ActionType.Move, 5f, 0f, 0f);
            // The 300 steps give the hero time to walk into the box at x = 2 and out past it.
            GameLua.Steps(300);
            Assert.Equal("in out", GameLua.Run("return log")[0]);
        }

        [Fact]
        public void ArenaOpponentCarriesItsTitleOverItAndDropsItWhenKilled()
        {
            Dungeon.Start();
            var opp = Dungeon.Actor<PvpController>("Pvp", new Vector3(3, 0, 2));
            var title = new GameObject("title");
            // o is a Lua global so later GameLua.Run calls can reach it; the title is linked
            // before Init, and hp is set to 50.
            GameLua.Run("o = UnityEngine.GameObject.Find('Pvp'):GetComponent('PvpController') o.m_TitleSp = UnityEngine.GameObject.Find('title')\n"
                + " o:Init() o:setAttrValue('upper_hp', 50) o:setAttrValue('hp', 50)");
            GameLua.Steps(1);
            Camera ui = UIController.getInstance().m_camera.GetComponent<Camera>();
            // The title's x must match the opponent's position taken to the screen by the main
            // camera and back into the world by the UI camera, to 3 decimal places.
            Assert.Equal(ui.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(opp.transform.position)).x, title.transform.position.x, 3);
            // 60 damage against 50 hp is expected to kill the opponent at once, without a step,
            // with the player controller as the attacker.
            GameLua.Run("o:DealDamage(LevelBattle.getInstance().m_playerController, false, false, false, 60, 1, 1)");
            Assert.Equal(ActionType.Dead, opp.getCurStatusType());
            GameLua.Steps(1);
            // The title is expected to be gone one step after the death; the check uses == so that
            // UnityEngine.Object's equality decides, under which, as in Unity, a destroyed object
            // equals null.
            Assert.True(title == null);
        }

        [Fact]
        public void PetFollowsItsMasterAndAttacksHisTarget()
        {
            var hero = Dungeon.Start();
            var pet = Dungeon.Actor<PetController>("pet", new Vector3(-4, 0, 0));
            // The pet gets the player controller as its master through createAi, a skill 4003 with
            // only its id set, and a skill 4001 that needs a target, reaches 3 and has a maximum
            // cooldown of 1.
            GameLua.Run("local p = UnityEngine.GameObject.Find('pet'):GetComponent('PetController') p:Init() p:setParam(1, 1.5, -1) p:createAi(LevelBattle.getInstance().m_playerController)\n"
                + " local skip = SkillBase.New() skip.m_skillID = 4003 p:AddSkill(4003, skip)\n"
                + " local sb = SkillBase.New() sb.m_skillID = 4001 sb.m_bRequireTarget = true sb.m_skillDis = 3 sb.m_maxCd = 1 p:AddSkill(4001, sb)");
            GameLua.Steps(250);
            // After 250 steps the pet is expected to have walked from x = -4 to within 0.5 to 1.5
            // of the hero, and the hero to list it as its only pet.
            Assert.InRange(Vector3.Distance(pet.transform.position, hero.transform.position), 0.5f, 1.5f);
            Assert.Equal(new Actor[] { pet }, hero.GetPet());
            // After the hero jumps to x = -10, one step is expected to leave the pet only 0.7 to
            // 0.9 away, so it keeps up with its master within a single step.
            hero.transform.position = new Vector3(-10, 0, 0);
            GameLua.Steps(1);
            Assert.InRange(Vector3.Distance(pet.transform.position, hero.transform.position), 0.7f, 0.9f);
            // An aiType 0 monster; targeting it from C# through hero.SetTarget is expected to make
            // the pet take the same target and strike it.
            var m = Monster(new Vector3(-6, 0, 3), 0);
            hero.SetTarget(m.gameObject);
            GameLua.Steps(250);
            Assert.Same(m.gameObject, pet.m_target);
            Assert.True(Dungeon.Calls("playSkillCallLua") >= 1);
        }

        [Fact]
        public void GuidePetChasesTheTargetItIsGivenAndStrikesIt()
        {
            Dungeon.Start();
            var pet = Dungeon.Actor<PetController>("guide", new Vector3(-1, 0, 2));
            var m = Monster(new Vector3(3, 0, 3), 0);
            GameLua.Run("local g = UnityEngine.GameObject.Find local p = g('guide'):GetComponent('PetController') p:Init() p:setParam(1, 1.5, -1) Battle.createSkill(4002, p)\n"
                + " p:createAi4Guide(LevelBattle.getInstance().m_playerController, g('m'))");
            GameLua.Steps(30);
            // Within 30 steps the guide is expected to be chasing.
            Assert.Equal(ActionType.Pursuit, pet.getCurStatusType());
            GameLua.Steps(250);
            // At least two skill plays show that it strikes more than once, and it ends 1 to 1.5
            // from the monster.
            Assert.True(Dungeon.Calls("playSkillCallLua") >= 2);
            Assert.InRange(Vector3.Distance(pet.transform.position, m.transform.position), 1f, 1.5f);
        }
    }
}
