/*
 * Drives the home scene through Lua calls and touches, and checks tiles, entity state and what Lua
 * was told. The constructor writes prefab resources to a temp data folder; Home then builds the
 * scene objects and steps the engine until the grid is laid out. Lua's stub manager records each
 * call it receives, and Calls reads that record back; later tests use EndsWith to skip earlier
 * entries. Grid tile ids are z * 40 + x. The ship, HomeManager and lucky-wheel tests build their
 * own objects instead of the home scene.
 */
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The home scene: a 40x40 grid at the origin, the building manager (its Lua side records the calls it gets), the
    // UI root with UIController, and an orthographic camera looking straight down at the grid's centre (9 px a tile).
    public class HomeTests : AssetFolderTest
    {
        /// <summary>
        /// Stubs the Lua side. GenerateGlobalObj keeps the manager as mgr, and GenerateObj appends
        /// each entity to ents. Each listed EntityManagerLua function stores its name and its
        /// tostring'd arguments, space-joined, into calls.
        /// </summary>
        const string Lua = @"
calls, ents = {}, {}
local function rec(k) return function(...) local t = {k} for i = 1, select('#', ...) do t[#t + 1] = tostring((select(i, ...))) end calls[#calls + 1] = table.concat(t, ' ') end end
LuaObjGenerate = { GenerateGlobalObj = function(n, o) mgr = o end, GenerateObj = function(n, o) ents[#ents + 1] = o end, RemoveObj = function() end }
EntityManagerLua = {}
for _, k in ipairs({'SendHomeInfoMsg', 'SendEnterFriendHomeMsg', 'OnModifyMonsterPos', 'OnModifyEnityPos', 'RemoveEntityByUniid', 'UpdateEntityUniid'}) do EntityManagerLua[k] = rec(k) end
";
        /// <summary>
        /// One fixed folder shared by all tests; each constructor run rewrites the same resources
        /// in it.
        /// </summary>
        static readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests-home");

        public HomeTests()
        {
            // The grid tile prefab has a flat 1x1 collider; the b9, b3 and b1 buildings have
            // colliders sized to their 9, 3 and 1 tile footprints.
            Write("JiaYuan/Arts/Grid", "\"layer\":9,\"components\":[{\"type\":\"MeshRenderer\",\"fields\":{\"sharedMaterial\":{}}},{\"type\":\"HomeGrid\"},{\"type\":\"BoxCollider\",\"fields\":{\"size\":[1,0,1]}}]");
            Write("Home/b9", "\"layer\":10,\"components\":[{\"type\":\"BoxCollider\",\"fields\":{\"size\":[9,1,9]}}]");
            Write("Home/b3", "\"layer\":10,\"components\":[{\"type\":\"BoxCollider\",\"fields\":{\"size\":[3,1,3]}}]");
            Write("Home/b1", "\"layer\":10,\"components\":[{\"type\":\"BoxCollider\"}]");
            // The monster carries only an Animator, which the idle-animation test reads its states
            // from.
            Write("Home/monster", "\"components\":[{\"type\":\"Animator\"}]");
            // The data path points at the folder written above, so the scene's asset loads find
            // these prefabs.
            Application.dataPath = dataDir;
            GlobalDefine.IsUseResources = true;
            // hoveredObject is static, so it is cleared here to keep a hovered object from one
            // test out of the next.
            UICamera.hoveredObject = null;
        }

        static void Write(string path, string body)
        {
            // Wraps the body into a GameObject description, which Resource writes under dataDir at
            // the given path.
            Resource(dataDir, path, "{\"type\":\"GameObject\"," + body + "}");
        }

        static Camera Home()
        {
            // Lua runs before any home object exists, so mgr, ents and calls are ready when the
            // manager first reaches Lua.
            GameLua.Start(Lua);
            // The pixel coordinates in the host and pinch tests assume this 1280x720 screen.
            Screen.width = 1280;
            Screen.height = 720;
            GameObject.Find("UI Root/Camera").AddComponent<UICamera>();
            GameObject.Find("UI Root").AddComponent<UIController>();
            new GameObject("SceneRoot");
            var camObj = new GameObject("HomeCamera") { tag = "MainCamera" };
            // Looks straight down on the grid's centre (20, -20). A size of 40 spans 80 units over
            // 720 px, so 720 / 80 = 9 px a unit.
            camObj.transform.position = new Vector3(20, 50, -20);
            camObj.transform.eulerAngles = new Vector3(90, 0, 0);
            var cam = camObj.AddComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = 40;
            camObj.AddComponent<HomeInputCtrl>();
            // Edge markers at the midpoints of the grid's four sides; the pan test relies on them.
            var points = new GameObject("Points").AddComponent<Home4Points>();
            points.left = Marker(0, -20);
            points.right = Marker(40, -20);
            points.top = Marker(20, 0);
            points.bottom = Marker(20, -40);
            var mgr = new GameObject("HomeEntityManager");
            mgr.AddComponent<AssetLoader>();
            mgr.AddComponent<HomeEntityManager>();
            new GameObject("Grid").AddComponent<GridManager>();
            // Forty frames give the grid time to be laid out and the manager time to ask Lua for
            // the home before a test begins.
            GameLua.Steps(40);
            return cam;
        }

        static GameObject Marker(float x, float z)
        {
            var go = new GameObject("Marker");
            go.transform.position = new Vector3(x, 0, z);
            return go;
        }

        static HomeEntity Restore(string prefab, int type, int uniid, int x, int z, int size, int move = 1)
        {
            // The arguments are prefab path, type, uniid, a fixed block of values, tile x and z,
            // size passed twice, and move. Two frames let the load finish before the entity is
            // looked up by uniid.
            GameLua.Run(string.Format("mgr:RestoreEntity('Home/{0}', {1}, {2}, 101, 2, 1, 30, {3}, {4}, {5}, {5}, {6})", prefab, type, uniid, x, z, size, move));
            GameLua.Steps(2);
            return HomeEntityManager.Instance.GetEntityById(uniid);
        }

        static string Calls()
        {
            // Every call Lua recorded, in order, joined by semicolons.
            return (string)GameLua.Run("return table.concat(calls, ';')")[0];
        }

        static HomeGrid Tile(int x, int z)
        {
            // For example, Tile(23, 23) is id 23 * 40 + 23 = 943.
            return GridManager.Instance.GetGridObjById(z * 40 + x).GetComponent<HomeGrid>();
        }

        // One finger on the screen over a world point for a frame.
        static void Finger(Camera cam, Vector3 world, TouchPhase phase)
        {
            // Replaces the whole touch set with this one finger; one step lets the input code see
            // this phase.
            Input.SetTouches(new Touch { position = cam.WorldToScreenPoint(world), phase = phase });
            GameLua.Steps(1);
        }

        static void Tap(Camera cam, Vector3 world)
        {
            Finger(cam, world, TouchPhase.Began);
            Finger(cam, world, TouchPhase.Ended);
        }

        [Fact]
        public void GridIsLaidOutOverFramesThenManagerAsksLuaForTheHome()
        {
            Home();
            // After setup, exactly one call has reached Lua.
            Assert.Equal("SendHomeInfoMsg", Calls());
            // Id 83 is x 3, z 2; its centre (3.5, 0, -2.5) shows that tiles run along +x and -z
            // from the origin.
            GameObject tile = GridManager.Instance.GetGridObjById(2 * 40 + 3);
            Assert.Equal(new Vector3(3.5f, 0, -2.5f), tile.transform.position);
            Assert.False(tile.GetComponent<MeshRenderer>().enabled);
            // Ids stop at 1599 on the 40x40 grid, so 1600 has no tile.
            Assert.Null(GridManager.Instance.GetGridObjById(1600));
        }

        [Fact]
        public void GridFindsFreeAreasAndMapsPositionsToTiles()
        {
            Home();
            GridManager g = GridManager.Instance;
            // With rows 0 to 38 taken, only row 39 is free. A 1x2 area can't fit, a 3x1 area is
            // found at (0, 39), and three tiles from x 38 would run past x 39.
            g.SetUsed(0, 0, 40, 39, 1);
            int x, z;
            Assert.False(g.GetFreeGrids(1, 2, out x, out z));
            Assert.True(g.GetFreeGrids(3, 1, out x, out z));
            Assert.Equal((0, 39), (x, z));
            Assert.False(g.IsAllFree(38, 39, 3, 1));
            // Tile to position and back again, for a 2x2 footprint, gives the same tile.
            IntVector2 id = g.GetGridIdByPos(g.GetPositionGrid(4, 7, 2, 2), 2, 2);
            Assert.Equal((4, 7), (id.x, id.y));
        }

        [Fact]
        public void FriendHomeIsAskedForAndItsBuildingsIgnoreTouch()
        {
            // A stored friend role id makes the manager ask for that friend's home and then delete
            // the key.
            MyPlayerPrefs.SetString("home_friend_role_id", "42");
            Camera cam = Home();
            Assert.Equal("SendEnterFriendHomeMsg 42", Calls());
            Assert.False(MyPlayerPrefs.HasKey("home_friend_role_id"));
            HomeEntity e = Restore("b9", 1, 7, 15, 15, 9);
            // In a friend's home, a tap on a building leaves it unselected.
            Tap(cam, e.transform.position);
            Assert.Equal(HOME_CLICK_STATUS.HBS_UNSELECTED, e.m_ClickStatus);
        }

        [Fact]
        public void LuaRestoresBuildingAtItsTileAndRemovesIt()
        {
            Home();
            HomeEntity e = Restore("b9", 1, 7, 15, 15, 9);
            // A 9x9 building at tile (15, 15) covers 15 to 23 both ways. Its centre is 15 + 9 / 2
            // = 19.5 on x and -19.5 on z, 0.15 up. So it lists 81 tiles, (23, 23) holds its uniid,
            // and (24, 15) is free.
            Assert.Equal(new Vector3(19.5f, 0.15f, -19.5f), e.transform.position);
            Assert.Equal(81, e.m_AroundList.Count);
            Assert.Equal(7, Tile(23, 23).GetUniid());
            Assert.True(Tile(15, 15).GetIsUsed());
            Assert.False(Tile(24, 15).GetIsUsed());
            // Lua sees the entity passed to GenerateObj as the one found by building type, along
            // with the status, level, create type and click status a restore gives. The level
            // comes back as a Lua number, hence 2.0.
            object[] r = GameLua.Run(@"local e = ents[1]
return e == mgr:GetEntityByType(HOME_BUILD_TYPE.HBT_MINE), e.m_RunStatus == HOME_RUN_STATUS.HRS_BUILDING, e.m_Level,
  e.m_CreateType == HOME_CREATE_TYPE.HCT_RESTORE_ALL, e.m_ClickStatus == HOME_CLICK_STATUS.HBS_UNSELECTED, mgr.m_GlobalStatus == HOME_GLOBAL_STATUS.HGS_NORMAL");
            Assert.Equal(new object[] { true, true, 2.0, true, true, true }, r);
            // Removal frees all 81 tiles, destroys the entity, and tells Lua last.
            GameLua.Run("mgr:RemoveEntityByUniid(7)");
            GameLua.Steps(1);
            Assert.True(GridManager.Instance.IsAllFree(15, 15, 9, 9));
            Assert.True(e == null);
            Assert.EndsWith("RemoveEntityByUniid 7", Calls());
        }

        [Fact]
        public void LuaAddsADefaultBuildingWhosePrefabCarriesItsEntity()
        {
            // This prefab brings its own HomeEntity with uniid 3 and the default create type, and
            // AddEntity keeps both.
            Write("Home/tower", "\"components\":[{\"type\":\"HomeEntity\",\"fields\":{\"m_Uniid\":3,\"m_CreateType\":\"HCT_DEFAULT_CREATE\"}}]");
            Home();
            GameLua.Run("mgr:AddEntity('Home/tower')");
            GameLua.Steps(2);
            object[] r = GameLua.Run("local c = mgr:GetCrystal() return c, c.m_CreateType == HOME_CREATE_TYPE.HCT_DEFAULT_CREATE");
            var c = (HomeEntity)r[0];
            // The entity is parented under the manager, and Lua's GetCrystal returns it.
            Assert.Equal((3, HomeEntityManager.Instance.transform, (object)true), (c.m_Uniid, c.transform.parent, r[1]));
        }

        [Fact]
        public void RestoreOnTakenTilesMovesToFirstFreeAndTellsLua()
        {
            Home();
            // b9 at (0, 0) fills x and z 0 to 8. So b3, asked for at (2, 2), moves to the first
            // free 3x3 area, (9, 0), covering x 9 to 11, and Lua gets the new tiles.
            Restore("b9", 1, 7, 0, 0, 9);
            HomeEntity b = Restore("b3", 1, 8, 2, 2, 3);
            Assert.Equal((9, 0), (b.m_GridX, b.m_GridZ));
            Assert.Equal(8, Tile(11, 2).GetUniid());
            Assert.EndsWith("OnModifyEnityPos 8 9 0", Calls());
        }

        [Fact]
        public void HandCreatedBuildingTakesFirstFreeTilesAndHoldsOthersUntilItGetsItsId()
        {
            Camera cam = Home();
            HomeEntity a = Restore("b9", 1, 7, 0, 0, 9);
            // Sets a click handler on a's Lua entity, then creates b3 by hand with uniid 9. It
            // lands beside a at (9, 0), waiting in the on-create state with its panel open.
            GameLua.Run("ents[1]:SetOnClickFunc(function() clicked = true end) mgr:CreateEntityByHand('Home/b3', 2, 9, 102, 1, 0, 0, 3, 3, 1)");
            GameLua.Steps(4);
            HomeEntity b = HomeEntityManager.Instance.GetEntityById(9);
            Assert.Equal((9, 0), (b.m_GridX, b.m_GridZ));
            Assert.Equal(HOME_CLICK_STATUS.HBS_ON_CREATE, b.m_ClickStatus);
            Assert.True(UIController.getInstance().m_dicPanel.ContainsKey("UI/Home/EntitySelected3"));
            // While b is unconfirmed, a tap on a still runs its Lua handler but leaves a
            // unselected.
            Tap(cam, a.transform.position);
            Assert.Equal(true, GameLua.Run("return clicked")[0]);
            Assert.Equal(HOME_CLICK_STATUS.HBS_UNSELECTED, a.m_ClickStatus);
            // Giving b its final id 90 returns the manager to normal and relabels b's tiles.
            GameLua.Run("mgr:UpdateEntityUniid(9, 90)");
            Assert.Equal(HOME_GLOBAL_STATUS.HGS_NORMAL, HomeEntityManager.Instance.m_GlobalStatus);
            Assert.Equal(90, Tile(11, 2).GetUniid());
            Assert.EndsWith("UpdateEntityUniid 9 90", Calls());
        }

        [Fact]
        public void TapSelectsBuildingAndDragMovesItOntoFreeTiles()
        {
            Camera cam = Home();
            HomeEntity e = Restore("b3", 1, 7, 15, 15, 3);
            // The tap selects the building, and the extra frames let its panel open.
            Tap(cam, e.transform.position);
            GameLua.Steps(2);
            Assert.Equal(HOME_CLICK_STATUS.HBS_SELECTED, e.m_ClickStatus);
            Assert.True(UIController.getInstance().m_dicPanel.ContainsKey("UI/Home/EntitySelected2"));
            Finger(cam, e.transform.position, TouchPhase.Began);
            // The drop point (25.3, -25.2) lies in tile (25, 25). A 3-wide building centred there
            // starts at 24, so its centre is 24 + 1.5 = 25.5, it covers 24 to 26, and tile 15 is
            // freed.
            Finger(cam, new Vector3(25.3f, 0, -25.2f), TouchPhase.Moved);
            Finger(cam, new Vector3(25.3f, 0, -25.2f), TouchPhase.Ended);
            Assert.Equal(new Vector3(25.5f, 0.15f, -25.5f), e.transform.position);
            Assert.Equal((24, 24), (e.m_GridX, e.m_GridZ));
            Assert.False(Tile(15, 15).GetIsUsed());
            Assert.Equal(7, Tile(26, 26).GetUniid());
            Assert.EndsWith("OnModifyEnityPos 7 24 24", Calls());
            // A tap on empty ground deselects it.
            Tap(cam, new Vector3(5, 0, -35));
            Assert.Equal(HOME_CLICK_STATUS.HBS_UNSELECTED, e.m_ClickStatus);
        }

        [Fact]
        public void DragOntoAnotherBuildingTurnsRedAndGoesBackOnRelease()
        {
            Camera cam = Home();
            HomeEntity a = Restore("b1", 1, 7, 15, 15, 1);
            // b3 at (20, 15) covers x 20 to 22 and z 15 to 17.
            Restore("b3", 1, 8, 20, 15, 3);
            a.SetSelected();
            Finger(cam, a.transform.position, TouchPhase.Began);
            // The point lies in tile (21, 16), inside b3. The 1-wide building follows the finger
            // to 21.5, raised to 0.18 while held, and its tile turns red. On release it goes back
            // to 15.5 at rest height 0.15.
            Finger(cam, new Vector3(21.3f, 0, -16.2f), TouchPhase.Moved);
            Assert.Equal(new Vector3(21.5f, 0.18f, -16.5f), a.transform.position);
            Assert.Equal(Color.red, a.m_AroundList[0].GetComponent<MeshRenderer>().material.GetColor("_Color"));
            Finger(cam, new Vector3(21.3f, 0, -16.2f), TouchPhase.Ended);
            Assert.Equal(new Vector3(15.5f, 0.15f, -15.5f), a.transform.position);
            Assert.Equal(7, Tile(15, 15).GetUniid());
        }

        [Fact]
        public void OneFingerOverFixedBuildingPansAndTwoFingersPinchTheCamera()
        {
            Camera cam = Home();
            // With move 0 the building is fixed, so the finger drag over it pans the camera
            // instead.
            HomeEntity e = Restore("b3", 1, 7, 4, 14, 3, 0);
            e.SetSelected();
            Finger(cam, e.transform.position, TouchPhase.Began);
            // The finger moves 30 and 20 px, that is 30 / 9 and 20 / 9 units. The camera ends at
            // (15.2, 50, -23.2), against the finger's direction, and the building keeps its tile.
            Finger(cam, e.transform.position + new Vector3(30, 0, 20) / 9, TouchPhase.Moved);
            Assert.True(Vector3.Distance(new Vector3(15.2f, 50, -23.2f), cam.transform.position) < 1e-3f);
            Assert.Equal(new Vector3(5.5f, 0.15f, -15.5f), e.transform.position);
            Pinch(cam, 40);
            // One step from 300 px apart to 400 px: sqrt(400² - 300²) = sqrt(70000) ≈ 264.6, times
            // 20 / 600 ≈ 8.82, so 40 becomes about 31.18.
            Assert.Equal(40 - Mathf.Sqrt(70000) * 20 / 600, cam.orthographicSize, 3);
            Pinch(cam, 20);
            // Starting at 20, the same pinch leaves the size at 20.
            Assert.Equal(20, cam.orthographicSize);
        }

        static void Pinch(Camera cam, float size)
        {
            cam.orthographicSize = size;
            // Two fingers 300 px apart on the screen's centre line, then 400 apart, then lifted,
            // one frame each.
            Input.SetTouches(new Touch { position = new Vector2(500, 360), phase = TouchPhase.Began }, new Touch { position = new Vector2(800, 360), phase = TouchPhase.Began });
            GameLua.Steps(1);
            Input.SetTouches(new Touch { position = new Vector2(450, 360), phase = TouchPhase.Moved }, new Touch { position = new Vector2(850, 360), phase = TouchPhase.Moved });
            GameLua.Steps(1);
            Input.SetTouches(new Touch { position = new Vector2(450, 360), phase = TouchPhase.Ended }, new Touch { position = new Vector2(850, 360), phase = TouchPhase.Ended });
            GameLua.Steps(1);
        }

        [Fact]
        public void HostTouchTapSelectsBuildingUnlessOnTheUIAndOneFingerDragMovesIt()
        {
            Home();
            HomeEntity e = Restore("b3", 1, 7, 15, 15, 3);
            // a button over the building, under the UI camera where a pixel is a unit
            GameLua.PixelUiCamera(new Vector3(1000, 0, -10));
            GameObject button = GameLua.UiButton(new Vector3(968, 31, 0)).gameObject;
            GameLua.Device("touch 608 391");
            // While the button is active, the touch lands on the UI and does not select the
            // building.
            Assert.NotEqual(HOME_CLICK_STATUS.HBS_SELECTED, e.m_ClickStatus);
            button.SetActive(false);
            GameLua.Device("touch 608 391");
            Assert.Equal(HOME_CLICK_STATUS.HBS_SELECTED, e.m_ClickStatus);
            // A one-finger drag from the building to (688, 313) moves it so that it starts at tile
            // (24, 24).
            GameLua.Device("touch 608 391 688 313");
            Assert.Equal((24, 24), (e.m_GridX, e.m_GridZ));
        }

        [Fact]
        public void HostTwoFingerPinchZoomsTheHomeView()
        {
            Camera cam = Home();
            // 300 px apart to 400 in four frames of 25: each step is sqrt(d1² - d0²) * 20 / 600 smaller.
            GameLua.Device("pinch 640 360 300 400");
            Assert.Equal(40 - (125 + Mathf.Sqrt(16875) + Mathf.Sqrt(18125) + Mathf.Sqrt(19375)) / 30, cam.orthographicSize, 3);
        }

        [Fact]
        public void PanStopsOnceAnEdgeMarkerPassesTheScreenCentre()
        {
            Camera cam = Home();
            // With the camera at x -1, the left marker at x 0 is already past the screen centre,
            // so the drag leaves the camera where it is.
            cam.transform.position = new Vector3(-1, 50, -20);
            Finger(cam, new Vector3(5, 0, -35), TouchPhase.Began);
            Finger(cam, new Vector3(8, 0, -35), TouchPhase.Moved);
            Assert.Equal(new Vector3(-1, 50, -20), cam.transform.position);
        }

        [Fact]
        public void RestoredMonsterGetsRandomTilesAndPlaysIdleAnimationsInTurn()
        {
            Home();
            // A fixed seed makes the monster's random tiles repeatable; the asserts read back
            // whichever tiles it got.
            Random.InitState(3);
            HomeEntity m = Restore("monster", 23, 5, 0, 0, 2);
            Assert.Equal(Vector3.one * 4, m.transform.localScale);
            Assert.EndsWith("OnModifyMonsterPos 5 " + m.m_GridX + " " + m.m_GridZ, Calls());
            // The size-2 monster at (x, z) covers up to x + 1 and z + 1, so that far tile holds
            // its uniid.
            Assert.Equal(5, Tile(m.m_GridX + 1, m.m_GridZ + 1).GetUniid());
            Animator anim = m.GetComponent<Animator>();
            var seen = new HashSet<string>();
            // Forty half-second frames, 20 s in all, must show more than one of the three states.
            for (int i = 0; i < 40; i++)
            {
                GameLua.Steps(1, 0.5f);
                seen.Add(new[] { "attack", "idle", "run" }.Single(n => anim.GetCurrentAnimatorStateInfo(0).IsName(n)));
            }
            Assert.True(seen.Count > 1);
        }

        [Fact]
        public void ShipCannonsChargeAndFireInTurn()
        {
            EngineLoop.Reset();
            var ship = new GameObject("Ship");
            // The ship stays inactive until both cannons are assigned.
            ship.SetActive(false);
            var test = ship.AddComponent<HomeShipBattleTest>();
            test.cannon1 = Cannon();
            test.cannon2 = Cannon();
            ship.SetActive(true);
            // 55 frames of 0.02 s is 1.1 s. By then cannon1's fourth gun plays xuli and cannon2's
            // first gun plays attack. Fifty frames (1 s) later, the fourth gun plays attack.
            GameLua.Steps(55);
            Animation laser = test.cannon1.transform.GetChild(3).GetComponent<Animation>();
            Assert.True(laser.IsPlaying("xuli"));
            Assert.True(test.cannon2.transform.GetChild(0).GetComponent<Animation>().IsPlaying("attack"));
            GameLua.Steps(50);
            Assert.True(laser.IsPlaying("attack"));
        }

        static GameObject Cannon()
        {
            var cannon = new GameObject("Cannon");
            for (int i = 0; i < 7; i++)
            {
                var gun = new GameObject("Gun");
                gun.transform.SetParent(cannon.transform, false);
                Animation a = gun.AddComponent<Animation>();
                // Each of the seven guns gets an xuli clip of 1 s and an attack clip of 4.833 s.
                a.AddClip(new AnimationClip { name = "xuli", length = 1 }, "xuli");
                a.AddClip(new AnimationClip { name = "attack", length = 4.833f }, "attack");
            }
            return cannon;
        }

        [Fact]
        public void HomeManagerAddsAssetComponentsOnlyWhereMissing()
        {
            EngineLoop.Reset();
            // The first HomeManager adds AssetManager and AssetScene to its object. A second one
            // on another object gets neither, only an AssetLoader.
            var first = new GameObject("A").AddComponent<HomeManager>();
            Assert.NotNull(first.GetComponent<AssetManager>());
            Assert.NotNull(first.GetComponent<AssetScene>());
            var second = new GameObject("B").AddComponent<HomeManager>();
            Assert.Null(second.GetComponent<AssetManager>());
            Assert.Null(second.GetComponent<AssetScene>());
            Assert.NotNull(second.GetComponent<AssetLoader>());
        }

        // The lucky wheel's UI prefab: the spinning disc and 40 star slots round the rim, a star on every fourth one.
        static LuckyRoll Wheel()
        {
            var wheel = new GameObject("LuckyRoll");
            Child(Child(wheel, "RollContainer"), "Middle");
            GameObject circle = Child(wheel, "Circle");
            for (int i = 0; i < 40; i++)
            {
                // Each slot's local x is its index, and star0 starts at the zero vector, so a
                // star's position shows whether it was moved.
                Child(circle, "container" + i).transform.localPosition = new Vector3(i, 0, 0);
                if (i % 4 == 0)
                {
                    Child(circle, "star" + i).transform.localPosition = new Vector3(i, 0, 0);
                }
            }
            return wheel.AddComponent<LuckyRoll>();
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        static int Spin(LuckyRoll w, int id, float frameTime = 1 / 60f)
        {
            GameLua.Run("spin(" + id + ")");
            int frames = 0;
            // Caps the wait at 1000 / (60 * frameTime) frames: 1000 at 60 fps, about 3333 at 200
            // fps, about 16.7 s either way. Returns the frames stepped.
            while (w.Rolling && frames++ < 1000 / (60 * frameTime))
            {
                GameLua.Steps(1, frameTime);
            }
            return frames;
        }

        [Fact]
        public void LuaSpinsLuckyWheelOntoTheGivenSectorAndIsToldAfterwards()
        {
            GameLua.Start("function spin(id) local w = UnityEngine.GameObject.Find('LuckyRoll'):GetComponent('LuckyRoll') w:RegisterSucceedCallback(function() won = true end) w:Roll(id) end");
            LuckyRoll w = Wheel();
            // At 60 fps the spin takes 300 to 600 frames, 5 to 10 s, and ends within the window
            // round 112.5 degrees for id 3.
            Assert.InRange(Spin(w, 3), 300, 600);
            Assert.InRange(w.transform.Find("RollContainer/Middle").localEulerAngles.z, 112.5f - 7.8f, 112.5f + 23.8f);
            Assert.NotEqual(w.transform.Find("Circle/star0").localPosition, Vector3.zero);
            // The success callback waits on real time, so the test sleeps 600 ms before one more
            // frame.
            System.Threading.Thread.Sleep(600);
            GameLua.Steps(1);
            Assert.Equal(true, GameLua.Run("return won")[0]);
        }

        [Fact]
        public void LuckyWheelAlsoStopsOnTheGivenSectorAtAHighFrameRate()
        {
            GameLua.Start("function spin(id) local w = UnityEngine.GameObject.Find('LuckyRoll'):GetComponent('LuckyRoll') w:Roll(id) end");
            LuckyRoll w = Wheel();
            // The same window at 200 fps shows the end angle does not depend on frame time.
            Spin(w, 3, 1 / 200f);
            Assert.False(w.Rolling);
            Assert.InRange(w.transform.Find("RollContainer/Middle").localEulerAngles.z, 112.5f - 7.8f, 112.5f + 23.8f);
        }

        [Fact]
        public void LuckyWheelIgnoresRollWhileSpinningAndReportsBeingClosedMidSpin()
        {
            GameLua.Start("function spin(id) local w = UnityEngine.GameObject.Find('LuckyRoll'):GetComponent('LuckyRoll') w:RegisterErrorExitCallback(function() broke = true end) w:Roll(id) end");
            LuckyRoll w = Wheel();
            GameLua.Run("spin(3)");
            GameLua.Steps(30, 1 / 60f);
            // Half a second into spin 3, a roll for 7 is ignored: the wheel still stops in id 3's
            // window and no error callback fires.
            Spin(w, 7);
            Assert.InRange(w.transform.Find("RollContainer/Middle").localEulerAngles.z, 112.5f - 7.8f, 112.5f + 23.8f);
            Assert.Null(GameLua.Run("return broke")[0]);
            GameLua.Run("spin(7)");
            GameLua.Steps(10, 1 / 60f);
            // Destroying the wheel mid-spin fires the error-exit callback by the next frame.
            Object.Destroy(w.gameObject);
            GameLua.Steps(1);
            Assert.Equal(true, GameLua.Run("return broke")[0]);
        }
    }
}
