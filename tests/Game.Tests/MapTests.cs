using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // A worked two-room example as asset files: ReadyRoom R (one join (0,0,5)) and
    // NormalRoom N (joins (0,0,-5) and (0,0,5)), both 9.8 x 2 x 9.8, ids 501/502, table ids 9001/9002. Join
    // points face into their own room (yaw 180 on the +z side), the side DoorTrigger counts as the parent room's;
    // the positions are those of the example. D is a one-join NormalRoom.
    static class MapScene
    {
        /// <summary>
        /// The three lists are parallel: entry i of each describes the same room. So R gets style
        /// 501 and table 9001, and N gets 502 and 9002, which are the ids
        /// LuaBuildsTheWorkedExampleFloor checks. The paths match the Files keys under
        /// Config/Design/Level/Room. `mm` stays a local and the text ends in a newline, so callers
        /// can append more Lua that uses mm in the same chunk. They can also wrap the whole text in
        /// a function body, as the retry tests do with resetMapData.
        /// </summary>
        public const string Lists = @"local mm = LevelBattle.getInstance().m_mapMaker
            mm.m_GeneraterPointDirctory = {'T/ReadyRoom/R', 'T/NormalRoom/N'}
            mm.m_GeneraterRoomStyleIdList = {501, 502}
            mm.m_RoomTableIdList = {9001, 9002}
            ";

        const string Globals = @"calls = {done = 0, monster = 0}
            function give(k, v) calls[k] = v end
            LuaObjGenerate = {GenerateObj = function(file, obj) end}
            InputManager = {ACTOR_ROTATE_SPEED = 5}
            GameMain = {playerPosition = 4}
            Data = {userdata = {face = 1}}
            Table = {GetMixedValById = function() return '0.1' end}
            UI = {UIDoor = {Init = function(id) calls.uiInit = id end}}
            Battle = {
              setRoomsTransform = function(list, n) calls.rooms = n end,
              CreateMonster = function(room) calls.monster = calls.monster + 1; calls.monsterNode = room.m_NodeId; calls.room = room end,
              enterRoom = function(id, pos) calls.enter = id end,
              resetMapData = function(n) calls.reset = n end,
              showQuickOpen = function(show) calls.quickShow = show end,
              autoOpenDoor = function(go, id) calls.autoOpen = id end,
              SetMapNodeId = function(id) calls.mapNode = id end,
            }
            ";

        /// <summary>
        /// Maps a resource path to its JSON; Start writes each entry as
        /// &lt;Folder&gt;/Resources/&lt;key&gt;.json. A room has three layers. The DataRoom holds
        /// the spawn points and names its MapRoom in m_mapRoomPath. The MapRoom template holds the
        /// model, type, bounds and joins. The Arts prefab is the object that gets built. N's
        /// Monster spawn (2,0,1) with ids 4 and 31, and R's Player spawn (1,0,2) at yaw 90, are the
        /// values later tests assert in world space. D, C, X and B exist only for the retry tests.
        /// </summary>
        static readonly Dictionary<string, string> Files = new Dictionary<string, string>
        {
            ["Config/Design/Level/Room/T/ReadyRoom/R"] = @"{""type"":""DataRoom"",""fields"":{""m_mapRoomPath"":""R"",""m_spawnPoint"":[
                {""m_sign"":""Player"",""m_position"":[1,0,2],""m_rotation"":[0,90,0]},{""m_sign"":""Monster"",""m_position"":[-1,0,0]}]}}",
            ["Config/Design/Level/Room/T/NormalRoom/N"] = @"{""type"":""DataRoom"",""fields"":{""m_mapRoomPath"":""N"",""m_spawnPoint"":[
                {""m_sign"":""Enemy"",""m_position"":[0,0,0]},{""m_sign"":""Monster"",""m_position"":[2,0,1],""m_rotation"":[0,0,0],""m_PointId"":4,""m_MonsterId"":31}]}}",
            ["Config/Design/Level/Room/T/NormalRoom/D"] = @"{""type"":""DataRoom"",""fields"":{""m_mapRoomPath"":""D""}}",
            ["Config/Design/Level/Room/T/ChallengeRoom/C"] = @"{""type"":""DataRoom"",""fields"":{""m_mapRoomPath"":""C""}}",
            ["Config/Design/Level/Room/T/BoosRoom/X"] = @"{""type"":""DataRoom"",""fields"":{""m_mapRoomPath"":""X""}}",
            ["Config/Design/Level/Room/T/NormalRoom/B"] = @"{""type"":""DataRoom"",""fields"":{""m_mapRoomPath"":""B""}}",
            ["Config/Level/MapRoom/R"] = Template("T/Rm", "ReadyRoom", "[0,0,5],\"m_rotation\":[0,180,0]"),
            ["Config/Level/MapRoom/N"] = Template("T/Nm", "NormalRoom", "[0,0,-5],\"m_rotation\":[0,0,0]},{\"m_position\":[0,0,5],\"m_rotation\":[0,180,0]"),
            ["Config/Level/MapRoom/D"] = Template("T/Dm", "NormalRoom", "[0,0,-5],\"m_rotation\":[0,0,0]"),
            ["Config/Level/MapRoom/C"] = Template("T/Cm", "ChallengeRoom", "[0,0,-5],\"m_rotation\":[0,0,0]},{\"m_position\":[0,0,5],\"m_rotation\":[0,180,0]"),
            ["Config/Level/MapRoom/X"] = Template("T/Xm", "BoosRoom", "[0,0,-5],\"m_rotation\":[0,0,0]"),
            // B is too big to fit next to any room.
            ["Config/Level/MapRoom/B"] = Template("T/Bm", "NormalRoom", "[0,0,-5],\"m_rotation\":[0,0,0]},{\"m_position\":[0,0,5],\"m_rotation\":[0,180,0]").Replace("9.8,2,9.8", "30,2,30"),
            ["Arts/Level/Room/T/Rm"] = Prefab("Rm", "[0,0,5],\"rotation\":[0,180,0]"),
            ["Arts/Level/Room/T/Nm"] = Prefab("Nm", "[0,0,-5]},{\"name\":\"J1\",\"position\":[0,0,5],\"rotation\":[0,180,0]"),
            ["Arts/Level/Room/T/Dm"] = Prefab("Dm", "[0,0,-5]"),
            ["Arts/Level/Room/T/BreakDoor"] = @"{""type"":""GameObject"",""name"":""BreakDoor""}",
            ["Arts/Level/Room/T/NormalDoor"] = @"{""type"":""GameObject"",""name"":""NormalDoor"",
                ""components"":[{""type"":""BoxCollider"",""fields"":{""isTrigger"":true,""size"":[2,3,1]}},
                  {""type"":""DoorManager"",""fields"":{""m_Door"":{""ref"":""Door""},""m_DoorType"":""NormalDoor""}}],
                ""children"":[{""name"":""Door"",""components"":[{""type"":""Animator""}]},
                  {""name"":""Pass"",""components"":[{""type"":""BoxCollider"",""fields"":{""isTrigger"":true,""size"":[2,3,1]}},{""type"":""DoorTrigger""}]}]}",
            ["Actor/Human"] = @"{""type"":""GameObject"",""name"":""Human""}",
            ["Arts/Charactor/Monster/Mon_01_01"] = @"{""type"":""GameObject"",""name"":""Mon""}",
            ["Arts/Battle/Drop/dropItem"] = @"{""type"":""GameObject"",""name"":""Drop"",""components"":[{""type"":""DropItem""}],
                ""children"":[{""name"":""Sprite"",""components"":[{""type"":""UISprite""}]}]}",
            ["Test/Sphere"] = @"{""type"":""GameObject"",""name"":""Sphere"",""components"":[{""type"":""SphereIdent""}]}",
            ["UI/Battle/UIDoor"] = @"{""type"":""GameObject"",""name"":""UIDoor"",""components"":[{""type"":""DoorUIInfo""}]}",
        };

        /// <summary>
        /// joins is spliced in raw after the first "m_position":. It therefore carries the first
        /// join's position and rotation and, for a two-join room, the close of that join plus the
        /// start of the next one. For N it yields
        /// [{m_position:[0,0,-5],m_rotation:[0,0,0]},{m_position:[0,0,5],m_rotation:[0,180,0]}].
        /// </summary>
        static string Template(string model, string type, string joins)
        {
            // The bounds literal "9.8,2,9.8" is what B's Replace looks for to widen its room to 30
            // x 2 x 30. If the spacing or the numbers here change, B silently keeps the normal
            // size.
            return "{\"type\":\"MapRoom\",\"fields\":{\"m_model\":\"" + model + "\",\"m_RoomType\":\"" + type +
                "\",\"m_bounds\":{\"center\":[0,0,0],\"size\":[9.8,2,9.8]},\"m_joinPoints\":[{\"m_position\":" + joins + "}]}}";
        }

        // A room: the Join children, a navmesh adder, the "Bounds" box, "objs", a room trigger and walkable floor.
        static string Prefab(string name, string joins)
        {
            // joins is spliced in the same way after J0's "position":, so Nm gets J0 at (0,0,-5)
            // with no rotation and J1 at (0,0,5) with yaw 180. Tests find the join objects as
            // "Join/J0" and "Join/J1". The floor box is 0.2 thick at y -0.1, so its top lies at y
            // 0 where actors stand. The Bounds box matches the template's 9.8 x 2 x 9.8 bounds.
            return "{\"type\":\"GameObject\",\"name\":\"" + name + "\",\"children\":[" +
                "{\"name\":\"Join\",\"children\":[{\"name\":\"J0\",\"position\":" + joins + "}]}," +
                "{\"name\":\"Nav\",\"components\":[{\"type\":\"AStarNavMeshAdd\"}]}," +
                "{\"name\":\"Bounds\",\"components\":[{\"type\":\"BoxCollider\",\"fields\":{\"isTrigger\":true,\"size\":[9.8,2,9.8]}}]}," +
                "{\"name\":\"objs\"}," +
                "{\"name\":\"Trigger\",\"components\":[{\"type\":\"BoxCollider\",\"fields\":{\"isTrigger\":true,\"size\":[8,4,8]}},{\"type\":\"RoomTrigger\"}]}," +
                "{\"name\":\"Floor\",\"layer\":15,\"position\":[0,-0.1,0],\"components\":[{\"type\":\"BoxCollider\",\"fields\":{\"size\":[9.8,0.2,9.8]}}]}]}";
        }

        /// <summary>
        /// The temp data folder of the scene now started; DeleteFolder sets it back to null.
        /// </summary>
        public static string Folder;
        /// <summary>
        /// Start links Battle.m_mapMaker to Maker, so tests read through Maker and Battle what Lua
        /// builds through LevelBattle.getInstance().
        /// </summary>
        public static MapMaker Maker;
        public static LevelBattle Battle;

        // A battle scene: the kept game objects, UIController on "UI Root", LevelBattle (with AssetLoader and
        // PlayerInput) pointing at a "MapMaker" object, and the asset files in a temp data folder.
        public static void Start(string lua = "")
        {
            // Deletes the previous folder first because a test may call Start twice, as
            // OpenedDoorIsSavedAndTheSameFloorIsRestored does. Otherwise the first folder would be
            // left on disk when Folder takes a new name.
            DeleteFolder();
            // GameLua.Start resets the engine and builds a fresh Lua state, so objects from an
            // earlier Start are gone. MyPlayerPrefs values survive it: the restore test depends on
            // that, and End clears them.
            GameLua.Start(Globals + lua);
            // Seeds Unity's Random so each run draws the same numbers from it; the worked-example
            // tests assume the same floor every time.
            UnityEngine.Random.InitState(7);
            // A GUID in "N" form (32 hex digits, no dashes) gives every Start its own folder, so
            // concurrent or leftover runs do not share files.
            Folder = Path.Combine(Path.GetTempPath(), "maptests-" + Guid.NewGuid().ToString("N"));
            foreach (KeyValuePair<string, string> f in Files)
            {
                AssetFolderTest.Resource(Folder, f.Key, f.Value);
            }
            // Resources.Load reads from dataPath, so the files written above become the game's
            // assets. AssetFolderTest.Dispose puts both settings back after the test.
            Application.dataPath = Folder;
            GlobalDefine.IsUseResources = true;
            GameObject uiRoot = GameObject.Find("UI Root");
            // UICamera goes on the UI camera made by GameLua.Start. The door prompt "UIDoor<node>"
            // is later looked up under this camera.
            uiRoot.transform.Find("Camera").gameObject.AddComponent<UICamera>();
            uiRoot.AddComponent<AssetLoader>();
            uiRoot.AddComponent<UIController>();
            // LevelBattle and MapMaker each sit on an object with their own AssetLoader. The link
            // between them is made directly below, not through a scene file.
            GameObject battle = new GameObject("Battle");
            battle.AddComponent<AssetLoader>();
            battle.AddComponent<PlayerInput>();
            Battle = battle.AddComponent<LevelBattle>();
            GameObject maker = new GameObject("MapMaker");
            maker.AddComponent<AssetLoader>();
            Maker = maker.AddComponent<MapMaker>();
            Battle.m_mapMaker = Maker;
            // Tagged MainCamera so Camera.main finds it. At (0,30,0) with pitch 90 it looks
            // straight down on the rooms built near the origin.
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 30, 0);
            camera.transform.eulerAngles = new Vector3(90, 0, 0);
            camera.AddComponent<Camera>();
        }

        // Steps frames (real time passes too: the game's TimerManager runs on the clock) until the Lua
        // expression is true.
        public static void Until(string luaCondition)
        {
            // Lua gives a boolean back as a boxed bool, so true.Equals holds only for Lua true.
            // nil and numbers count as not yet, and a Lua error throws out of GameLua.Run.
            Until(() => true.Equals(Lua(luaCondition)), luaCondition);
        }

        public static void Until(Func<bool> condition, string what)
        {
            // The condition is checked before each step, so one already true returns without
            // stepping. Otherwise up to 300 frames run: 6 s of frame time (300 x 0.02) and at
            // least 0.9 s of sleep before giving up.
            for (int i = 0; i < 300; i++)
            {
                if (condition())
                {
                    return;
                }
                // Lets wall-clock time pass between frames; without it 300 frames could run faster
                // than a TimerManager delay and time out early.
                Thread.Sleep(3);
                EngineLoop.Step(0.02f);
            }
            throw new Exception("timed out waiting for " + what);
        }

        // Builds the worked example from Lua and waits for the callback.
        public static void Build()
        {
            // The callback counts instead of setting a flag, so tests can check it fired exactly
            // once.
            GameLua.Run(Lists + "mm:LoadMap(function() calls.done = calls.done + 1 end)");
            Until("calls.done > 0");
        }

        public static void End()
        {
            // Removes what the tests write to prefs: the saved-map keys, hide_fog, bShowFog (set
            // to -1 rather than deleted) and IsUseRestoreMap. Then the engine reset drops scene
            // objects and the Lua state, and the folder is deleted last.
            MyPlayerPrefs.CleanSaveKeys();
            MyPlayerPrefs.DeleteKey("hide_fog");
            PlayerPrefs.SetInt("bShowFog", -1);
            MyPlayerPrefs.DeleteKey("IsUseRestoreMap");
            EngineLoop.Reset();
            DeleteFolder();
        }

        static void DeleteFolder()
        {
            if (Folder != null && Directory.Exists(Folder))
            {
                // Recursive delete, so the Resources tree and any persistent files a test put
                // under Folder go too.
                Directory.Delete(Folder, true);
            }
            Folder = null;
        }

        // Hands a C# object to Lua as calls[key].
        public static void Give(string key, object value)
        {
            // Goes through the Lua function give from Globals, so the value arrives as Lua sees a
            // C# object and later Lua reads it as calls[key].
            GameLua.State.GetFunction("give").Call(key, value);
        }

        /// <summary>
        /// A bare actor: CharacterController, an Animator whose controller has one-second "run" and
        /// "idle02" clips, and a PlayerController whose m_uniqueId is the name. It keeps the
        /// default tag and layer, so only Player makes it the hero.
        /// </summary>
        public static PlayerController Actor(string name, Vector3 position)
        {
            GameObject go = new GameObject(name);
            go.transform.position = position;
            go.AddComponent<CharacterController>();
            go.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController
            {
                animationClips = new[] { new AnimationClip { name = "run", length = 1 }, new AnimationClip { name = "idle02", length = 1 } }
            };
            PlayerController pc = go.AddComponent<PlayerController>();
            pc.m_uniqueId = name;
            return pc;
        }

        // The hero, given to LevelBattle by Lua (SetPlayer).
        public static PlayerController Player(Vector3 position)
        {
            // Tag and layer "Player" come before SetPlayer. calls.player stays set, so a test can
            // call SetPlayer again with the same object, as FogStaysOffWhenHideFogOrBShowFogSaySo
            // does.
            PlayerController pc = Actor("player", position);
            GameObject go = pc.gameObject;
            go.tag = "Player";
            go.layer = LayerMask.NameToLayer("Player");
            Give("player", go);
            GameLua.Run("LevelBattle.getInstance():SetPlayer(calls.player)");
            return pc;
        }

        public static object Lua(string code)
        {
            // Takes the first returned value. Lua nil comes back as null and Lua numbers as
            // double, which is why tests compare with 1001.0 or 9002.0.
            return GameLua.Run("return " + code)[0];
        }
    }

    /// <summary>
    /// Xunit builds a new instance for each test, so the base fields capture dataPath,
    /// persistentDataPath and IsUseResources before MapScene.Start changes them.
    /// </summary>
    public class MapTests : AssetFolderTest
    {
        /// <summary>
        /// Ends the scene before the base restores the paths, so the engine reset and the folder
        /// delete run while they still point at Folder.
        /// </summary>
        public override void Dispose()
        {
            MapScene.End();
            base.Dispose();
        }

        [Fact]
        public void LuaBuildsTheWorkedExampleFloor()
        {
            MapScene.Start();
            MapScene.Build();
            MapMaker mm = MapScene.Maker;
            // Node ids count up from 1001 in build order: the ReadyRoom root is 1001 and the
            // NormalRoom on its join is 1002.
            MapNode root = mm.m_nodeRoot, child = root.m_children[0];
            Assert.Equal(new[] { 1001, 9001, 1002, 9002 }, new[] { root.m_NodeId, root.m_RoomTableId, child.m_NodeId, child.m_RoomTableId });
            // R's join sits at z 5 facing back (yaw 180) and N's join sits at z -5. To put N's
            // join on R's, N's centre must be at 5 + 5 = 10; these positions are in the map's own
            // frame.
            Assert.True(root.m_position == Vector3.zero && child.m_position == new Vector3(0, 0, 10));
            Assert.True(true.Equals(MapScene.Lua("LevelBattle.getInstance().m_mapMaker:IsGenerateSuccess()")));
            GameObject map = GameObject.Find("map1");
            Assert.Equal(2, map.transform.childCount);
            // The whole map root is turned by m_SceneRotationAngle, which is why other tests
            // convert local points with map.TransformPoint.
            Assert.Equal(mm.m_SceneRotationAngle, map.transform.eulerAngles.y, 3);
            Transform rJoin = root.m_instantiate.transform.Find("Join/J0"), nJoins = child.m_instantiate.transform.Find("Join");
            // The door built on R's only join records the parent room's style 501, the entered
            // room's 502 and the entered node 1002.
            DoorManager door = rJoin.GetChild(0).GetComponent<DoorManager>();
            Assert.Equal(new[] { 1002, 501, 502 }, new[] { door.m_NodeId, door.m_ParentRoomId, door.m_RoomId });
            Assert.True(door.transform.localPosition == new Vector3(0, 0.1f, 0));
            // N's J0 is the join used for the link and gets no door; its free J1 gets a BreakDoor
            // instead.
            Assert.Equal(0, nJoins.Find("J0").childCount);
            Assert.Equal("BreakDoor(Clone)", nJoins.Find("J1").GetChild(0).name);
            Assert.Equal(501, root.m_instantiate.GetComponent<Room>().m_dataRoom.m_DataRoomId);
            // The navmesh link on the child room starts in the root room's graph, at the shared
            // join.
            AStarNavMeshLink link = child.m_instantiate.GetComponent<AStarNavMeshLink>();
            Assert.Same(root.m_instantiate.GetComponentInChildren<AStarNavMeshAdd>().m_graph, link.startGraph);
            Assert.True(nJoins.Find("J0").position == link.linkPoint);
            // done 1, two rooms passed to setRoomsTransform, and one CreateMonster call, for node
            // 1001.
            Assert.Equal(new object[] { 1.0, 2.0, 1.0, 1001.0 }, GameLua.Run("return calls.done, calls.rooms, calls.monster, calls.monsterNode"));
            // The door prompt for node 1002 appears under the UI camera only after a few frames.
            GameLua.Steps(3);
            Assert.Equal(1002, GameObject.Find("UI Root/Camera").transform.Find("UIDoor1002").GetComponent<DoorUIInfo>().m_NodeId);
        }

        [Fact]
        public void FloorThatCannotBeCompletedIsRetriedAfterLuaResetsTheLists()
        {
            // Start replaces resetMapData so that it records its argument and puts back the R/N
            // lists that build the worked example.
            MapScene.Start("Battle.resetMapData = function(n) calls.reset = n; " + MapScene.Lists + " end");
            // R and D have one join each. Once D is joined to R, the second D has nowhere to go
            // and the floor cannot be completed, so a reset and a retry are expected.
            GameLua.Run(MapScene.Lists + @"mm.m_GeneraterPointDirctory = {'T/ReadyRoom/R', 'T/NormalRoom/D', 'T/NormalRoom/D'}
                mm.m_GeneraterRoomStyleIdList = {501, 503, 504}
                mm.m_RoomTableIdList = {9001, 9003, 9004}
                mm:LoadMap(function() calls.done = calls.done + 1 end)");
            MapScene.Until("calls.done > 0");
            // Extra frames show the finished callback does not fire a second time.
            GameLua.Steps(5);
            // resetMapData received 2 and done is 1. The retried floor's child is N (502), and no
            // second map root named map2 is left.
            Assert.Equal(new object[] { 2.0, 1.0 }, GameLua.Run("return calls.reset, calls.done"));
            Assert.Equal(502, MapScene.Maker.m_nodeRoot.m_children[0].m_mapRoom.m_MapRoomId);
            Assert.Null(GameObject.Find("map2"));
        }

        [Fact]
        public void ChallengeRoomWhoseOnlyNormalRoomNeverFitsEndsTheTryAndTheFloorIsRetried()
        {
            MapScene.Start("Battle.resetMapData = function(n) calls.reset = n; " + MapScene.Lists + " end");
            // C is a ChallengeRoom with two joins and X a one-join BoosRoom. B is the only
            // NormalRoom, and its 30-unit bounds never fit next to another room, so this try ends
            // and the reset lists are built instead.
            GameLua.Run(MapScene.Lists + @"mm.m_GeneraterPointDirctory = {'T/ReadyRoom/R', 'T/ChallengeRoom/C', 'T/BoosRoom/X', 'T/NormalRoom/B'}
                mm.m_GeneraterRoomStyleIdList = {501, 505, 506, 507}
                mm.m_RoomTableIdList = {9001, 9005, 9006, 9007}
                mm:LoadMap(function() calls.done = calls.done + 1 end)");
            MapScene.Until("calls.done > 0");
            Assert.Equal(new object[] { 2.0, 1.0 }, GameLua.Run("return calls.reset, calls.done"));
            Assert.Equal(502, MapScene.Maker.m_nodeRoot.m_children[0].m_mapRoom.m_MapRoomId);
        }

        [Fact]
        public void OpenedDoorIsSavedAndTheSameFloorIsRestored()
        {
            MapScene.Start();
            MapScene.Build();
            // Opening node 1002's room saves the floor: two rooms in total, node 1002 in the
            // second slot, and the join open flag set to 1.
            GameLua.Run("LevelBattle.getInstance().m_mapMaker:SpawnRoomObject(1002)");
            float angle = MapScene.Maker.m_SceneRotationAngle;
            Assert.Equal(new[] { 2, 1002, 1 }, new[] { MyPlayerPrefs.GetInt("save_room_total"), MyPlayerPrefs.GetInt("save_node_id1"), MyPlayerPrefs.GetInt("save_mr_jp_is_open0_0") });

            // A second scene over the same saved prefs, with restore switched on from Lua. The
            // saved hero position (1,0,2) is stored in room-local coordinates for node 1002.
            MapScene.Start();
            GameLua.Run("MyPlayerPrefs.SetInt('IsUseRestoreMap', 1)");
            MyPlayerPrefs.SetObject("save_player_cur_pos", new Vector3(1, 0, 2));
            MyPlayerPrefs.SetInt("save_player_cur_nodeid", 1002);
            // A different seed, so the run does not simply replay seed 7's draws. The matching
            // angle, layout and open door are then expected to come from the save.
            UnityEngine.Random.InitState(99);
            MapScene.Build();
            PlayerController player = MapScene.Player(Vector3.zero);
            MapNode child = MapScene.Maker.m_nodeRoot.m_children[0];
            Assert.Equal(angle, MapScene.Maker.m_SceneRotationAngle);
            Assert.True(child.m_position == new Vector3(0, 0, 10) && child.m_DoorManager.m_IsOpen);
            // The hero is placed at the saved local point taken through the child room's
            // transform, not at the position Player gave it.
            Assert.True(player.transform.position == child.m_instantiate.transform.TransformPoint(new Vector3(1, 0, 2)));
        }

        [Fact]
        public void LuaOpensAndClosesDoorsAndGetsWorldSpawns()
        {
            MapScene.Start();
            MapScene.Build();
            MapScene.Player(Vector3.zero);
            // Opening the room adds a second CreateMonster call, this time for node 1002, on top
            // of the one made during the build.
            GameLua.Run("LevelBattle.getInstance().m_mapMaker:SpawnRoomObject(1002)");
            MapNode child = MapScene.Maker.m_nodeRoot.m_children[0];
            DoorManager door = child.m_DoorManager;
            Assert.True(door.m_IsOpen && door.m_Door.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("open_door"));
            Assert.Equal(new object[] { 2.0, 1002.0 }, GameLua.Run("return calls.monster, calls.monsterNode"));
            // GetSpawns gives N's Monster spawn point moved into world space through the room's
            // transform, and keeps its point and monster ids.
            Assert.True((Vector3)MapScene.Lua("calls.room:GetSpawns(1)[0].m_position") == child.m_instantiate.transform.TransformPoint(new Vector3(2, 0, 1)));
            Assert.Equal(new object[] { 4.0, 31.0 }, GameLua.Run("local s = calls.room:GetSpawns(1)[0] return s.m_PointId, s.m_MonsterId"));
            GameLua.Run("LevelBattle.getInstance().m_mapMaker:CloseRoomDoor(1002)");
            Assert.False(door.m_IsOpen);
            // Closing the door stores the DoorManager under handle_close_door_obj. CanOpenRoom
            // stays false until the hero stands at the door's m_Door position.
            Assert.Same(door, MyPlayerPrefs.GetObject("handle_close_door_obj"));
            Assert.Equal(false, MapScene.Lua("LevelBattle.getInstance().m_mapMaker:CanOpenRoom()"));
            MapScene.Battle.m_playerController.transform.position = door.m_Door.transform.position;
            Assert.Equal(true, MapScene.Lua("LevelBattle.getInstance().m_mapMaker:CanOpenRoom()"));
            MapScene.Give("door", door);
            // A node id other than the door's own 1002 leaves the door unchanged; only 1002 opens
            // it.
            GameLua.Run("LevelBattle.getInstance().m_mapMaker:ChangeDoorState(true, calls.door, 1001)");
            Assert.False(door.m_IsOpen);
            GameLua.Run("LevelBattle.getInstance().m_mapMaker:ChangeDoorState(true, calls.door, 1002)");
            Assert.True(door.m_IsOpen);
            Assert.Equal(9002.0, MapScene.Lua("LevelBattle.getInstance().m_mapMaker:GetDataRoomTableIdByNodeId(1002)"));
            // ChangeLevel calls EntitySpawn.OnChangeLevel. After one frame the door's prompt is
            // gone.
            GameLua.Run("EntitySpawn = {OnChangeLevel = function() calls.changed = true end} LevelBattle.getInstance().m_mapMaker:ChangeLevel()");
            GameLua.Steps(1);
            Assert.True(door.m_DoorUI == null && true.Equals(MapScene.Lua("calls.changed")));
        }

        [Fact]
        public void HeroWalkingThroughTheDoorShowsThePromptAndChangesRoom()
        {
            MapScene.Start();
            MapScene.Build();
            PlayerController player = MapScene.Player(Vector3.zero);
            Transform map = GameObject.Find("map1").transform;
            GameLua.Steps(2);
            // Two frames after the hero is set at the origin, the current map node reported to Lua
            // is the root, 1001.
            Assert.Equal(1001.0, MapScene.Lua("calls.mapNode"));
            DoorManager door = MapScene.Maker.m_nodeRoot.m_children[0].m_DoorManager;
            // Standing on the door shows its prompt and reports node 1002 to UIDoor.Init,
            // autoOpenDoor and showQuickOpen(true).
            player.transform.position = door.transform.position;
            GameLua.Steps(2);
            Assert.True(door.m_DoorUI.activeSelf);
            Assert.Equal(new object[] { 1002.0, 1002.0, true }, GameLua.Run("return calls.uiInit, calls.autoOpen, calls.quickShow"));
            // Map-local (0,0,10) is the centre of N, so the hero's room becomes 502 and Lua is
            // told it entered node 1002.
            player.transform.position = map.TransformPoint(new Vector3(0, 0, 10));
            GameLua.Steps(2);
            Assert.Equal(502, player.m_roomId);
            Assert.Equal(new object[] { 1002.0, 1002.0 }, GameLua.Run("return calls.enter, calls.mapNode"));
        }

        [Fact]
        public void LuaBuildsThePvpRoomWithBreakDoorsOnEveryJoin()
        {
            MapScene.Start();
            // A single N room with no neighbours. LoadMapDelegate wraps the Lua callback as the C#
            // delegate LoadPvpMap takes.
            GameLua.Run(@"local mm = LevelBattle.getInstance().m_mapMaker
                mm.m_GeneraterPointDirctory = {'T/NormalRoom/N'}
                mm.m_GeneraterRoomStyleIdList = {502}
                mm.m_RoomTableIdList = {9002}
                mm:LoadPvpMap(mm.LoadMapDelegate(function() calls.done = calls.done + 1 end))");
            MapScene.Until("calls.done > 0");
            Thread.Sleep(60); // a second build would come 0.05 s after the first, on a TimerManager timer
            GameLua.Steps(5);
            // done is still 1 and no map2 exists after the wait, so no second build ran.
            Assert.Equal(1.0, MapScene.Lua("calls.done"));
            Assert.Null(GameObject.Find("map2"));
            Transform room = GameObject.Find("map1").transform.GetChild(0);
            // Each of the room's two joins holds one door object, and the room gets its nav graph
            // and table id 9002.
            Assert.Equal(new[] { 1, 1 }, new[] { room.Find("Join/J0").childCount, room.Find("Join/J1").childCount });
            Assert.NotNull(room.GetComponentInChildren<AStarNavMeshAdd>().m_graph);
            Assert.Equal(9002, room.GetComponent<Room>().m_RoomTableId);
        }

        // A template with joins given as x, y, z, yaw.
        static MapRoom Template(RoomType type, params float[] joins)
        {
            MapRoom room = ScriptableObject.CreateInstance<MapRoom>();
            room.m_RoomType = type;
            room.m_bounds = new Bounds(Vector3.zero, new Vector3(9.8f, 2, 9.8f));
            for (int i = 0; i < joins.Length; i += 4)
            {
                room.m_joinPoints.Add(new RoomJoinPoint { m_position = new Vector3(joins[i], joins[i + 1], joins[i + 2]), m_rotation = Quaternion.Euler(0, joins[i + 3], 0) });
            }
            return room;
        }

        [Fact]
        public void ChildIsTurnedOntoTheParentJoinAndAnOverlappingPlaceIsRefused()
        {
            // No Lua or assets here: GenerateOne is called directly on hand-made templates.
            EngineLoop.Reset();
            MapMaker mm = new GameObject("MapMaker").AddComponent<MapMaker>();
            MapRoom parent = Template(RoomType.ReadyRoom, 5, 0, 0, 90), child = Template(RoomType.NormalRoom, 0, 0, -5, 180);
            // the rotated variant of notes C.4 (child at (10,0,0) yaw 90 in the parent's frame), on a parent turned by 90
            mm.m_nodeRoot = new MapNode { m_mapRoom = parent, m_rotation = Quaternion.Euler(0, 90, 0), m_bounds = parent.m_bounds };
            mm.m_listMapRoom.Add(child);
            // The parent join (5,0,0) turned by the root's yaw 90 lands at world (0,0,-5). The
            // child needs yaw 180, which turns its join (0,0,-5) into (0,0,5); adding (0,0,-10)
            // puts that join on (0,0,-5) as well.
            MapNode placed = mm.GenerateOne(mm.m_nodeRoot, parent.m_joinPoints[0]);
            Assert.True(placed.m_position == new Vector3(0, 0, -10));
            Assert.Equal(180f, placed.m_rotation.eulerAngles.y, 3);
            Assert.True(placed.m_rotation * child.m_joinPoints[0].m_position + placed.m_position == new Vector3(0, 0, -5));

            mm.m_nodeRoot.m_children.Add(placed);
            mm.m_listMapRoom.Add(child);
            // Offering the same join again with the first child already placed overlaps it, so
            // nothing is returned and the template is marked isChecked.
            Assert.Null(mm.GenerateOne(mm.m_nodeRoot, parent.m_joinPoints[0]));
            Assert.True(child.isChecked);
        }

        [Fact]
        public void TestScreenCountsGeneratorSuccesses()
        {
            MapScene.Start(@"Battle.InitMapMakeInfo = function(id)
                calls.mapId = id
                local mm = LevelBattle.getInstance().m_mapMaker2
                mm.m_GeneraterPointDirctory = {'T/ReadyRoom/R', 'T/NormalRoom/N'}
                mm.m_GeneraterRoomStyleIdList = {501, 502}
                mm.m_RoomTableIdList = {9001, 9002}
              end");
            // The MapMaker2 on the maker's object is the one InitMapMakeInfo fills, through
            // m_mapMaker2.
            MapScene.Maker.gameObject.AddComponent<MapMaker2>();
            GameObject screen = new GameObject("TestMapUI");
            UILabel count = new GameObject("count").AddComponent<UILabel>(), level = new GameObject("level").AddComponent<UILabel>();
            // The input labels give the number of runs (2) and the map id passed to
            // InitMapMakeInfo (7).
            count.text = "2";
            level.text = "7";
            TestMapUI ui = screen.AddComponent<TestMapUI>();
            ui._input = new GameObject("input");
            ui._input.AddComponent<UIInput>().label = count;
            ui._Levelinput = new GameObject("levelInput");
            ui._Levelinput.AddComponent<UIInput>().label = level;
            ui._label = new GameObject("label");
            UILabel result = ui._label.AddComponent<UILabel>();
            ui._button = new GameObject("button");
            GameLua.Steps(1);
            // The click is delivered as UICamera's OnClick notification to the button object.
            UICamera.Notify(ui._button, "OnClick", null);
            MapScene.Until(() => result.text.StartsWith("成功：2"), "two runs");
            // The result label counts both runs as successes with none failed. Generation from
            // this screen leaves no map1 object behind.
            Assert.Equal("成功：2 失败：0 成功率:100%", result.text);
            Assert.Equal(7.0, MapScene.Lua("calls.mapId"));
            Assert.Same(MapScene.Maker.GetComponent<MapMaker2>(), MapScene.Battle.m_mapMaker2);
            Assert.Null(GameObject.Find("map1"));
        }

        // Fog texels (of the 128 x 128 texture) whose alpha has been lowered.
        static int Cleared(Texture2D fog)
        {
            int n = 0;
            for (int i = 0; i < 128 * 128; i++)
            {
                n += fog.GetPixel(i % 128, i / 128).a < 1f ? 1 : 0;
            }
            return n;
        }

        static FogWar Fog()
        {
            GameObject camera = GameObject.Find("Main Camera");
            // GlobalFog starts disabled so the later assert can see the fade switch it on and give
            // it the cast material's fog colour.
            camera.AddComponent<UnityStandardAssets.ImageEffects.GlobalFog>().enabled = false;
            FogWar fog = camera.AddComponent<FogWar>();
            // The material has no shader; it only holds the values FogWar reads and changes:
            // _MaskAlpha starts at 1 and the fog colour is blue.
            fog.m_WarFogCastMaterial = new Material((Shader)null);
            fog.m_WarFogCastMaterial.SetFloat("_MaskAlpha", 1f);
            fog.m_WarFogCastMaterial.SetColor("_FogOfWarColor", Color.blue);
            // FogWar paints into the mainTexture of this UITexture under the UI camera, where the
            // tests read it.
            GameObject texture = new GameObject("Texture2");
            texture.transform.SetParent(GameObject.Find("UI Root/Camera").transform, false);
            texture.AddComponent<UITexture>();
            return fog;
        }

        [Fact]
        public void FogClearsAroundTheMovingHeroAndFadesOutOnRequest()
        {
            MapScene.Start();
            MapScene.Build();
            FogWar fog = Fog();
            PlayerController hero = MapScene.Player(Vector3.zero);
            Texture2D tex = (Texture2D)GameObject.Find("UI Root/Camera/Texture2").GetComponent<UITexture>().mainTexture;
            // Nothing is cleared before the timer fires; after it and one frame some texels are
            // cleared.
            Assert.Equal(0, Cleared(tex));
            Thread.Sleep(520); // the fog starts clearing on a 0.5 s TimerManager timer
            GameLua.Steps(1);
            int first = Cleared(tex);
            Assert.True(first > 0);
            GameLua.Steps(10);
            // Ten frames with the hero standing still clear no more texels.
            Assert.Equal(first, Cleared(tex));
            // Moving the hero to map-local (3,0,-3) and letting 40 frames pass clears fog along
            // the way.
            MapScene.Give("to", GameObject.Find("map1").transform.TransformPoint(new Vector3(3, 0, -3)));
            GameLua.Run("LevelBattle.getInstance():movePlayerMinimap(calls.to)");
            GameLua.Steps(40);
            Assert.True(Cleared(tex) > first);
            GameLua.Run("LevelBattle.getInstance():fogTweenAlpha()");
            // fogTweenAlpha fades the mask below 0.9 and turns GlobalFog on with the blue colour.
            MapScene.Until(() => fog.m_WarFogCastMaterial.GetFloat("_MaskAlpha") < 0.9f, "fog fading");
            var globalFog = fog.GetComponent<UnityStandardAssets.ImageEffects.GlobalFog>();
            Assert.True(globalFog.enabled && globalFog.fogColor == Color.blue);
        }

        [Fact]
        public void FogStaysOffWhenHideFogOrBShowFogSaySo()
        {
            MapScene.Start();
            MapScene.Build();
            FogWar fog = Fog();
            // hide_fog set to 1 before SetPlayer switches FogWar off.
            MyPlayerPrefs.SetInt("hide_fog", 1);
            MapScene.Player(Vector3.zero);
            Assert.False(fog.enabled);
            MyPlayerPrefs.SetInt("hide_fog", 0);
            // With hide_fog 0 but bShowFog 0 in PlayerPrefs, a second SetPlayer leaves the fog
            // unshown and paints no texture.
            PlayerPrefs.SetInt("bShowFog", 0);
            fog.enabled = true;
            GameLua.Run("LevelBattle.getInstance():SetPlayer(calls.player)");
            GameLua.Steps(2);
            Assert.Null(GameObject.Find("UI Root/Camera/Texture2").GetComponent<UITexture>().mainTexture);
            Assert.False(fog.m_bShowFog);
        }

        [Fact]
        public void RoomsOutsideTheCameraViewAreSwitchedOffWhileTheHeroMoves()
        {
            MapScene.Start();
            GameObject controller = new GameObject("BattleController");
            // RoomOptimizer is found on an object tagged BattleController.
            controller.tag = "BattleController";
            controller.AddComponent<RoomOptimizer>();
            MapScene.Build();
            Transform map = GameObject.Find("map1").transform;
            Transform camera = GameObject.Find("Main Camera").transform;
            // The camera sits 8 units above map-local z -10, on R's side away from N (centred at z
            // 10), and is turned with the map so its frame matches the map's.
            camera.position = map.TransformPoint(new Vector3(0, 8, -10));
            camera.rotation = Quaternion.Euler(90, MapScene.Maker.m_SceneRotationAngle, 0);
            MapScene.Player(Vector3.zero);
            MapScene.Give("to", map.TransformPoint(new Vector3(0, 0, 12)));
            GameLua.Run("LevelBattle.getInstance():movePlayerMinimap(calls.to)");
            GameLua.Steps(10);
            // Each room's "objs" child is what gets switched: R's stays on while N's, out of view,
            // is off.
            GameObject rObjs = map.GetChild(0).Find("objs").gameObject, nObjs = map.GetChild(1).Find("objs").gameObject;
            Assert.True(rObjs.activeSelf);
            Assert.False(nObjs.activeSelf);
            // Moving the camera over N turns N's objs back on after ten frames.
            camera.position = map.TransformPoint(new Vector3(0, 8, 10));
            GameLua.Steps(10);
            Assert.True(nObjs.activeSelf);
        }

        [Fact]
        public void HeroEnteringTheOpenedPortalDeliversOrAsksForStamina()
        {
            MapScene.Start(@"Battle.getConsumeTili = function() return calls.cost end
                Battle.doDelivery = function() calls.delivered = true end
                Battle.showConsumeTiliDialog = function(n) calls.dialog = n end
                SoundManager = {PlaySound = function(id) calls.sound = id end}");
            // calls.cost is changed between the two portals, so each LevelChange is expected to
            // keep the value in force when it is added: 0 for the first and 5 for the second.
            GameLua.Run("calls.cost = 0");
            GameObject free = new GameObject("portal");
            free.AddComponent<BoxCollider>().isTrigger = true;
            free.AddComponent<LevelChange>();
            GameLua.Run("calls.cost = 5");
            GameObject paid = new GameObject("portal2");
            paid.transform.position = new Vector3(20, 0, 0);
            paid.AddComponent<BoxCollider>().isTrigger = true;
            paid.AddComponent<LevelChange>();
            // The hero stands at the origin, inside the free portal's trigger, but nothing is
            // delivered until the portals are opened.
            GameObject hero = new GameObject("player");
            hero.tag = "Player";
            hero.AddComponent<CharacterController>();
            GameLua.Steps(3);
            Assert.Null(GameLua.Run("return calls.delivered")[0]);
            GameLua.Run("for _, name in ipairs({'portal', 'portal2'}) do UnityEngine.GameObject.Find(name):SendMessage('OnLevelChange') end");
            // Opening the free portal adds one child to it. Two frames later the hero inside is
            // delivered and sound 14 plays.
            Assert.Equal(1, free.transform.childCount);
            GameLua.Steps(2);
            Assert.Equal(new object[] { true, 14.0 }, GameLua.Run("return calls.delivered, calls.sound"));
            // Stepping into the paid portal asks with cost 5 instead of delivering.
            hero.transform.position = paid.transform.position;
            GameLua.Steps(2);
            Assert.Equal(5.0, MapScene.Lua("calls.dialog"));
        }

        [Fact]
        public void ObstaclesRegisterWithTheBattleUntilDestroyed()
        {
            MapScene.Start();
            Obstacles obstacle = new GameObject("rock").AddComponent<Obstacles>();
            obstacle.Radious = 2f;
            Assert.Contains(obstacle, MapScene.Battle.obstacleList);
            // Setting the obstacle registers it with the battle. InRange is strict: 1.9 from the
            // centre is inside and exactly 2 is not.
            Assert.True(obstacle.InRange(new Vector3(1.9f, 0, 0)) && !obstacle.InRange(new Vector3(2f, 0, 0)));
            UnityEngine.Object.Destroy(obstacle.gameObject);
            // Destroy takes effect at the next frame, which then removes the obstacle from the
            // list.
            GameLua.Steps(1);
            Assert.Empty(MapScene.Battle.obstacleList);
        }

        [Fact]
        public void LuaSetsUpTheHeroAtTheFirstSpawnAndFindsRoomsByNode()
        {
            MapScene.Start();
            new GameObject("A*").AddComponent<AstarPath>();
            MapScene.Build();
            // LoadRes calls back when loading is done; the callback runs LoadResCallback and flags
            // it for Until.
            GameLua.Run("local lb = LevelBattle.getInstance() lb:LoadRes(function() lb:LoadResCallback() calls.loaded = true end)");
            MapScene.Until("calls.loaded == true");
            Transform root = MapScene.Maker.m_nodeRoot.m_instantiate.transform, child = MapScene.Maker.m_nodeRoot.m_children[0].m_instantiate.transform;
            Transform hero = GameObject.Find("player").transform;
            // The hero stands on R's Player spawn (1,0,2) in the root room's frame, facing the
            // room's yaw plus the spawn's 90, mod 360.
            Assert.True(hero.position == root.TransformPoint(new Vector3(1, 0, 2)));
            Assert.Equal((root.eulerAngles.y + 90) % 360, hero.eulerAngles.y, 2);
            Assert.True(GameObject.Find("Mon(Clone)").transform.position == root.TransformPoint(new Vector3(-1, 0, 0)));
            Assert.Same(child, MapScene.Lua("LevelBattle.getInstance():getRoomTransformById(1002)"));
            MapScene.Give("pos", new Vector3(1, 0, 1));
            // getActorPosByServer turns a position local to node 1002's room into a world point.
            Assert.True((Vector3)MapScene.Lua("LevelBattle.getInstance():getActorPosByServer(1002, calls.pos)") == child.TransformPoint(new Vector3(1, 0, 1)));
        }

        [Fact]
        public void CritAndMissRollsFollowTheLuaFormulas()
        {
            MapScene.Start(@"Battle.formula_fight_crit = function(crit, res, level, rate, resRate) calls.critArgs = crit return calls.rate end
                Battle.formula_fight_dodge = function(hit, dodge, level, rate, dodgeRate) return calls.rate end");
            PlayerController hero = MapScene.Player(Vector3.zero);
            hero.m_attr["crit"] = "30";
            MapScene.Give("hero", hero);
            const string roll = "calls.rate = {0} local lb = LevelBattle.getInstance() return lb:isCrit(calls.hero, calls.hero), lb:isMiss(calls.hero, calls.hero)";
            // With rate 1 the hero crits and is not missed; with -1 the reverse.
            Assert.Equal(new object[] { true, false }, GameLua.Run(string.Format(roll, 1)));
            Assert.Equal(new object[] { false, true }, GameLua.Run(string.Format(roll, -1)));
            // The "30" string in m_attr reaches Lua as the number 30.
            Assert.Equal(30.0, MapScene.Lua("calls.critArgs"));
        }

        [Fact]
        public void HubFindsLivingEnemiesChecksWalkableGroundAndDrawsTheRoadArrow()
        {
            MapScene.Start("GuideManager = {ShowGuideRoadArrow = function(path) calls.arrow = path end}");
            GameObject floor = new GameObject("floor");
            // The floor box is 20 x 1 x 20 with its top at y 0, so it covers x and z from -10 to
            // 10.
            floor.layer = LayerMask.NameToLayer("walkable");
            floor.transform.position = new Vector3(0, -0.5f, 0);
            floor.AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
            PlayerController hero = MapScene.Player(Vector3.zero);
            PlayerController enemy = MapScene.Actor("enemy", new Vector3(1, 0, 0)), dead = MapScene.Actor("dead", new Vector3(0, 0, 1));
            // Of the Monster-camp actors, dead is marked dead, pet is a Pet and far is 8 away,
            // beyond the radius 3. friend keeps its default camp, so only enemy is returned.
            PlayerController pet = MapScene.Actor("pet", new Vector3(-1, 0, 0)), far = MapScene.Actor("far", new Vector3(8, 0, 0));
            MapScene.Actor("friend", new Vector3(0, 0, -1));
            foreach (PlayerController a in new[] { enemy, dead, pet, far })
            {
                a.m_actorCamp = ActorCamp.Monster;
            }
            dead.m_death = true;
            pet.m_actorType = ActorType.Pet;
            MapScene.Give("pos", Vector3.zero);
            var found = (List<Actor>)MapScene.Lua("LevelBattle.getInstance():getEnemy(ActorCamp.Camp_A, calls.pos, 3)");
            Assert.Equal(new Actor[] { enemy }, found);
            MapScene.Give("far", new Vector3(15, 0, 0));
            // Origin is over the floor; x 15 is past its edge at 10.
            Assert.Equal(new object[] { true, false }, GameLua.Run("local lb = LevelBattle.getInstance() return lb:canMove(calls.pos), lb:canMove(calls.far)"));
            MapScene.Give("to", new Vector3(5, 0, 5));
            GameLua.Run("LevelBattle.getInstance():DrawRoadArrow(calls.to)");
            GameLua.Steps(2);
            // Two frames after DrawRoadArrow, GuideManager receives the path, whose last point is
            // the target.
            var path = (List<Vector3>)MapScene.Lua("calls.arrow");
            Assert.True(path[path.Count - 1] == new Vector3(5, 0, 5));
        }

        [Fact]
        public void MinimapTouchMovesTheHeroAlongAPrintedPath()
        {
            MapScene.Start();
            MapScene.Build();
            Camera ui = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
            ui.orthographic = true;
            // With orthographicSize 1 a screen pixel spans 2 / Screen.height world units. With a
            // 720-pixel-high screen that is 1/360, which Minimap1's 1/360 scale turns back into
            // one local unit.
            ui.orthographicSize = 1;
            Transform minimap = ui.transform;
            // The minimap chain is built under the UI camera by name, ending at Minimap1.
            foreach (string part in "BigMinimap(Clone)/MinimapScrollView/Container/Minimap/Minimap1".Split('/'))
            {
                Transform next = new GameObject(part).transform;
                next.SetParent(minimap, false);
                minimap = next;
            }
            minimap.localScale = Vector3.one / 360f;
            PlayerController hero = MapScene.Player(Vector3.zero);
            hero.gameObject.AddComponent<PrintAStarPath>();
            // The press lands 16 pixels right of and 64 above (640, 360), which is 16 and 64 local
            // units on Minimap1.
            Input.SetMouse(new Vector3(640 + 16, 360 + 64, 0), true);
            GameLua.Steps(3);
            MapScene.Give("zero", Vector3.zero);
            GameLua.Run("LevelBattle.getInstance():movePlayerMinimap(calls.zero)");
            // The press, not the zero argument, is expected to set the move target: map-local
            // (2,0,8).
            Vector3 target = GameObject.Find("map1").transform.TransformPoint(new Vector3(2, 0, 8));
            Assert.True(((ActionMove)hero.m_curAction).m_destination == target);
            GameLua.Steps(3);
            // PrintAStarPath marks the target with an in-use SphereIdent under path_find.
            Assert.Contains(GameObject.Find("path_find").GetComponentsInChildren<SphereIdent>(), s => s.m_IsUsing && s.transform.position == target);
            GameLua.Steps(40);
            // After 40 more frames the hero is within 5 units of the target.
            Assert.True((hero.transform.position - target).magnitude < 5f);
        }

        [Fact]
        public void DropsAppearAfterTheirDelay()
        {
            MapScene.Start("SoundManager = {PlaySound = function(id) calls.sound = id end} TableData = {getItemDataById = function() return nil end}");
            MapScene.Give("pos", Vector3.zero);
            // The drop's last argument, 0.2, is its delay. Five frames of 0.02 s (0.1 s) show
            // nothing yet.
            GameLua.Run("LevelBattle.getInstance():showDropItem('u1', 5, 1, calls.pos, calls.pos, 0.2)");
            GameLua.Steps(5);
            Assert.Null(GameObject.Find("Drop(Clone)"));
            // By 15 frames (0.3 s) the drop exists with its DropItem component and sound 20 has
            // played.
            GameLua.Steps(10);
            Assert.NotNull(GameObject.Find("Drop(Clone)").GetComponent<DropItem>());
            Assert.Equal(20.0, MapScene.Lua("calls.sound"));
        }

        [Fact]
        public void LeftoverArchivesAreDeletedWhenTheBattleWakes()
        {
            MapScene.Start();
            string kept = Application.persistentDataPath;
            // Archives go under the temp folder, so End deletes whatever the test leaves there.
            Application.persistentDataPath = Path.Combine(MapScene.Folder, "persistent");
            try
            {
                // Writing an archive creates its directory. A newly added LevelBattle removes it
                // when it wakes.
                ArchivesHelper.setData(new DungeonArchives { playerData = new PlayerArchives { hp = 60 } });
                Assert.True(ArchivesHelper.IsDirectoryExists());
                new GameObject("Battle2").AddComponent<LevelBattle>();
                Assert.False(ArchivesHelper.IsDirectoryExists());
            }
            finally
            {
                // Restored in finally so a failed assert does not leave the path inside a deleted
                // folder for later code in this test.
                Application.persistentDataPath = kept;
            }
        }
    }
}
