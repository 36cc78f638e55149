// PvP (PVX*) actors driven from Lua through PVXActorWrap, PVXInputWrap, PVXEntityWrap and PVXEffectAbsorptionMpWrap,
// the arena opponent (PvpController) and the model spinner. The Lua modules the C# code calls (TableData, Battle,
// PVXBattleModel, SoundManager) are the callers' and are stood in here: every call is recorded in `calls`/`last`.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Most tests build the scene with Arena and models with Actor, set the actors up through the
    /// Lua setup function, then drive them with Lua calls and GameLua.Steps. Results are read from
    /// the actors' C# fields and from the calls/last record on the Lua side.
    /// </summary>
    public class PvpTests : AssetFolderTest
    {
        /// <summary>
        /// stub(name, t) makes the global name a table whose keys in t are real functions. Any
        /// other key f yields a function that appends "name.f" to calls, stores table.pack of its
        /// arguments (with count n) in last["name.f"], and returns nil. Skill 101 costs nothing.
        /// Skill 201 costs 10 mp, cools for 1.5 s, and has skill_target plus skill_distance 3.
        /// getEntityConfig's objects_hit '3' becomes an entity's hp.
        /// </summary>
        const string Modules = @"
calls, last = {}, {}
local function stub(name, t)
  _G[name] = setmetatable(t or {}, {__index = function(_, f)
    return function(...)
      local k = name .. '.' .. f
      calls[#calls + 1] = k
      last[k] = table.pack(...)
      return nil
    end
  end})
end
function count(k) local n = 0 for _, c in ipairs(calls) do if c == k then n = n + 1 end end return n end
skills = {
  [101] = {skill_casttype = '0', skill_cd = '0.5', skill_consume_type = '2', skill_consume_value = '0'},
  [201] = {skill_casttype = '1', skill_cd = '1.5', skill_consume_type = '2', skill_consume_value = '10', skill_target = '1', skill_distance = '3'},
}
effects = {
  [101] = {skill_action_name = 'attack01', skill_move = '0'},
  [201] = {skill_action_name = 'skill01', skill_move = '0', skill_effect_name = 'fx/ring|fx/hand', skill_effect_point = '|hand'},
}
buffs = {}
stub('TableData', {
  getSkillCast = function(_, id) return skills[id] end,
  getSkillEffect = function(_, id) return effects[id] end,
  getSkillDesc = function() return nil end,
  getBuffById = function(_, id) return buffs[id] end,
  getEntityConfig = function() return {objects_hit = '3', death_type = '0', destroy_type = '1'} end,
})
stub('Battle', {
  getSkillLevel = function() return 1 end,
  executionFormula = function(v) return tonumber(v) end,
  getEffectTime = function() return 1 end,
  getPlayerAtkNearMonsterRange = function() return 3 end,
})
stub('PVXBattleModel', {executionFormula = function(v) return tonumber(v) end, getTopUI = function() return UnityEngine.GameObject.Find('TopUI') end})
stub('SoundManager')
InputManager = {ACTOR_ROTATE_SPEED = 5}
GameMain = {playerPosition = 1}
Table = {GetMixedValById = function() return '0.1' end}
function Battle.getSkillWarningTime() return 0, '' end
-- what the game's Lua does with the PVXActor it has added to the named model
function setup(name, uid, kind, self, team)
  local a = UnityEngine.GameObject.Find(name):GetComponent('PVXActor')
  local attr = ActorAttr.New()
  attr.hp, attr.upper_hp, attr.mp, attr.upper_mp, attr.speed = 100, 100, 50, 50, 4
  a.m_uniqueId, a.m_actorType, a.m_attr, a.m_bSelfPlayer = uid, kind, attr, self
  a.team_id, a.m_actorCamp, a.m_normalSkillId = team, team == 1 and ActorCamp.Camp_A or ActorCamp.Camp_B, 101
  a:initParams()
  _G[uid] = a
  if self then LevelBattle.getInstance().m_pvxMasterActor = a end
  return a
end";

        /// <summary>
        /// Created once for the class and shared by its tests; Asset writes the Resources files
        /// there and Arena points Application.dataPath at it.
        /// </summary>
        static readonly string Data = Directory.CreateTempSubdirectory("pvp").FullName;

        public override void Dispose()
        {
            base.Dispose();
            // A raycast hit left in this static by a touch would otherwise carry into the next
            // test.
            UICamera.lastHit = default(RaycastHit);
        }

        static object[] Lua(string code)
        {
            return GameLua.Run(code);
        }

        static double Num(string expr)
        {
            return Convert.ToDouble(Lua("return " + expr)[0]);
        }

        // A Resources file (JSON with ' for ").
        static void Asset(string path, string json)
        {
            // JSON written with ' fits in C# strings without escaping; every ' is swapped, so
            // values cannot contain one.
            Resource(Data, path, json.Replace('\'', '"'));
        }

        // The battle scene: LevelBattle with its loader and pools, the room "map1/12" (at x = 10) with walkable ground,
        // the main camera looking down, and the UI root with its UIController.
        void Arena()
        {
            // Modules is loaded before any C# code calls TableData, Battle or PVXBattleModel.
            GameLua.Start(Modules);
            Application.dataPath = Data;
            GlobalDefine.IsUseResources = true;
            Asset("Shaders/CameraGray", "{'type':'Shader'}");
            // '%' marks the label's last component and is replaced per label: pool components for
            // the first three, DestroySelfDelayTime for the heal and miss labels.
            const string label = "{'type':'GameObject','components':[{'type':'UILabel'},{'type':'ResetTweenPos'},{'type':'TweenPosition'},"
                + "{'type':'TweenScale'},{'type':'TweenAlpha'},{'type':'%'}]}";
            Asset("UI/Battle/monsterLoseHpLabel", label.Replace("%", "PoolMonsterLb"));
            Asset("UI/Battle/playerLoseHpLabel", label.Replace("%", "PoolPlayerLb"));
            Asset("UI/Battle/petLabel", label.Replace("%", "PoolPetLb"));
            Asset("UI/Battle/addBloodLabel", label.Replace("%", "DestroySelfDelayTime"));
            Asset("UI/Battle/missLabel", label.Replace("%", "DestroySelfDelayTime"));
            Asset("UI/Battle/UIBlood", "{'type':'GameObject','children':[{'name':'IconSprite'},{'name':'UIBlood','components':[{'type':'UISlider'}]}]}");
            var battle = new GameObject("LevelBattle");
            battle.AddComponent<AssetLoader>();
            battle.AddComponent<LevelBattle>();
            // Room 12 under map1 sits at x = 10. Server messages give positions relative to it, so
            // room point (0, 0, 3) is world (10, 0, 3).
            var room = new GameObject("12").transform;
            room.SetParent(new GameObject("map1").transform, false);
            room.position = new Vector3(10, 0, 0);
            var ground = new GameObject("ground");
            // The 100 × 1 × 100 box is centred at y = -0.5, so its top is the y = 0 plane on the
            // walkable layer.
            ground.layer = LayerMask.NameToLayer("walkable");
            ground.transform.SetParent(room, false);
            ground.transform.localPosition = new Vector3(0, -0.5f, 0);
            ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
            var cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            // 20 units up and pitched 90 degrees, so the camera looks straight down on the arena.
            cam.transform.position = new Vector3(10, 20, 0);
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);
            cam.AddComponent<Camera>();
            cam.AddComponent<CameraGray>();
            var ui = GameObject.Find("UI Root");
            ui.transform.Find("Camera").gameObject.AddComponent<UICamera>();
            ui.AddComponent<AssetLoader>();
            ui.AddComponent<UIController>();
            var pool = battle.AddComponent<PoolMrg>();
            Lua("LevelBattle.getInstance().m_assetLoader:LoadingAsset()");
            // Steps until PoolMrg.GetInstance returns this pool, for at most 10 steps; it stops
            // early and does not fail if that never happens.
            for (int i = 0; i < 10 && PoolMrg.GetInstance() != pool; i++)
            {
                GameLua.Steps(1);
            }
        }

        // A model as the game's Lua gets it: Animator with the clip lengths, CharacterController, a "hand" bone.
        PVXActor Actor(string name, float x, float z, bool controller = true)
        {
            var go = new GameObject(name);
            go.transform.position = new Vector3(x, 0, z);
            // Clip lengths set the timing the tests check; attack01 is 0.5 s.
            var clips = new[] { Clip("idle", 1), Clip("run", 1), Clip("attack01", 0.5f), Clip("skill01", 1), Clip("die", 1) };
            go.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = clips };
            // Passing false leaves the model without a CharacterController; the tests do this for
            // the actors they target.
            if (controller)
            {
                go.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
            }
            // Effects with the point "hand" are parented here, as in hand/hand(Clone) and
            // hand/aura(Clone).
            new GameObject("hand").transform.SetParent(go.transform, false);
            return go.AddComponent<PVXActor>();
        }

        static AnimationClip Clip(string name, float length)
        {
            return new AnimationClip { name = name, length = length };
        }

        static string State(PVXActor a)
        {
            // The status enum as a string, so asserts compare names such as "Idle".
            return a.getCurStatusType().ToString();
        }

        [Fact]
        public void LuaSetsUpAnActorThatTheFramesDrive()
        {
            Arena();
            var p = Actor("p", 10, 0);
            var e = Actor("e", 14, 0, false);
            Lua("setup('p', 'p1', PVXActorType.Player, true, 1) setup('e', 'e1', PVXActorType.Player, false, 2)");
            GameLua.Steps(3);
            // After three steps the actor is registered under its uid, Idle, with setup's hp and a
            // "Show(Clone)" child.
            Assert.True((bool)Lua("return LevelBattle.getInstance():getPvxActorByUid('p1') == p1")[0]);
            Assert.Equal("Idle", State(p));
            Assert.Equal(100f, p.m_attr.hp);
            Assert.NotNull(p.transform.Find("Show(Clone)"));
            p.m_target = e.gameObject;
            GameLua.Steps(1);
            Assert.Equal("Pursuit", State(p)); // the next frame's Idle update goes after the living target
        }

        [Fact]
        public void StateMachineRunsAttackDeathAndRelive()
        {
            Arena();
            var a = Actor("a", 10, 0);
            // RTCharacter (18, absent from PVXActorTypeWrap) is the type that dies in place and comes back
            Lua("setup('a', 'a1', PVXActorType.IntToEnum(18), true, 2)");
            // Skill 101 puts the actor in Attack at once, before any step, with the skill as
            // m_curSkill.
            Lua("a1:onReceiveSkillMsg(101, {x = 0, y = 0, z = 0, w = 1})");
            Assert.Equal("Attack", State(a));
            Assert.Equal(101, a.m_curSkill.m_skillId);
            // Still Attack after 20 steps and Idle by step 26: the end of the clip falls between
            // them, and m_curSkill is then cleared.
            GameLua.Steps(20);
            Assert.Equal("Attack", State(a));
            GameLua.Steps(6);
            Assert.Equal("Idle", State(a)); // attack01 lasts 0.5 s
            Assert.Null(a.m_curSkill);
            // While dead, the skill and move messages are ignored. The state stays Dead, the main
            // camera goes grey, and Lua's relive layer is asked for once.
            Lua("a1:onDead(false) a1:onReceiveSkillMsg(101, {x = 0, y = 0, z = 0, w = 1}) a1:onReceiveMoveMsg(12, {x = 0, y = 0, z = 3})");
            Assert.Equal("Dead", State(a));
            Assert.True(Camera.main.GetComponent<CameraGray>().enabled);
            Assert.Equal(1.0, Num("count('PVXBattleModel.showReliveLayer')"));
            Lua("a1:relive()");
            // Relive holds after 9 steps and gives way to Idle by step 11, which clears m_death.
            GameLua.Steps(9);
            Assert.Equal("Relive", State(a));
            GameLua.Steps(2);
            Assert.Equal("Idle", State(a)); // after 0.2 s
            Assert.False(a.m_death);
        }

        [Fact]
        public void ServerMessagesMoveCastAndHurtTheNamedActor()
        {
            Arena();
            var a = Actor("a", 10, 0);
            var e = Actor("e", 14, 0, false);
            Lua("setup('a', 'a1', PVXActorType.Player, false, 1) setup('e', 'e1', PVXActorType.Player, false, 2)");
            // Room 12 point (0, 0, 3) is world (10, 0, 3). At speed 4, the 3-unit walk fits in 80
            // steps and ends within 0.2.
            Lua("a1:onReceiveMoveMsg(12, {x = 0, y = 0, z = 3})");
            Assert.Equal("Move", State(a));
            GameLua.Steps(80);
            Assert.Equal("Idle", State(a));
            Assert.InRange(Vector3.Distance(a.transform.position, new Vector3(10, 0, 3)), 0, 0.2f);
            Lua("a1:onBackPosition(12, {x = 0, y = 0, z = -2})"); // teleport into room 12 (at x = 10)
            Assert.Equal(new Vector3(10, 0, -2), a.transform.position);
            // onUseSkill places the caster at the room point at once, (2, 0, 0) plus x 10 = (12,
            // 0, 0), then targets e1 and attacks.
            Lua("a1:onUseSkill('e1', 201, 12, {x = 2, y = 0, z = 0})");
            Assert.Equal(new Vector3(12, 0, 0), a.transform.position);
            Assert.Same(e.gameObject, a.m_target);
            Assert.Equal("Attack", State(a));
            // The 88 is the hp to set, not the damage: hp becomes 88, not 100 - 12.1. e turns
            // toward its attacker, from (14, 0, 0) to (12, 0, 0), which is yaw 270.
            Lua("e1:dealDamage(a1, false, false, false, 12.1, 1, 201, 88, 50)");
            Assert.Equal(88f, e.m_attr.hp);
            Assert.Equal(270f, e.transform.eulerAngles.y, 1);
        }

        [Fact]
        public void PlayerInputGoesToTheServerThroughLua()
        {
            Arena();
            var p = Actor("p", 10, 0);
            var e = Actor("e", 12, 0, false);
            // The Pvp layer and a collider centred 1 up let the screen touch on the enemy hit it.
            e.gameObject.layer = LayerMask.NameToLayer("Pvp");
            e.gameObject.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
            Lua("setup('p', 'p1', PVXActorType.Player, true, 1) setup('e', 'e1', PVXActorType.Player, false, 2)");
            new GameObject("input").AddComponent<PVXInput>();
            // the host's finger: under the UI camera a pixel is a unit, the joystick below the centre, a button above it
            GameLua.PixelUiCamera(new Vector3(1000, 200, -10));
            GameLua.UiButton(new Vector3(1000, 300, 0));
            GameLua.Device("touch 640 460");
            Assert.Equal("Idle", State(p));
            Vector3 enemy = Camera.main.WorldToScreenPoint(e.transform.position + Vector3.up);
            // Touching the enemy's collider centre, projected to the screen, selects it and starts
            // Pursuit. Invariant formatting keeps a dot as the decimal separator in any culture.
            GameLua.Device(FormattableString.Invariant($"touch {enemy.x} {enemy.y}"));
            Assert.Same(e.gameObject, p.m_target);
            Assert.Equal("Pursuit", State(p));
            Dungeon.Joystick();
            Lua("LevelBattle.getInstance().PVX_BATTLE = true");
            // The joystick drag switches p to MoveJoy and drops the target; the later frames carry
            // it along +z past 0.5.
            Host.Program.Frames(new ConcurrentQueue<string>(new[] { "drag Joystick 0 40" }), 1, 0.02f);
            Assert.Equal("MoveJoy", State(p));
            Assert.Null(p.m_target);
            GameLua.Steps(10);
            Host.Program.Frames(new ConcurrentQueue<string>(), 2, 0.02f);
            Assert.True(p.transform.position.z > 0.5f);
            // After the drag ends, skill 201 picks e again, and the server call carries "e1" as
            // its second argument.
            Lua("input = PVXInput.getInstance() input:onDragEnd() input:PlaySkill(201)");
            Assert.Equal("Attack", State(p));
            Assert.Same(e.gameObject, p.m_target);
            Assert.Equal("e1", Lua("return last['PVXBattleModel.playerUseSkill'][2]")[0]);
            // with the battle run by Lua, the input only goes on to Lua
            Lua("LevelBattle.getInstance().PVX_BATTLE_LUA = true input:PlaySkill(101) input:onDragEnd()");
            Assert.Equal(1.0, Num("last['PVXBattleModel.playerUseSkill'].n"));
            Assert.Equal(1.0, Num("count('PVXBattleModel.playerIdleAction')"));
            Assert.Equal(201, p.m_curSkill.m_skillId);
        }

        [Fact]
        public void BlinkSkillPutsThePlayerBehindItsTargetInTheRoomAndSendsThePointInRoomCoordinates()
        {
            Arena();
            var p = Actor("p", 10, 0);
            var e = Actor("e", 12, 0, false);
            // true keeps p's world position while it becomes a child of room 12.
            p.transform.SetParent(GameObject.Find("map1/12").transform, true);
            Lua("setup('p', 'p1', PVXActorType.Player, true, 1) setup('e', 'e1', PVXActorType.Player, false, 2)\n"
                + " skills[1021] = skills[201] effects[1021] = effects[201]");
            new GameObject("input").AddComponent<PVXInput>();
            p.m_target = e.gameObject;
            Lua("PVXInput.getInstance():PlaySkill(1021)");
            Assert.Equal("Attack", State(p));
            // p ends 1 unit from the target on -z, at (12, 0, -1). The point sent is
            // room-relative: x = 12 - 10 = 2, z = -1.
            Assert.True(Vector3.Distance(new Vector3(12, 0, -1), p.transform.position) < 0.01f);
            Assert.Equal(new object[] { 2.0, -1.0 }, Lua("local v = last['PVXBattleModel.playerUseSkill'][3] return v.x, v.z"));
        }

        [Fact]
        public void CastPlaysPaysCoolsDownAndSpawnsEffects()
        {
            Arena();
            var p = Actor("p", 10, 0);
            Lua("setup('p', 'p1', PVXActorType.Player, true, 1)");
            // The message casts directly: skill01 plays, mp drops 50 - 10 = 40, Lua gets
            // refreshMagic once, and the cooldown starts at 1.5.
            Lua("p1:onReceiveSkillMsg(201, {x = 0, y = 0, z = 0, w = 1})");
            Assert.True(p.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("skill01"));
            Assert.Equal(40f, p.m_attr.mp);
            Assert.Equal(1.0, Num("count('PVXBattleModel.refreshMagic')"));
            Assert.Equal(1.5f, p.m_skillData.Single(d => d.skillId == 201).cd);
            // After five steps, "fx/ring" with an empty point stands in the world while "fx/hand"
            // hangs under the hand bone. The cooldown has run down to 1.3–1.45, and Lua was told a
            // value under 1.5.
            GameLua.Steps(5);
            Assert.NotNull(p.transform.Find("hand/hand(Clone)"));
            Assert.NotNull(GameObject.Find("ring(Clone)"));
            Assert.InRange(p.m_skillData.Single(d => d.skillId == 201).cd, 1.3f, 1.45f);
            Assert.True(Num("last['PVXBattleModel.refreshSkillCd'][2]") < 1.5);
        }

        [Fact]
        public void CastCheckCodesReachTheSkillButton()
        {
            Arena();
            var p = Actor("p", 10, 0);
            var e = Actor("e", 20, 0, false);
            Lua("setup('p', 'p1', PVXActorType.Player, true, 1) setup('e', 'e1', PVXActorType.Player, false, 2)");
            new GameObject("input").AddComponent<PVXInput>();
            // the error code the button shows (0: none) after running `code`
            Func<string, int, double> press = (code, id) => Num("(function() last['PVXBattleModel.showErrorMsg'] = nil " + code +
                " PVXInput.getInstance():PlaySkill(" + id + ") local m = last['PVXBattleModel.showErrorMsg'] return m and m[1] or 0 end)()");
            // Codes as the asserts pin them: 7 with no target, 8 with the target 10 away beyond
            // range 3, 5 with 5 mp for a 10 mp skill, and 9 once the skill's data is gone.
            Assert.Equal(7, press("", 201));
            p.m_target = e.gameObject;
            Assert.Equal(8, press("", 201));
            e.transform.position = new Vector3(12, 0, 0);
            Assert.Equal(5, press("p1.m_attr.mp = 5", 201));
            Assert.Equal(9, press("p1.m_attr.mp = 50 skills[201] = nil", 201));
            // Redefined without skill_target and skill_distance, so the cast now goes through.
            Lua("skills[201] = {skill_casttype = '1', skill_cd = '1.5', skill_consume_type = '2', skill_consume_value = '10'}");
            Assert.Equal(0, press("", 201));
            Assert.Equal("Attack", State(p));
            Assert.Equal(0, press("calls = {}", 201)); // 10: on cooldown, silent
            Assert.Equal(0, press("skills[202] = skills[201]", 202)); // 3: another skill runs, silent
            Assert.Equal(0.0, Num("count('PVXBattleModel.playerUseSkill')"));
            Assert.Equal(201, p.m_curSkill.m_skillId);
        }

        [Fact]
        public void ServerRulesForMovesDuringSkillsAndForDamage()
        {
            Arena();
            var p = Actor("p", 10, 0);
            var e = Actor("e", 12, 0, false);
            Lua("setup('p', 'p1', PVXActorType.Player, true, 1) setup('e', 'e1', PVXActorType.Player, false, 2)");
            // A move during a skill does not end the attack; it becomes the attack's destination,
            // room point (0, 0, 3) at world (10, 0, 3).
            Lua("p1:onReceiveSkillMsg(201, {x = 0, y = 0, z = 0, w = 1}) p1:onReceiveMoveMsg(12, {x = 0, y = 0, z = 3})");
            Assert.Equal("Attack", State(p));
            Assert.Equal(new Vector3(10, 0, 3), ((PVXActionAttack)p.m_curAction).m_destination);
            GameLua.Steps(60);
            // With the first flag set, the hp 10 is not applied and no target is taken.
            Lua("p1:dealDamage(e1, true, false, false, 30, 1, 101, 10, 50)");
            Assert.Equal(100f, p.m_attr.hp);
            Assert.Null(p.m_target);
            // A plain hit applies the server hp 70 and makes the attacker p's target.
            Lua("p1:dealDamage(e1, false, false, false, 30, 1, 101, 70, 50)");
            Assert.Equal(70f, p.m_attr.hp);
            Assert.Same(e.gameObject, p.m_target);
            // This hit, carrying 35 and 3, empties the 20 energy.
            Lua("p1.m_attr.energy = 20 p1:dealDamage(e1, false, false, false, 35, 3, 101, 70, 50)");
            Assert.Equal(0f, p.m_attr.energy);
            // With _bCanBeHit off, the hp 40 is ignored and 70 stays.
            p._bCanBeHit = false;
            Lua("p1:dealDamage(e1, false, false, false, 30, 1, 101, 40, 50)");
            Assert.Equal(70f, p.m_attr.hp);
        }

        [Fact]
        public void BuffsComeTickAndGo()
        {
            Arena();
            var p = Actor("p", 10, 0);
            Lua("setup('p', 'p1', PVXActorType.Player, true, 1)");
            // The message's durations are in milliseconds. 2500 shows as 2.4–2.49 s left after
            // three steps, and the update to 1000 shows as about 0.98 s one step later.
            Lua("buffs[500] = {buff_effect = 'fx/aura', effect_point = 'hand', duration_time = '2.5', duration_type = '0'}");
            Lua("p1:onAddBuffMsg(500, 2500)");
            Assert.Equal(500.0, Num("last['PVXBattleModel.addBuffIcon'][1]"));
            GameLua.Steps(3);
            // The buff effect hangs on the "hand" point named by effect_point.
            var aura = p.transform.Find("hand/aura(Clone)");
            Assert.NotNull(aura);
            Assert.InRange(Num("last['PVXBattleModel.refreshBuffCd'][2]"), 2.4, 2.49);
            Lua("p1:onUpdateBuff(500, 1000)");
            GameLua.Steps(1);
            Assert.InRange(Num("last['PVXBattleModel.refreshBuffCd'][2]"), 0.97, 0.99);
            // Removal empties m_buffs, destroys the aura, and passes the id to Lua's delBuffIcon.
            Lua("p1:onDelBuffMsg(500)");
            GameLua.Steps(1);
            Assert.Empty(p.m_buffs);
            Assert.True(aura == null);
            Assert.Equal(500.0, Num("last['PVXBattleModel.delBuffIcon'][1]"));
        }

        [Fact]
        public void SheepBuffSwapsTheModelAndBack()
        {
            Arena();
            var p = Actor("p", 10, 0);
            var own = p.GetComponent<Animator>().runtimeAnimatorController;
            // The model buff 40022 swaps in: an Animator and a "wool" child.
            Asset("Arts/Charactor/Pet/Pet_05", "{'type':'GameObject','components':[{'type':'Animator'}],'children':[{'name':'wool'}]}");
            Lua("setup('p', 'p1', PVXActorType.Player, false, 1) p1:onAddBuffMsg(40022, 3000)");
            GameLua.Steps(3);
            System.Threading.Thread.Sleep(1020); // the swap waits 1 s on TimerManager, which keeps the system clock
            GameLua.Steps(1);
            // While swapped, the wool shows, the hand is hidden, and another animator controller
            // runs. Removing the buff restores the same controller instance.
            Assert.True(p.transform.Find("wool").gameObject.activeSelf);
            Assert.False(p.transform.Find("hand").gameObject.activeSelf);
            Assert.NotSame(own, p.GetComponent<Animator>().runtimeAnimatorController);
            Lua("p1:onDelBuffMsg(40022)");
            GameLua.Steps(1);
            Assert.Null(p.transform.Find("wool"));
            Assert.True(p.transform.Find("hand").gameObject.activeSelf);
            Assert.Same(own, p.GetComponent<Animator>().runtimeAnimatorController);
        }

        [Fact]
        public void HitsShowTheBloodBarAndDamageAndHealLabels()
        {
            Arena();
            var p = Actor("p", 10, 0);
            var m = Actor("m", 12, 0, false);
            // getTopUI in Modules finds this object by name, and the blood bar is parented under
            // it.
            new GameObject("TopUI");
            Lua("setup('p', 'p1', PVXActorType.Player, true, 1) setup('m', 'm1', PVXActorType.NormalMonster, false, 2)");
            GameLua.Steps(2);
            // Server hp 88 of upper_hp 100 sets the slider to 0.88; the 12.1 damage is shown as
            // "13", rounded up.
            Lua("m1:dealDamage(p1, false, false, false, 12.1, 1, 101, 88, 0)");
            Assert.True(m.m_bloodPrefab.activeSelf);
            Assert.Equal("TopUI", m.m_bloodPrefab.transform.parent.name);
            Assert.Equal(0.88f, m.m_bloodPrefab.transform.Find("UIBlood").GetComponent<UISlider>().value, 3);
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.gameObject.activeInHierarchy && l.text == "13");
            Lua("m1:dealDamage(p1, false, false, false, -20, 1, 101, 100, 0)");
            GameLua.Steps(2);
            // The heal label is looked up by its asset path in UIController.m_dicPanel.
            var heal = UIController.getInstance().m_dicPanel["UI/Battle/addBloodLabel"].GetComponent<UILabel>();
            Assert.StartsWith("+", heal.text); // "+" before the signed amount: "+-20"
            Assert.EndsWith("20", heal.text);
            // playEffect's offset (0, 1, 0) becomes the effect's local position; showAddHpEffect
            // adds "jiaxue(Clone)".
            Lua("m1:showAddHpEffect() m1:playEffect('fx/flash', 0, {x = 0, y = 1, z = 0}, 0.5)");
            GameLua.Steps(2);
            Assert.NotNull(m.transform.Find("jiaxue(Clone)"));
            Assert.Equal(Vector3.up, m.transform.Find("flash(Clone)").localPosition);
            // After 160 more steps without hits, the bar hides.
            GameLua.Steps(160);
            Assert.False(m.m_bloodPrefab.activeSelf);
        }

        [Fact]
        public void EntitiesBreakAfterTheirHitsAndTheManaOrbReturns()
        {
            Arena();
            var p = Actor("p", 10, 0);
            var go = new GameObject("box");
            go.transform.position = new Vector3(12, 0, 0);
            var capsule = go.AddComponent<CapsuleCollider>();
            go.AddComponent<Animation>().AddClip(Clip("die", 0.5f), "die");
            go.AddComponent<PVXEntity>();
            new GameObject("TopUI");
            Lua("setup('p', 'p1', PVXActorType.Player, true, 1)");
            // initParams gives the box hp 3 from objects_hit in getEntityConfig.
            Lua("b = UnityEngine.GameObject.Find('box'):GetComponent('PVXEntity') b.m_uniqueId, b.m_actorType, b.m_attr, b.m_monsterId = 'b1', PVXActorType.Box, ActorAttr.New(), 7 b:initParams()");
            Assert.Equal(3f, go.GetComponent<PVXEntity>().m_attr.hp);
            // Three hits take hp from 2 down to 0, each shown as "1". Dying disables the collider,
            // reports m_monsterId 7 through dropGlod, and unregisters the uid.
            Lua("for hp = 2, 0, -1 do b:OnDamage(p1, 1, false, false, 40, hp, 0) end b:onDead(false)");
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.gameObject.activeInHierarchy && l.text == "1");
            Assert.False(capsule.enabled);
            Assert.Equal(7.0, Num("last['PVXBattleModel.dropGlod'][2]"));
            Assert.Null(LevelBattle.getInstance().getPvxActorByUid("b1"));
            // Thirty steps cover the 0.5 s die clip, after which the box is destroyed.
            GameLua.Steps(30);
            Assert.True(go == null);

            var e = Actor("e", 12, 0, false);
            Lua("setup('e', 'e1', PVXActorType.Player, false, 2) p1.m_attr.mp = 40");
            new GameObject("orb").AddComponent<PVXEffectAbsorptionMp>();
            Lua("UnityEngine.GameObject.Find('orb'):GetComponent('PVXEffectAbsorptionMp'):initParam(p1, e1, 20)");
            // After 8 steps the orb is near e1 and p's mp is still 40. By 20 more, mp is 40 + 20
            // capped at upper_mp 50, with a "20" label and a "jialan(Clone)" effect on p.
            GameLua.Steps(8);
            Assert.True(Vector3.Distance(GameObject.Find("orb").transform.position, e.transform.position) < 1);
            Assert.Equal(40f, p.m_attr.mp);
            GameLua.Steps(20);
            Assert.Equal(50f, p.m_attr.mp);
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.gameObject.activeInHierarchy && l.text == "20");
            Assert.NotNull(p.transform.Find("jialan(Clone)"));
        }

        [Fact]
        public void DraggingTurnsThePreviewModel()
        {
            GameLua.Start();
            var model = new GameObject("model").transform;
            new GameObject("body").transform.SetParent(model, false);
            var spin = new GameObject("spin");
            var s = spin.AddComponent<PvpSpinWithMouse>();
            // The drag turns the model's first child, not the model transform itself.
            s.tran = model;
            s.speed = 2;
            GameLua.Steps(1);
            UICamera.Notify(spin, "OnDrag", new Vector2(10, 0));
            // A 10-unit drag to the right with speed 2 leaves the child at yaw 350, 10 degrees the
            // negative way. The touch is marked so it does not also count as a click.
            Assert.Equal(350f, model.GetChild(0).localEulerAngles.y, 1);
            Assert.Equal(UICamera.ClickNotification.None, UICamera.currentTouch.clickNotification);
        }

        [Fact]
        public void BulletsHomeOnTheTargetAndTheClownBoxRunsAhead()
        {
            Arena();
            Asset("Arts/FX/Prefab/fx/arrow", "{'type':'GameObject','components':[{'type':'BoxCollider'}]}");
            var p = Actor("p", 10, 0);
            var e = Actor("e", 13, 0, false);
            Lua("setup('p', 'p1', PVXActorType.Player, false, 1) setup('e', 'e1', PVXActorType.Player, false, 2)");
            Lua("skills[301] = {skill_casttype = '1', skill_cd = '0'} skills[1020] = skills[301]");
            // fx/arrow, the middle of the three names, becomes the PVXBulletEffect, and boom
            // appears where it arrives.
            Lua("effects[301] = {skill_action_name = 'skill01', skill_move = '0', skill_effect_name = 'fx/muzzle|fx/arrow|fx/boom', effect_type = '1', track_type = '1', effect_speed = '5'}");
            Lua("effects[1020] = {skill_action_name = 'skill01', skill_move = '0'}");
            Lua("p1:onUseSkill('e1', 301, 12, {x = 0, y = 0, z = 0})");
            GameLua.Steps(3);
            Assert.NotNull(GameObject.Find("arrow(Clone)").GetComponent<PVXBulletEffect>());
            // e moves 0.05 along z each step while the arrow flies. A boom within 0.6 of e's new
            // position shows the arrow follows the target.
            for (int i = 0; i < 40 && GameObject.Find("boom(Clone)") == null; i++)
            {
                e.transform.position += new Vector3(0, 0, 0.05f);
                GameLua.Steps(1);
            }
            Assert.Null(GameObject.Find("arrow(Clone)"));
            Assert.True(Vector3.Distance(GameObject.Find("boom(Clone)").transform.position, e.transform.position) < 0.6f);

            // 60 steps let skill 301 finish before 1020 starts.
            GameLua.Steps(60);
            Lua("p1:onReceiveSkillMsg(1020, {x = 0, y = 0, z = 0, w = 1})");
            GameLua.Steps(5);
            // 1020 lists no effect names yet spawns the human@skill16 objects: _02 is absent after
            // five steps, and _01 ends 3.1–3.2 from p.
            Assert.False(GameObject.Find("human@skill16_02(Clone)") != null);
            GameLua.Steps(60);
            var end = GameObject.Find("human@skill16_01(Clone)").transform.position;
            Assert.InRange(Vector3.Distance(end, p.transform.position), 3.1f, 3.2f); // 0.09 a frame for 0.7 s
        }

        [Fact]
        public void ArenaOpponentCastsOrChasesAndItsPetKeepsUp()
        {
            Arena();
            LevelBattle.getInstance().gameObject.AddComponent<PlayerInput>();
            // The hero is 1.5 from opp, and the pet 8 from it.
            var hero = Model("player", 10, 0).AddComponent<PlayerController>();
            var opp = Model("Pvp", 11.5f, 0).AddComponent<PvpController>();
            var pet = Model("pet", 19.5f, 0).AddComponent<PetController>();
            Lua("local g = UnityEngine.GameObject.Find opp, pet = g('Pvp'):GetComponent('PvpController'), g('pet'):GetComponent('PetController')\n"
                + "LevelBattle.getInstance():SetPlayer(g('player')) opp:Init() pet:Init() pet:createAi(opp) pet:setAttrValue('speed', 5)");
            // opp's skill reaches 2 and the hero is 1.5 away, so the first step casts it; the 5 s
            // cooldown leaves opp in Pursuit 30 steps later.
            Lua("local sb = SkillBase.New() sb.m_skillID = 3001 sb.m_maxCd = 5 sb.m_skillDis = 2 opp:AddSkill(3001, sb)");
            Lua("local sb = SkillBase.New() sb.m_skillID = 3002 sb.m_maxCd = 5 sb.m_skillDis = 3 pet:AddSkill(3002, sb)");
            GameLua.Steps(1);
            Assert.Equal(ActionType.Attack, opp.getCurStatusType());
            Assert.True(Num("count('Battle.refreshPvpUI')") >= 1);
            Assert.Equal(ActionType.Move, pet.getCurStatusType()); // walks to its owner, 8 away
            Assert.True(Vector3.Distance(pet.transform.position, opp.transform.position) > 7);
            GameLua.Steps(30);
            Assert.Equal(ActionType.Pursuit, opp.getCurStatusType()); // the skill is cooling down
            bool petAttacked = false;
            // Seventy steps bring the pet within 2 of its owner, where the hero, 1.5 from opp, is
            // inside the pet skill's range 3.
            for (int i = 0; i < 70; i++)
            {
                GameLua.Steps(1);
                petAttacked |= pet.getCurStatusType() == ActionType.Attack;
            }
            Assert.InRange(Vector3.Distance(pet.transform.position, opp.transform.position), 0, 2f);
            Assert.Same(hero.gameObject, pet.m_target);
            Assert.True(petAttacked); // once by its owner, the hero is in its skill's range
        }

        // The battle screen's joystick (an NGUI widget far off to the side) and the "InputManagerOf" helper.
        static GameObject Model(string name, float x, float z)
        {
            // A plain model with run and idle clips and a CharacterController centred 1 up;
            // callers add the controller component under test.
            var go = new GameObject(name);
            go.transform.position = new Vector3(x, 0, z);
            go.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { Clip("run", 1), Clip("idle", 1) } };
            go.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
            return go;
        }
    }
}
