/*
 * Checks that battle pools hand out and take back damage labels and hit effects, and that dropped
 * items land, fly to whoever picks them up and report to Lua. Also checks that a mouse click shows
 * an effect before the UI camera. Prefabs are described as JSON, a GameObject with components and
 * children. Lua chunks given to Battle define the tables the C# code calls back, such as TableData
 * and Battle.PickupItems. Time moves with GameLua.Steps; where a tween must finish, a test also
 * sleeps real time first.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PoolTests : BattleTest
    {
        // The battle scene's UI root, main camera and pool manager, loading its pools with the level.
        static void PoolScene()
        {
            // Find expects a "UI Root" with a "Camera" child already in the scene; the components
            // go on that existing object.
            var uiRoot = GameObject.Find("UI Root");
            uiRoot.transform.Find("Camera").gameObject.AddComponent<UICamera>();
            uiRoot.AddComponent<AssetLoader>();
            uiRoot.AddComponent<UIController>();
            var main = new GameObject("Main Camera");
            // The tag makes this Camera.main, through which the label position below is projected.
            main.tag = "MainCamera";
            main.AddComponent<Camera>();
            new GameObject("PoolMrg").AddComponent<PoolMrg>();
        }

        [Fact]
        public void DamageShowsAPooledLabelAtTheActorThatGoesBackAfterItsTween()
        {
            Prefab("UI/Battle/monsterLoseHpLabel", @"{""type"":""GameObject"",""name"":""lb"",""components"":[{""type"":""UILabel""},
                {""type"":""ResetTweenPos""},{""type"":""TweenPosition""},{""type"":""TweenScale""},{""type"":""TweenAlpha""},{""type"":""PoolMonsterLb""}]}");
            Battle("function hit(atk, def) def:DealDamage(atk, false, false, false, 50, 1, 1) end", PoolScene);
            var atk = MakeActor("atk", Vector3.zero, ActorCamp.Camp_A);
            var def = MakeActor("def", new Vector3(1, 0, 2), ActorCamp.Camp_B);
            GameLua.Steps(5);
            GameLua.State.GetFunction("hit").Call(atk, def);
            // Pooled labels wait inactive, so only active ones count; exactly one is out after the
            // hit, showing 50.
            var shown = Object.FindObjectsOfType<PoolMonsterLb>().Where(l => l.gameObject.activeSelf).ToArray();
            Assert.Single(shown);
            Assert.Equal("50", shown[0].GetComponent<UILabel>().text);
            Camera ui = UIController.getInstance().m_camera.GetComponent<Camera>();
            // Expected x: def's world position to screen through the main camera, then back to
            // world through the UI camera, to 3 decimals.
            Assert.Equal(ui.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(def.transform.position)).x, shown[0].transform.position.x, 3);
            // After 600 ms of real time and one more step, the label must be inactive again, that
            // is, back in the pool.
            Thread.Sleep(600);
            GameLua.Steps(1);
            Assert.False(shown[0].gameObject.activeSelf);
        }

        [Fact]
        public void PoolHandsOutItsObjectsUntilEmptyAndTakesThemBackAtTheEnd()
        {
            Battle("", PoolScene);
            GameLua.Steps(5);
            // Ten draws succeed and the eleventh returns nil, so the pool holds ten hit effects.
            // Giving back got[3] makes it the next one handed out, active again.
            var r = GameLua.Run(@"
                local p = PoolMrg.GetInstance()
                local got = {}
                for i = 1, 10 do got[i] = p:getMonsterBeHitEff() end
                local empty = p:getMonsterBeHitEff()
                p:removeMonsterBeHitEff(got[3])
                return got[1], got[10], empty, got[3], p:getMonsterBeHitEff(), p:getSkillPointObj()");
            var first = (GameObject)r[0];
            Assert.True(first.activeSelf && ((GameObject)r[1]).activeSelf && first != r[1]);
            Assert.Null(r[2]);
            Assert.Same(r[3], r[4]);
            Assert.True(((GameObject)r[4]).activeSelf);
            Assert.False(((GameObject)r[5]).activeSelf);
        }

        const string DropPrefab = @"{""type"":""GameObject"",""name"":""drop"",""components"":[{""type"":""DropItem""}],
            ""children"":[{""name"":""Sprite"",""components"":[{""type"":""UISprite""}]}]}";
        const string CubePrefab = @"{""type"":""GameObject"",""name"":""cube"",""children"":[
            {""name"":""jump"",""components"":[{""type"":""NcCurveAnimation"",""fields"":{""m_fDurationTime"":0.7}}],
                ""children"":[{""name"":""box"",""components"":[{""type"":""NcCurveAnimation""}]}]},
            {""name"":""shadow"",""children"":[{""name"":""guangshu"",""active"":false}]}]}";
        /// <summary>
        /// getItemDataById keeps the first item it is asked about in the global drop (drop or
        /// item), which is how the tests reach the spawned item. Its fields are strings.
        /// </summary>
        const string ItemTable = "TableData = { getItemDataById = function(item, id) drop = drop or item return { quality = '2', icon = 'sword', type1 = '3' } end } ";

        [Fact]
        public void DroppedItemLandsAndFliesToThePickerThenLuaIsTold()
        {
            Prefab("Arts/Battle/Drop/dropItem", DropPrefab);
            Prefab("Arts/FX/Prefab/map/cube02", CubePrefab);
            Battle(ItemTable + "function Battle.PickupItems(uid, id, num) picked = uid .. ':' .. id .. ':' .. num end");
            MakeActor("player", new Vector3(4, 0, 0), ActorCamp.Camp_A);
            GameLua.Run("LevelBattle.getInstance():showDropItem('u1', 501, 2, {x = 0, y = 0, z = 0}, {x = 2, y = 0, z = 0}, 0)");
            GameLua.Steps(50);
            var drop = (DropItem)GameLua.Run("return drop")[0];
            // Lands at the target x = 2, raised to y = 0.5.
            Assert.Equal(new Vector3(2, 0.5f, 0), drop.transform.position);
            Assert.Equal("sword", drop.GetComponentInChildren<UISprite>().spriteName);
            // The cube02 prefab is instantiated under the item. Its shadow/guangshu child,
            // inactive in the prefab, is switched on after landing.
            Assert.True(drop.transform.Find("cube(Clone)/shadow/guangshu").gameObject.activeSelf);
            GameLua.Run("drop:OnPickUp(UnityEngine.GameObject.Find('player').transform)");
            // Forty steps after pick-up, not twenty, the item has reached the player, told Lua
            // "uid:id:num" and destroyed itself.
            GameLua.Steps(20);
            Assert.Null(GameLua.Run("return picked")[0]);
            GameLua.Steps(20);
            Assert.Equal("u1:501:2", GameLua.Run("return picked")[0]);
            Assert.True(drop == null);
        }

        [Fact]
        public void DeathDropIsKeptOncePerUidStaysWhereLuaPicksItUpAndFliesBackToThePlayerWhenHidden()
        {
            Prefab("Arts/Battle/Drop/dropItem", DropPrefab);
            Prefab("Arts/FX/Prefab/map/cube02", CubePrefab);
            Battle(ItemTable + "UI = { UIBattle = { ReShowAutoPackItem = function(id) shown = id end } } " +
                "function Battle.ResetEquipItem(uid) reset = uid end");
            new GameObject("player").AddComponent<PlayerController>();
            GameLua.Run(@"local b = LevelBattle.getInstance()
                b.m_playerController = UnityEngine.GameObject.Find('player'):GetComponent('PlayerController')
                b:showDieDropItem('u2', 502, 1, {x = 0, y = 0, z = 0}, {x = 1, y = 0, z = 0}, 0)
                b:showDieDropItem('u2', 502, 1, {x = 0, y = 0, z = 0}, {x = 1, y = 0, z = 0}, 0)");
            GameLua.Steps(5);
            var item = Assert.Single(Object.FindObjectsOfType<DieDropItem>());
            GameLua.Run("drop:OnPickUp(UnityEngine.GameObject.Find('player').transform)");
            Vector3 picked = item.transform.position;
            GameLua.Steps(50);
            // Picked up short of its x = 1 target, it stays put for 50 steps with _bPacking set.
            Assert.True(picked.x < 1 && item.transform.position == picked && item._bPacking);
            GameLua.Run("LevelBattle.getInstance():hideDieDropItem()");
            GameLua.Steps(60);
            // Hiding sends it back to the player. Lua then gets the id (502.0 as a Lua number) and
            // the uid, and the item is gone.
            Assert.Equal(new object[] { 502.0, "u2" }, GameLua.Run("return shown, reset"));
            Assert.Empty(Object.FindObjectsOfType<DieDropItem>());
        }

        [Fact]
        public void MouseClickShowsTheClickEffectInFrontOfTheUICamera()
        {
            Prefab("Arts/FX/Prefab/UI/dianjifankui_01", @"{""type"":""GameObject"",""name"":""click"",""children"":[
                {""name"":""fx"",""children"":[{""name"":""particles"",""components"":[{""type"":""ParticleSystem""}]}]}]}");
            GameLua.Start();
            GameApp.self.InitEffectManager();
            GameLua.Steps(3);
            var camera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
            Input.SetMouse(new Vector3(100, 50, 0), true);
            GameLua.Steps(1);
            var effect = camera.transform.Find("click(Clone)");
            // The effect is a child of the UI camera, at the click's screen point 10 units in
            // front of it. After 70 more steps it has been removed.
            Assert.Equal(camera.ScreenToWorldPoint(new Vector3(100, 50, 10)), effect.position);
            GameLua.Steps(70);
            Assert.Null(camera.transform.Find("click(Clone)"));
        }
    }
}
