/*
 * Builds the shared dungeon scene and drives the hero and monsters through their actions, input
 * and movement. Dungeon writes the battle UI prefabs into a temp Resources folder once per
 * process. Start then points Application.dataPath at that folder and starts Lua with stub globals.
 * It assembles the ground, the UI root, LevelBattle, the camera and the hero, and lets five frames
 * run before a test acts. ActorTests checks action timing against clip lengths, death and relive,
 * tap, hold, joystick and host input, walking round obstacles, the PVE4LUA calls Lua uses, and
 * camera shake.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // A dungeon as the game builds it: ground on layer walkable, the UI root with UIController, the LevelBattle
    // object (AssetLoader, PlayerInput, PoolMrg), the main camera and the hero that Lua hands to LevelBattle.SetPlayer.
    // Lua's Battle module records each call in `calls` (name -> count) unless the test defines the function;
    // Battle.createSkill gives the actor a normal attack (range 1.5, 1 s cooldown) as the game's Lua would.
    internal static class Dungeon
    {
        /// <summary>
        /// Built once, when the class is first used, so every test shares one folder of prefabs.
        /// </summary>
        static readonly string Assets = MakeAssets();

        static string MakeAssets()
        {
            string dir = Directory.CreateTempSubdirectory("dungeon").FullName;
            // One label template serves every battle label: "%" stands for its last component and
            // is replaced per prefab with the pool or label type it needs, and its child "Label"
            // holds the UILabel the combat tests read.
            string label = "{\"type\":\"GameObject\",\"components\":[{\"type\":\"UILabel\"},{\"type\":\"ResetTweenPos\",\"fields\":{\"_offsetY\":40}},"
                + "{\"type\":\"TweenPosition\"},{\"type\":\"TweenScale\"},{\"type\":\"TweenAlpha\"},{\"type\":\"%\"}],"
                + "\"children\":[{\"name\":\"Label\",\"components\":[{\"type\":\"UILabel\"}]},{\"name\":\"Sprite\"}]}";
            var files = new Dictionary<string, string>
            {
                ["UI/Battle/UIBlood"] = "{\"type\":\"GameObject\",\"children\":[{\"name\":\"UIBlood\",\"components\":[{\"type\":\"UISlider\"}]},{\"name\":\"IconSprite\",\"components\":[{\"type\":\"UISprite\"}]}]}",
                ["UI/Battle/monsterLoseHpLabel"] = label.Replace("%", "PoolMonsterLb"),
                ["UI/Battle/critLabel"] = label.Replace("%", "PoolCritLb"),
                ["UI/Battle/petLabel"] = label.Replace("%", "PoolPetLb"),
                ["UI/Battle/playerLoseHpLabel"] = label.Replace("%", "PoolPlayerLb"),
                ["UI/Battle/missLabel"] = label.Replace("%", "UILabel"),
                ["UI/Battle/blockLabel"] = label.Replace("%", "UILabel"),
                ["UI/Battle/xishouLabel"] = label.Replace("%", "UILabel"),
            };
            foreach (var f in files)
            {
                AssetFolderTest.Resource(dir, f.Key, f.Value);
            }
            return dir;
        }

        internal static PlayerController Start(string lua = "")
        {
            // With Resources as the source and dataPath at the temp folder, asset loads read the
            // prefabs MakeAssets wrote; AssetFolderTest puts both back after the test.
            GlobalDefine.IsUseResources = true;
            Application.dataPath = Assets;
            // The test's own Lua is appended last, so a Battle function it defines replaces the
            // counting stub and its calls no longer show in calls.
            GameLua.Start("GameMain = {playerPosition = 1} InputManager = {ACTOR_ROTATE_SPEED = 10}\n"
                + "Table = {GetMixedValById = function() return '0.1' end} calls = {}\n"
                + "Battle = setmetatable({}, {__index = function(t, k) return function() calls[k] = (calls[k] or 0) + 1 end end})\n"
                + "function Battle.createSkill(id, actor) local sb = SkillBase.New() sb.m_skillID = id sb.m_maxCd = 1 sb.m_bNormalSkill = true\n"
                + "  sb.m_bRequireTarget = true sb.m_skillDis = 1.5 actor:updateNormalSkill(sb) end\n" + lua);
            var uiRoot = GameObject.Find("UI Root");
            uiRoot.AddComponent<AssetLoader>();
            uiRoot.transform.Find("Camera").gameObject.AddComponent<UICamera>();
            uiRoot.AddComponent<UIController>();
            var ground = new GameObject("ground");
            ground.layer = LayerMask.NameToLayer("walkable");
            // The 1-unit-thick box centred at y −0.5 has its top at y 0, where actors stand, and
            // its 200-unit size covers x and z from −100 to 100; RealMove3RefusesAStepOffTheGround
            // relies on that edge.
            ground.transform.position = new Vector3(0, -0.5f, 0);
            ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
            var lb = new GameObject("LevelBattle");
            lb.AddComponent<AssetLoader>();
            lb.AddComponent<PlayerInput>();
            lb.AddComponent<LevelBattle>();
            lb.AddComponent<PoolMrg>();
            var cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            // The camera starts at the same (0, 10, −6) offset FollowCamera keeps, so the tap test
            // can expect camera = hero position + offset.
            cam.transform.position = new Vector3(0, 10, -6);
            cam.transform.LookAt(Vector3.zero);
            cam.AddComponent<Camera>();
            cam.AddComponent<CameraGray>();
            cam.AddComponent<CameraShake>();
            cam.AddComponent<FollowCamera>()._offSet = new Vector3(0, 10, -6);
            var hero = Actor<PlayerController>("player", Vector3.zero);
            hero.tag = "Player";
            // The hero is handed to LevelBattle from Lua, then the loader starts loading; five
            // steps let that settle before the test acts.
            Lua("function(go) LevelBattle.getInstance():SetPlayer(go) LevelBattle.getInstance().m_assetLoader:LoadingAsset() end", hero.gameObject);
            GameLua.Steps(5);
            return hero;
        }

        internal static T Actor<T>(string name, Vector3 pos) where T : Actor
        {
            var go = new GameObject(name);
            go.transform.position = pos;
            // These clip lengths set action durations: at 0.02 s a step, enter takes 25 steps, out
            // 12.5 and idle02 37.5, which the timings in
            // EnterOutPerformLastTheirClipsAndIdleIsNotRestarted bracket.
            go.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] {
                new AnimationClip { name = "run", length = 1 }, new AnimationClip { name = "enter", length = 0.5f },
                new AnimationClip { name = "out", length = 0.25f }, new AnimationClip { name = "idle02", length = 0.75f } } };
            go.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
            return go.AddComponent<T>();
        }

        // The battle screen's joystick (NGUI widget far right of the world) and the "InputManagerOf" helper.
        internal static UISimpleJoystick Joystick()
        {
            new GameObject("InputManagerOf");
            var go = new GameObject("Joystick");
            go.layer = LayerMask.NameToLayer("UI");
            // The object stays inactive while its parts are wired and is activated only
            // afterwards, so the joystick's enable-time code finds every field set; one step then
            // runs its first frame.
            go.SetActive(false);
            // At x 1000 it is far from the actors; Touch casts at 1000 + x, and the 400 × 400 box
            // takes touches up to 200 units from its centre.
            go.transform.position = new Vector3(1000, 0, 0);
            go.AddComponent<BoxCollider>().size = new Vector3(400, 400, 1);
            var joy = go.AddComponent<UISimpleJoystick>();
            joy.JoystickBase = Child(go, "Base").transform;
            joy.Stick = Child(go, "Stick").transform;
            joy.JoyStickRot = Child(go, "Rot").transform;
            joy.AniStick = Child(go, "Ani").AddComponent<Animator>();
            joy.AniStick.gameObject.AddComponent<AnimationEventLisiener>();
            joy.StickAttack = Child(go, "Attack");
            joy.objImpedimentSec = Child(go, "Sec");
            go.SetActive(true);
            GameLua.Steps(1);
            return joy;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // Where the finger is on the joystick, as NGUI's UICamera.lastHit (x, y from the widget's centre).
        internal static void Touch(float x, float y)
        {
            // The ray starts at z −10 and runs 20 units along +z, so it reaches the box at z 0;
            // the hit goes straight into UICamera.lastHit, where NGUI code reads the finger.
            Physics.Raycast(new Ray(new Vector3(1000 + x, y, -10), Vector3.forward), out UICamera.lastHit, 20);
        }

        // Runs a Lua function expression with the given arguments and gives back its results.
        internal static object[] Lua(string function, params object[] args)
        {
            // The expression is stored in the global __f, then fetched and called, so each call
            // replaces the previous __f.
            GameLua.Run("__f = " + function);
            return GameLua.State.GetFunction("__f").Call(args);
        }

        internal static double Calls(string name)
        {
            object[] r = GameLua.Run("return calls['" + name + "'] or 0");
            // Lua numbers come back as double, so the count is a double; a name never called gives
            // 0.
            return (double)r[0];
        }
    }

    public class ActorTests : AssetFolderTest
    {
        [Fact]
        public void EnterOutPerformLastTheirClipsAndIdleIsNotRestarted()
        {
            Dungeon.Start();
            var m = Dungeon.Actor<MonsterController>("m", new Vector3(4, 0, 0));
            // Asking for Idle while already idle keeps the same action object rather than starting
            // a new one.
            ActionBase idle = m.m_curAction;
            m.transSelfAction(ActionType.Idle);
            Assert.Same(idle, m.m_curAction);
            m.transSelfAction(ActionType.Enter);
            // Enter's clip is 0.5 s: after 24 steps (0.48 s) the monster is still entering and
            // cannot be hit; after 26 (0.52 s) it is Idle and can.
            GameLua.Steps(24);
            Assert.Equal(ActionType.Enter, m.getCurStatusType());
            Assert.False(m._bCanBeHit);
            GameLua.Steps(2);
            Assert.Equal(ActionType.Idle, m.getCurStatusType());
            Assert.True(m._bCanBeHit);
            m.transSelfAction(ActionType.Out);
            // Out's 0.25 s clip is over within 13 steps (0.26 s), and the monster then stands in
            // Idle2, not Idle.
            GameLua.Steps(13);
            Assert.Equal(ActionType.Idle2, m.getCurStatusType());
            m.transSelfAction(ActionType.Perform);
            // Perform is still on after 36 steps (0.72 s) and over after 38 (0.76 s), on either
            // side of the 0.75 s idle02 clip.
            GameLua.Steps(36);
            Assert.Equal(ActionType.Perform, m.getCurStatusType());
            GameLua.Steps(2);
            Assert.Equal(ActionType.Idle, m.getCurStatusType());
        }

        [Fact]
        public void DeadHeroRefusesAllButReliveThroughLevelBattle()
        {
            var hero = Dungeon.Start();
            var m = Dungeon.Actor<MonsterController>("m", new Vector3(4, 0, 0));
            // 150 damage against 100 hp kills the hero, which turns the camera's gray effect on.
            Dungeon.Lua("function(h, m) h:setAttrValue('upper_hp', 100) h:setAttrValue('hp', 100) h:setAttrValue('upper_mp', 50)\n"
                + "  h:DealDamage(m, false, false, false, 150, 1, 0) end", hero, m);
            Assert.True(hero.m_death);
            Assert.True(Camera.main.GetComponent<CameraGray>().enabled);
            // A dead hero refuses both Move and Idle, so he stays Dead.
            hero.transSelfAction(ActionType.Move, 3f, 0f, 0f);
            hero.transSelfAction(ActionType.Idle);
            Assert.Equal(ActionType.Dead, hero.getCurStatusType());
            // IsPlayerDie goes from true to false across RelivePlayer, which brings the hero back
            // to Idle with hp and mp at their upper values, 100 and 50, and turns the gray effect
            // off.
            object[] r = Dungeon.Lua("function() local b = LevelBattle.getInstance() local dead = b:IsPlayerDie() b:RelivePlayer() return dead, b:IsPlayerDie() end");
            Assert.Equal(new object[] { true, false }, r);
            Assert.Equal(ActionType.Idle, hero.getCurStatusType());
            Assert.Equal(100, hero.getAttrValue("hp"));
            Assert.Equal(50, hero.getAttrValue("mp"));
            Assert.False(Camera.main.GetComponent<CameraGray>().enabled);
        }

        [Fact]
        public void TapOnGroundWalksTheHeroAlongThePathAndTheCameraFollows()
        {
            var hero = Dungeon.Start();
            Vector3 tap = Camera.main.WorldToScreenPoint(new Vector3(3, 0, 2));
            // A press, then a release one frame later, is a tap at the screen point of (3, 0, 2),
            // which starts a walk there.
            Input.SetMouse(tap, true);
            GameLua.Steps(1);
            Input.SetMouse(tap, false);
            Assert.Equal(ActionType.Move, hero.getCurStatusType());
            // 250 steps (5 s) are enough for the walk to end within 0.15 of the point, with the
            // camera exactly at the hero plus (0, 10, −6).
            GameLua.Steps(250);
            Assert.Equal(ActionType.Idle, hero.getCurStatusType());
            Assert.True(Vector3.Distance(hero.transform.position, new Vector3(3, 0, 2)) < 0.15f, hero.transform.position.ToString());
            Assert.Equal(hero.transform.position + new Vector3(0, 10, -6), Camera.main.transform.position);
        }

        [Fact]
        public void WalkingHeroStepsAsideOutOfAnObstacleInItsWay()
        {
            var hero = Dungeon.Start();
            var rock = new GameObject("rock");
            // The rock sits at z 1.5, on the straight line from the hero at the origin to the tap
            // at (0, 0, 3).
            rock.transform.position = new Vector3(0, 0, 1.5f);
            var obstacle = rock.AddComponent<Obstacles>();
            obstacle.mTarget = ObstacleTarget.One;
            obstacle.Radious = 0.5f;
            Vector3 tap = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 3));
            Input.SetMouse(tap, true);
            GameLua.Steps(1);
            Input.SetMouse(tap, false);
            float nearest = float.MaxValue;
            // The nearest approach over 300 frames must stay above 0.3, and the hero must still
            // end within 0.3 of the tap, so the walk has to pass the rock rather than stop at it.
            for (int i = 0; i < 300; i++)
            {
                GameLua.Steps(1);
                nearest = Mathf.Min(nearest, Vector3.Distance(hero.transform.position, rock.transform.position));
            }
            Assert.True(nearest > 0.3f, "came within " + nearest);
            Assert.True(Vector3.Distance(hero.transform.position, new Vector3(0, 0, 3)) < 0.3f, hero.transform.position.ToString());
        }

        [Fact]
        public void HostDragOnTheJoystickOnlyRunsTheHeroThatWayAndATouchMovesItOffTheUIOnly()
        {
            var hero = Dungeon.Start();
            Dungeon.Joystick();
            // the host's finger: under the UI camera a pixel is a unit, the joystick is right of and below the centre;
            // a world trigger (Default layer) lies on the UI camera's rays in front of the UI
            GameLua.PixelUiCamera(new Vector3(800, 200, -10));
            var trigger = new GameObject("DetectArea").AddComponent<BoxCollider>();
            (trigger.isTrigger, trigger.size, trigger.transform.position) = (true, new Vector3(2000, 2000, 1), new Vector3(800, 200, -5));
            // A small UI button away from the joystick gives touches something on the UI to land
            // on.
            GameLua.UiButton(new Vector3(1100, 300, 0)).size = new Vector3(40, 40, 1);
            // The host feeds one "drag Joystick 30 0" command over a single 0.02 s frame; the hero
            // switches to MoveJoy, and two frames with no commands keep him running.
            Host.Program.Frames(new System.Collections.Concurrent.ConcurrentQueue<string>(new[] { "drag Joystick 30 0" }), 1, 0.02f);
            Assert.Equal(ActionType.MoveJoy, hero.getCurStatusType());
            Host.Program.Frames(new System.Collections.Concurrent.ConcurrentQueue<string>(), 2, 0.02f);
            Assert.Equal(ActionType.MoveJoy, hero.getCurStatusType());
            // Three frames of running leave the hero between 0.05 and 0.2 in x with z near 0, so
            // the 30, 0 drag moved him along x only.
            Assert.InRange(hero.transform.position.x, 0.05f, 0.2f);
            Assert.InRange(hero.transform.position.z, -0.01f, 0.01f);

            // This touch must not send the hero to Move, while the touch at the ground point's
            // screen position below does.
            GameLua.Device("touch 940 460");
            Assert.NotEqual(ActionType.Move, hero.getCurStatusType());
            Vector3 ground = Camera.main.WorldToScreenPoint(new Vector3(-3, 0, 2));
            GameLua.Device(FormattableString.Invariant($"touch {ground.x} {ground.y}"));
            Assert.Equal(ActionType.Move, hero.getCurStatusType());
        }

        [Fact]
        public void FlickOnTheJoystickJumps()
        {
            var hero = Dungeon.Start();
            Dungeon.Lua("function(h) local sb = SkillBase.New() sb.m_skillID = 1030 h:AddSkill(1030, sb) end", hero);
            var joy = Dungeon.Joystick();
            // Press at the centre, start the drag, then move the finger 80 units up and end the
            // drag with no frame in between: the flick starts Attack with the added skill 1030.
            Dungeon.Touch(0, 0);
            UICamera.Notify(joy.gameObject, "OnPress", true);
            UICamera.Notify(joy.gameObject, "OnDragStart", null);
            Dungeon.Touch(0, 80);
            UICamera.Notify(joy.gameObject, "OnDrag", Vector2.zero);
            UICamera.Notify(joy.gameObject, "OnDragEnd", null);
            Assert.Equal(ActionType.Attack, hero.getCurStatusType());
            Assert.Equal(1030, ((ActionAttack)hero.m_curAction).m_skillId);
        }

        [Fact]
        public void HoldingTheScreenKeepsWalkingTheHeroToTheFinger()
        {
            var hero = Dungeon.Start();
            var screen = new GameObject("DragJump");
            screen.AddComponent<UISimpleClickDragJump>().Joy = Dungeon.Joystick();
            // The mouse rests over the ground point (−2, 0, 0) without a click; it is the press on
            // the drag surface that moves the hero.
            Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(-2, 0, 0)), false);
            UICamera.Notify(screen, "OnPress", true);
            // After 150 steps (3 s) of holding, the hero is still moving and is past x −2.2; after
            // release he is Idle 150 steps later.
            GameLua.Steps(150);
            Assert.Equal(ActionType.Move, hero.getCurStatusType());
            Assert.True(hero.transform.position.x < -2.2f, hero.transform.position.ToString());
            UICamera.Notify(screen, "OnPress", false);
            GameLua.Steps(150);
            Assert.Equal(ActionType.Idle, hero.getCurStatusType());
        }

        [Fact]
        public void TapOnTheJoystickChasesAndHitsTheNearestEnemy()
        {
            var hero = Dungeon.Start("UI = {UIBattle = {TryOpenNormalDoorByJoyStick = function() return false end}}\n"
                + "function Battle.getPlayerAtkNearMonsterRange() return 6 end");
            var near = Dungeon.Actor<MonsterController>("near", new Vector3(3, 0, 0));
            var far = Dungeon.Actor<MonsterController>("far", new Vector3(-4, 0, 2));
            Dungeon.Lua("function(h, a, b) Battle.createSkill(1001, h) for _, m in ipairs({a, b}) do m.m_ai_type = 0 m:Init() m:SetMonsterId(1) end end", hero, near, far);
            var joy = Dungeon.Joystick();
            Input.SetMouse(Vector3.zero, false);
            // With TryOpenNormalDoorByJoyStick returning false, the click makes the hero pursue
            // the nearest monster.
            UICamera.Notify(joy.gameObject, "OnClick", null);
            Assert.Equal(ActionType.Pursuit, hero.getCurStatusType());
            Assert.Same(near.gameObject, hero.m_target);
            GameLua.Steps(100);
            Assert.Equal(1, Dungeon.Calls("playSkillCallLua"));
            // The hero stops to attack 1.5 (the skill's range) short of the monster at x 3, so
            // near x 1.5, and the attack is played once.
            Assert.InRange(hero.transform.position.x, 1.4f, 1.6f);
        }

        [Fact]
        public void LuaMovesAndPathsWithPve4Lua()
        {
            var hero = Dungeon.Start();
            new GameObject("PVE4LUA").AddComponent<PVE4LUA>();
            var r = Dungeon.Lua("function(go, tr, spot) local p = PVE4LUA.getInstance()\n"
                + " local h = p:getGroundHeight(tr)\n"
                + " local moved = p:RealMove3({x = 0.5, y = 0, z = 0}, false, go, h)\n"
                + " p:calMovePath(go, {x = 0, y = 0, z = 0}, {x = 4, y = 0, z = 3}, function(err, path) got = {err, path.Count, path[1].x} end)\n"
                + " local t = p:calculateTargetPoint({x = 3, y = 0, z = 1}, {x = 0, y = 0, z = 0}, {x = 10, y = 0, z = 0}, 4)\n"
                + " local ui = p:getUIPosByWorldPos(spot)\n"
                + " return h, moved, p:canMove({x = 50, y = 0, z = 0}), p:canMove({x = 150, y = 0, z = 0}), t.x, ui.x, ui.z end", hero.gameObject, hero.transform, new GameObject("spot").transform);
            // The ground height under the hero is 0, the 0.5 step succeeds, x 50 lies on the
            // ground and x 150 lies off it.
            Assert.Equal(new object[] { 0.0, true, true, false, 6.0 }, r[..5]);
            Assert.Equal(0, (double)r[5], 3);
            // The spot at the origin is straight ahead of the camera, so its x is 0 and its z is
            // the camera's distance to it, √(10² + 6²) = √136.
            Assert.Equal(Mathf.Sqrt(136), (double)r[6], 3);
            Assert.Equal(0.5f, hero.transform.position.x, 3);
            GameLua.Steps(2);
            // The path arrives later through the callback: no error, two points, and the one at
            // index 1 has the destination's x of 4.
            Assert.Equal(new object[] { false, 2.0, 4.0 }, GameLua.Run("return table.unpack(got)"));
        }

        [Fact]
        public void RealMove3RefusesAStepOffTheGround()
        {
            Dungeon.Start();
            new GameObject("PVE4LUA").AddComponent<PVE4LUA>();
            // From x 99.8 a 1-unit step would reach 100.8, past the ground's edge at 100, so
            // RealMove3 returns false and the actor stays put.
            var edge = Dungeon.Actor<MonsterController>("edge", new Vector3(99.8f, 0, 0));
            var r = Dungeon.Lua("function(go) return PVE4LUA.getInstance():RealMove3({x = 1, y = 0, z = 0}, true, go, 0) end", edge.gameObject);
            Assert.Equal(false, r[0]);
            Assert.Equal(new Vector3(99.8f, 0, 0), edge.transform.position);
        }

        [Fact]
        public void CameraShakeTurnsTheViewAndSettles()
        {
            Dungeon.Start();
            Transform cam = Camera.main.transform;
            Quaternion rest = cam.rotation;
            // The 0.15 s shake has turned the view after one step and is over after 9 steps (0.18
            // s), when the rotation is back exactly at rest.
            cam.GetComponent<CameraShake>().Shake(5, 5, 0.15f);
            GameLua.Steps(1);
            Assert.True(Quaternion.Angle(rest, cam.rotation) > 1);
            GameLua.Steps(8);
            Assert.Equal(rest, cam.rotation);
        }
    }
}
