// UI components: panels, drags into slots, chat button spring, map paging, rich labels, the Lua-to-NGUI glue,
// timed show/hide/destroy, delegates set in prefabs and the home selection popup; started by NGUI events, the player
// loop or Lua.
using System;
using System.Collections.Concurrent;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Counts calls to Hit. It serves both as a plain EventDelegate target and as a method named in
    /// prefab JSON.
    /// </summary>
    public class ClickProbe : MonoBehaviour
    {
        public int hits;

        public void Hit()
        {
            hits++;
        }
    }

    public class UiTests : AssetFolderTest
    {
        /// <summary>
        /// rec(n) returns a function that logs n followed by its arguments, space-separated, each
        /// through tostring so nil and userdata print. The parentheses around select keep only the
        /// i-th value.
        /// </summary>
        const string Recorder = @"
calls = {}
function rec(n) return function(...) local t = {n} for i = 1, select('#', ...) do t[#t + 1] = tostring((select(i, ...))) end calls[#calls + 1] = table.concat(t, ' ') end end
";
        /// <summary>
        /// UICamera.hoveredObject is static, so it is cleared after the base cleanup to keep a drop
        /// surface from reaching the next test.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            UICamera.hoveredObject = null;
        }

        static string Calls()
        {
            return (string)GameLua.Run("return table.concat(calls, ';')")[0];
        }

        /// <summary>
        /// Calls the global Lua function named func with C# arguments and returns its results.
        /// </summary>
        static object[] Call(string func, params object[] args)
        {
            return GameLua.State.GetFunction(func).Call(args);
        }

        // The game's kept objects plus the UI root that UIController needs; panels load from Resources under a temp folder.
        static GameObject Ui(string lua = "")
        {
            // A new folder per call keeps prefabs written by one test from being loaded in
            // another. The two prefabs written here are the home selection popup and a wrapping
            // label.
            string dir = Path.Combine(Path.GetTempPath(), "game-tests-ui-" + Guid.NewGuid().ToString("N"));
            Resource(dir, "UI/Home/EntitySelected1",
                "{\"type\":\"GameObject\",\"name\":\"Sel\",\"position\":[5,5,0],\"scale\":[2,2,2],\"components\":[{\"type\":\"UIEntitySelectCtrl\"}]}");
            Resource(dir, "UI/Label",
                "{\"type\":\"GameObject\",\"name\":\"Label\",\"components\":[{\"type\":\"UILabelEx\",\"fields\":{\"mOverflow\":\"ResizeHeight\",\"mWidth\":100,\"mTrueTypeFont\":{}}}]}");
            Application.dataPath = dir;
            GlobalDefine.IsUseResources = true;
            GameLua.Start(Recorder);
            // UI Root is looked up only after GameLua.Start. The extra Lua runs last so it can use
            // UIController.getInstance().
            GameObject root = GameObject.Find("UI Root");
            root.transform.Find("Camera").gameObject.AddComponent<UICamera>();
            root.AddComponent<AssetLoader>();
            root.AddComponent<UIController>();
            GameLua.Run(lua);
            return root;
        }

        static GameObject Child(GameObject parent, string name, Vector3 pos = default(Vector3))
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent == null ? null : parent.transform, false);
            go.transform.localPosition = pos;
            return go;
        }

        // A touch that presses the item, drags it by delta and lets go over surface (the object under the finger).
        static void Drag(GameObject item, GameObject surface, Vector2 delta = default(Vector2))
        {
            // Events go in NGUI's order. hoveredObject is set just before OnDragEnd so the item
            // sees the drop surface, and a null surface means dropping on nothing.
            UICamera.Notify(item, "OnPress", true);
            UICamera.Notify(item, "OnDragStart", null);
            UICamera.Notify(item, "OnDrag", delta);
            UICamera.hoveredObject = surface;
            UICamera.Notify(item, "OnDragEnd", null);
            UICamera.Notify(item, "OnPress", false);
            UICamera.hoveredObject = null;
        }

        // ---- Drag items into slots (UIDrag*) ----

        const string DragLua = @"
function find(path, type) return UnityEngine.GameObject.Find(path):GetComponent(type) end
Battle = { saveAutoPack = rec('saveAutoPack'), showErrorMsg = rec('showErrorMsg') }
RoleAndPackLayer = { Equip = rec('Equip'), UnLoad = rec('UnLoad') }
UI = { SkillLayer = { swapSkill = function(from, to, item) rec('swapSkill')(from, to, item:getSkillId()) end, equipSkill = rec('equipSkill'), unEquipSkill = rec('unEquipSkill') },
  UISoulBinding = { addItem = rec('addItem'), resetPack = rec('resetPack') },
  UIEquipEnchant = { SetEnchantItem = rec('SetEnchantItem') },
  UIEquip = { SetSmeltItem = rec('SetSmeltItem'), OnDeSmelt = rec('OnDeSmelt'), SetWashItemId = rec('SetWashItemId'), DeWash = rec('DeWash') } }";

        [Fact]
        public void BattleItemDroppedOnAnotherSlotSwapsAndOnNothingGoesBack()
        {
            // DragLua stubs the game's Lua modules that drag items call, each recording its calls.
            // swapSkill records the item's getSkillId() instead of the userdata so the id can be
            // checked.
            GameLua.Start(Recorder + DragLua);
            GameObject slotA = Child(null, "SlotA"), slotB = Child(null, "SlotB"), bg = Child(null, "Bg");
            GameObject item = Child(slotA, "Item", new Vector3(1, 2, 0));
            item.AddComponent<BoxCollider>();
            item.AddComponent<UIDragItem>();
            GameObject other = Child(slotB, "AutoPropItem2", new Vector3(7, 8, 0));
            // The step lets the components start before any drag.
            GameLua.Steps(1);

            // Dropped on another slot's item (AutoPropItem2), the two swap: each takes the other's
            // parent and local position, and the item's collider is enabled.
            Drag(item, other, new Vector2(30, 0));
            Assert.Same(slotB.transform, item.transform.parent);
            Assert.Equal(new Vector3(7, 8, 0), item.transform.localPosition);
            Assert.Same(slotA.transform, other.transform.parent);
            Assert.Equal(new Vector3(1, 2, 0), other.transform.localPosition);
            Assert.True(item.GetComponent<BoxCollider>().enabled);

            // Dropped on an object that is not a slot item, the item goes back to its current slot
            // and position. saveAutoPack runs after both drops, this one included.
            Drag(item, bg, new Vector2(30, 0));
            Assert.Same(slotB.transform, item.transform.parent);
            Assert.Equal(new Vector3(7, 8, 0), item.transform.localPosition);
            Assert.Equal("saveAutoPack;saveAutoPack", Calls());
        }

        [Fact]
        public void DeviceDragsAPackItemOntoNothingAndOntoASlotAndTheChatButtonSpringsBack()
        {
            GameLua.Start(Recorder + DragLua);
            Child(null, "DragPanel");
            GameObject cell = Child(null, "Cell"), preview = Child(cell, "dragQuality");
            preview.SetActive(false);
            GameObject item = Child(cell, "Gear");
            item.AddComponent<BoxCollider>();
            item.AddComponent<UIDragPackItem>();
            Child(Child(Child(null, "Role"), "Slots"), "Slot 1");
            GameObject chat = Child(null, "Chat", new Vector3(400, 0, 0));
            chat.AddComponent<UIChatDrag>();
            GameLua.Steps(1);
            GameLua.Run("local gear = find('Cell/Gear', 'UIDragPackItem') gear.uniid = 9 gear.pos = 3 gear.current = 2");

            // Frames runs the queued device commands over the given frame count at 0.02 s each.
            // After two frames the drag is still going, and the quality preview is shown.
            Host.Program.Frames(new ConcurrentQueue<string>(new[] { "drag Cell/Gear 30 0" }), 2, 0.02f);
            Assert.True(preview.activeSelf);
            // One more frame ends the drag over nothing. The preview is hidden and back under the
            // cell, the collider is on, and Lua gets no call.
            Host.Program.Frames(new ConcurrentQueue<string>(), 1, 0.02f);
            Assert.False(preview.activeSelf);
            Assert.Same(cell.transform, preview.transform.parent);
            Assert.True(item.GetComponent<BoxCollider>().enabled);
            Assert.Equal("", Calls());
            // The target is the rest of the command, spaces included, so 'Role/Slots/Slot 1' names
            // one object. With current 2, a drop there equips uniid 9.
            Host.Program.Frames(new ConcurrentQueue<string>(new[] { "drag Cell/Gear 30 0 Role/Slots/Slot 1", "drag Chat 300 0" }), 8, 0.02f);
            Assert.Equal("Equip 9", Calls());
            // The chat button starts at 400 and is dragged 300 to 700, then springs toward the
            // right edge: half the screen width less 44. After eight frames it is already back
            // under 700.
            Assert.Equal(new Vector3(Screen.width / 2 - 44, 0, 0), chat.GetComponent<SpringWidget>().target);
            Assert.True(chat.transform.localPosition.x < 700);

            // A gear started in a scene without DragPanel gets its collider back on release.
            GameObject.Find("DragPanel").name = "Gone";
            GameObject loose = Child(Child(null, "Bag"), "Gear");
            loose.AddComponent<BoxCollider>();
            loose.AddComponent<UIDragPackItem>();
            GameLua.Steps(1);
            GameLua.Device("drag Bag/Gear 30 0");
            Assert.True(loose.GetComponent<BoxCollider>().enabled);
        }

        [Fact]
        public void FocusLossMidPressPutsTheBattleItemBack()
        {
            GameLua.Start(Recorder + DragLua);
            GameObject slot = Child(null, "Slot"), icon = Child(Child(null, "Bar"), "IconCollider");
            GameObject item = Child(slot, "Item", new Vector3(1, 2, 0));
            item.AddComponent<UIDragItem>();
            GameLua.Steps(1);
            // Focus is lost while the item is still pressed and dragged, before any drag end.
            UICamera.Notify(item, "OnPress", true);
            UICamera.Notify(item, "OnDragStart", null);
            UICamera.Notify(item, "OnDrag", new Vector2(50, 0));
            // Losing focus cancels the drag: the item goes back to its slot at its old position,
            // and saveAutoPack is called.
            EngineLoop.Broadcast("OnApplicationFocus", false);
            Assert.Same(slot.transform, item.transform.parent);
            Assert.Equal(new Vector3(1, 2, 0), item.transform.localPosition);
            Assert.Equal("saveAutoPack", Calls());

            // Dropped on an IconCollider, the item moves under that icon's parent, Bar, at local
            // zero.
            Drag(item, icon);
            Assert.Same(icon.transform.parent, item.transform.parent);
            Assert.Equal(Vector3.zero, item.transform.localPosition);
        }

        [Fact]
        public void GearDropChoosesEquipUnloadOrMessageByArea()
        {
            GameLua.Start(Recorder + DragLua);
            Child(null, "DragPanel");
            GameObject cell = Child(null, "Cell");
            Child(cell, "dragQuality").SetActive(false);
            Child(cell, "Gear").AddComponent<UIDragPackItem>();
            Child(Child(Child(null, "Role"), "Slots"), "Slot1");
            Child(Child(Child(Child(Child(Child(null, "Pack"), "a"), "b"), "c"), "d"), "Cell7");
            Child(null, "DragSucessArea");
            GameLua.Steps(1);

            // current, pos and uniid decide what a drop does. With current 2, a drop on a role
            // slot equips uniid 9 and hides the preview.
            GameLua.Run("gear = find('Cell/Gear', 'UIDragPackItem') gear.uniid = 9 gear.pos = 3 gear.current = 2");
            GameLua.Device("drag Cell/Gear 30 0 Role/Slots/Slot1");
            Assert.False(cell.transform.Find("dragQuality").gameObject.activeSelf);
            GameLua.Run("gear.current = 1");
            // With current 1, a pack-cell drop unloads with pos 3 and uniid 9, while a role-slot
            // drop logs nothing. Next, with pos 0, a drop on the success area shows message 332.
            GameLua.Device("drag Cell/Gear 30 0 Pack/a/b/c/d/Cell7", "drag Cell/Gear 30 0 Role/Slots/Slot1");
            GameLua.Run("gear.pos = 0");
            GameLua.Device("drag Cell/Gear 30 0 DragSucessArea");
            Assert.Equal("Equip 9;UnLoad 3 9;showErrorMsg 332", Calls());
        }

        [Fact]
        public void SkillIconGivenItsIdByLuaEquipsSwapsOrUnequipsBySlotNameAndStaysPutWhenItCannotMove()
        {
            GameLua.Start(Recorder + DragLua);
            GameObject panel = Child(null, "Panel"), layer = Child(panel, "Layer");
            Child(panel, "DragContainer");
            GameObject list = Child(Child(layer, "List"), "Grid");
            GameObject skill = Child(list, "Skill", new Vector3(4, 0, 0));
            Child(skill, "Background").AddComponent<UIWidget>();
            skill.AddComponent<UIDragSkillItem>();
            GameObject bar = Child(layer, "Bar");
            GameObject icon1 = Child(Child(bar, "Slot1"), "SkillIcon1");
            icon1.AddComponent<UIWidget>();
            icon1.AddComponent<UIDragSkillItem>();
            Child(Child(bar, "Slot2"), "SkillIcon2");
            Child(bar, "DragContainer");
            Child(null, "Floor");
            GameLua.Steps(1);

            // Skill ids are set from Lua, and the slot number is taken from the target's name:
            // SkillIcon2 gives 2.
            GameLua.Run("find('Skill', 'UIDragSkillItem'):setSkillId(7) find('SkillIcon1', 'UIDragSkillItem'):setSkillId(3)");
            // A list skill dropped on a bar icon equips skill 7 in slot 2 and itself goes back to
            // the list at (4, 0, 0).
            GameLua.Device("drag Skill 30 0 SkillIcon2");
            Assert.Same(list.transform, skill.transform.parent);
            Assert.Equal(new Vector3(4, 0, 0), skill.transform.localPosition);
            // Bar icon 1 dropped on icon 2 swaps slots 1 and 2 for skill 3. Dropped on Floor, it
            // unequips slot 1; the pattern leaves any further arguments unchecked.
            GameLua.Device("drag SkillIcon1 30 0 SkillIcon2", "drag SkillIcon1 30 0 Floor");
            // With bCanMove false, the drag logs nothing and the item stays put.
            GameLua.Run("find('Skill', 'UIDragSkillItem').bCanMove = false");
            GameLua.Device("drag Skill 30 0 SkillIcon2");
            Assert.Same(list.transform, skill.transform.parent);
            Assert.Equal(new Vector3(4, 0, 0), skill.transform.localPosition);
            Assert.Matches("^equipSkill 2 7;swapSkill 1 2 3;unEquipSkill 1 .+$", Calls());
        }

        static GameObject SoulItem(GameObject parent, int depth)
        {
            GameObject item = Child(parent, "Soul");
            foreach (string n in new[] { "Background", "Icon", "Quality", "SoulShow" })
            {
                Child(item, n).AddComponent<UISprite>().depth = depth;
            }
            Child(item.transform.Find("SoulShow").gameObject, "Label").AddComponent<UILabel>().depth = depth;
            return item;
        }

        [Fact]
        public void SoulDropOnSlotAddsItAndRestoresDepths()
        {
            GameLua.Start(Recorder + DragLua);
            GameObject list = Child(null, "List");
            GameObject item = SoulItem(list, 10);
            UIDragSoulItem soul = item.AddComponent<UIDragSoulItem>();
            // dragParent is where the item sits while it is dragged.
            soul.dragParent = Child(null, "DragContainer").transform;
            Child(null, "Sprite3");
            Child(null, "Floor");
            GameLua.Steps(1);

            GameLua.Run("soul = find('List/Soul', 'UIDragSoulItem') soul.uid = 5");
            // Host.Program.Device returns false here and leaves the drag unfinished: the item is
            // under dragParent with depths raised from 10 to 60.
            Assert.False(Host.Program.Device("drag Soul 30 0 Sprite3"));
            Assert.Same(soul.dragParent, item.transform.parent);
            Assert.Equal(60, item.transform.Find("Icon").GetComponent<UISprite>().depth);
            // GameLua.Device with the same command ends with the drop. Depths return to 10, and
            // addItem gets slot 3 (from the name Sprite3) and uid 5.
            GameLua.Device("drag Soul 30 0 Sprite3");
            Assert.Equal(10, item.transform.Find("SoulShow/Label").GetComponent<UILabel>().depth);
            Assert.StartsWith("addItem 3 5 ", Calls());

            // A drop on nothing returns the item to its list. With bAddSoul set, the same drop
            // destroys the item on the next step and passes the uid to resetPack.
            GameLua.Device("drag Soul 30 0 Floor");
            Assert.Same(list.transform, item.transform.parent);
            Assert.Equal(10, item.transform.Find("Icon").GetComponent<UISprite>().depth);
            GameLua.Run("soul.bAddSoul = true");
            GameLua.Device("drag Soul 30 0 Floor");
            GameLua.Steps(1);
            Assert.True(item == null);
            Assert.EndsWith(";resetPack 5", Calls());
        }

        static GameObject EquipItem(GameObject cell)
        {
            GameObject preview = Child(cell, "dragQuality");
            preview.AddComponent<UISprite>();
            Child(preview, "Icon").AddComponent<UISprite>();
            GameObject item = Child(cell, "Item");
            Child(item, "Quality").AddComponent<UISprite>().spriteName = "q3";
            Child(item, "Icon").AddComponent<UISprite>();
            item.AddComponent<BoxCollider>();
            item.AddComponent<UIDragScrollView>();
            return item;
        }

        [Fact]
        public void EnchantDropOnGridSlotSendsSlotFromParentName()
        {
            GameLua.Start(Recorder + DragLua);
            GameObject cell = Child(null, "Cell");
            GameObject item = EquipItem(cell);
            item.AddComponent<UIDragEquipEnchantItem>();
            Child(Child(Child(null, "spBgGrid"), "slot2x"), "Bg");
            Child(Child(Child(null, "Pack"), "x"), "Floor");
            GameLua.Steps(1);

            GameLua.Run("local e = find('Cell/Item', 'UIDragEquipEnchantItem') e.uid = 11 e.itemid = 300");
            // Mid-drag, the preview is shown with the item's quality sprite copied over.
            Assert.False(Host.Program.Device("drag Cell/Item 30 0 spBgGrid/slot2x/Bg"));
            Assert.True(cell.transform.Find("dragQuality").gameObject.activeSelf);
            Assert.Equal("q3", cell.transform.Find("dragQuality").GetComponent<UISprite>().spriteName);
            // Dropped on spBgGrid/slot2x/Bg, the slot number 2 is taken from the drop object's
            // parent name. The preview is hidden, and the item stays in its cell.
            GameLua.Device("drag Cell/Item 30 0 spBgGrid/slot2x/Bg");
            Assert.False(cell.transform.Find("dragQuality").gameObject.activeSelf);
            Assert.Same(cell.transform, item.transform.parent);
            // A drop outside the grid makes no call.
            GameLua.Device("drag Cell/Item 30 0 Pack/x/Floor");
            Assert.Equal("SetEnchantItem 2 11 300", Calls());
        }

        [Fact]
        public void SmeltAndWashDropsCloneIntoSlotOrCancelOnButtonAndTheirRestrictionHoldsDragsToVertical()
        {
            GameLua.Start(Recorder + DragLua);
            GameObject smeltItem = Child(null, "Smelt");
            UIDragEquipSmeltItem smelt = smeltItem.AddComponent<UIDragEquipSmeltItem>();
            Child(null, "Wash").AddComponent<UIDragEquipWashItem>();
            GameObject slot = Child(null, "spItem2");
            GameObject old = Child(slot, "Old");
            Child(null, "Button");
            GameLua.Steps(1);

            // SetRestriction(true) holds the smelt item to vertical drags.
            GameLua.Run(@"smelt = find('Smelt', 'UIDragEquipSmeltItem') smelt.uid = 4 smelt.itemid = 20 smelt:SetRestriction(true)
                wash = find('Wash', 'UIDragEquipWashItem') wash.uid = 6");
            // A mostly sideways drag (30, 10) moves nothing: the item stays at zero, and the slot
            // keeps its old child.
            GameLua.Device("drag Smelt 30 10 spItem2");
            Assert.Equal(Vector3.zero, smeltItem.transform.localPosition);
            Assert.True(old != null);
            // A mostly vertical drag (10, -30) puts a clone into spItem2 at local zero. The old
            // child is destroyed on the next step, leaving one child.
            GameLua.Device("drag Smelt 10 -30 spItem2");
            GameLua.Steps(1);
            Assert.True(old == null);
            Assert.Equal(1, slot.transform.childCount);
            Assert.NotNull(slot.transform.GetChild(0).GetComponent<UIDragEquipSmeltItem>());
            Assert.Equal(Vector3.zero, slot.transform.GetChild(0).localPosition);
            // The wash item dropped on the slot sends only its uid.
            GameLua.Device("drag Wash 30 0 spItem2");
            // With negative uids, a drop on Button cancels. Smelt uid -4 logs OnDeSmelt 4 and
            // disables the item, and wash logs DeWash with no arguments.
            GameLua.Run("smelt.uid = -4 smelt:SetRestriction(false) wash.uid = -1");
            GameLua.Device("drag Smelt 30 0 Button");
            Assert.False(smelt.enabled);
            GameLua.Device("drag Wash 30 0 Button");
            Assert.Equal("SetSmeltItem 2 4 20;SetWashItemId 6;OnDeSmelt 4;DeWash", Calls());
        }

        // ---- Chat button drag (UIChatDrag, SpringWidget) ----

        [Fact]
        public void ChatButtonReleasedOutsideSpringsBackAndStops()
        {
            GameLua.Start();
            GameObject chat = Child(null, "Chat");
            chat.AddComponent<UIChatDrag>();
            GameLua.Steps(1);
            // Half the screen width less 44 is the right edge the button springs back to.
            float right = Screen.width / 2 - 44;

            // Past the edge, the button first follows the finger exactly. One step later it has
            // moved back part way, and by 100 steps it sits on the edge and the spring has turned
            // itself off.
            Drag(chat, null, new Vector2(right + 200, 0));
            Assert.Equal(right + 200, chat.transform.localPosition.x);
            GameLua.Steps(1);
            float x = chat.transform.localPosition.x;
            Assert.True(x < right + 200 && x > right);
            GameLua.Steps(100);
            Assert.Equal(new Vector3(right, 0, 0), chat.transform.localPosition);
            Assert.False(chat.GetComponent<SpringWidget>().enabled);
        }

        [Fact]
        public void ChatButtonPastTwoEdgesSpringsToTheShopCorner()
        {
            GameLua.Start();
            GameObject chat = Child(null, "Chat");
            chat.AddComponent<UIChatDrag>();
            GameLua.Steps(1);
            // Pulled past both the left and the top edge, the spring target becomes the fixed
            // corner (-190, 270).
            Drag(chat, null, new Vector2(-300, 400));
            Assert.Equal(new Vector3(-190, 270, 0), chat.GetComponent<SpringWidget>().target);
        }

        // ---- Map page snapping (UICenterOnDrag) ----

        static UICenterOnDrag Map(string guide)
        {
            // Builds a three-page map: Target's UIDragCamera moves the map's UIDraggableCamera,
            // the map starts on page 1 at y 500, and the actor starts at (3, 500). The Lua stubs
            // keep any UIGuide the guide text already defined. ShowManDownOver logs and calls back
            // into the global map.
            GameLua.Start(Recorder + guide + @"
UIGuide = UIGuide or { IsSliderShow = function() return false end, SliderMoveOver = rec('SliderMoveOver') }
UI = { UIGuide = { ShowManDownOver = function() calls[#calls + 1] = 'ShowManDownOver' map:PlayMapDownOver() end } }");
            GameObject target = Child(null, "Target");
            UIDragCamera drag = target.AddComponent<UIDragCamera>();
            GameObject map = Child(target, "Map", new Vector3(0, 500, 0));
            drag.draggableCamera = map.AddComponent<UIDraggableCamera>();
            UICenterOnDrag c = map.AddComponent<UICenterOnDrag>();
            c.Target = target.transform;
            c.ActorAndEffect = Child(null, "Actor", new Vector3(3, 500, 0));
            c.PagePosition = new[] { new Vector3(0, 0, 0), new Vector3(0, 500, 0), new Vector3(0, 1000, 0) };
            // Movement is the drag distance that turns a page; shorter drags spring back.
            c.Movement = new Vector3(0, 100, 0);
            c.TopPosition = new Vector3(0, 1500, 0);
            return c;
        }

        [Fact]
        public void DeviceDragOfTheMapSpringsBackOrPastThresholdTurnsThePageAndTellsLua()
        {
            UICenterOnDrag c = Map("GuideManager = { IsFinishGuideMan = function() return true end }");
            GameLua.Steps(1);
            // Dragging up 60 moves the map down 60, to 560. That is less than Movement's 100, so
            // after settling the map stays on page 1 at 500.
            Host.Program.Frames(new ConcurrentQueue<string>(new[] { "drag Target 0 -60" }), 3, 0.02f);
            Assert.Equal(new Vector3(0, 560, 0), c.transform.localPosition);
            GameLua.Steps(150);
            Assert.Equal((1, new Vector3(0, 500, 0)), (c.curPage, c.transform.localPosition));
            // A 150 drag passes the threshold. The page becomes 2 at once, and dragging stays off
            // until the map settles at 1000, when Lua hears SliderMoveOver.
            Host.Program.Frames(new ConcurrentQueue<string>(new[] { "drag Target 0 -150" }), 3, 0.02f);
            Assert.Equal(2, c.curPage);
            Assert.False(c.Target.GetComponent<UIDragCamera>().enabled);
            GameLua.Steps(150);
            Assert.Equal(new Vector3(0, 1000, 0), c.transform.localPosition);
            Assert.True(c.Target.GetComponent<UIDragCamera>().enabled);
            Assert.Equal("SliderMoveOver", Calls());
            // The actor follows later and keeps its x of 3.
            GameLua.Steps(300);
            Assert.Equal(new Vector3(3, 1000, 0), c.ActorAndEffect.transform.localPosition);
        }

        [Fact]
        public void LuaPlaysMapDownAndHearsWhenActorArrives()
        {
            UICenterOnDrag c = Map("GuideManager = { IsFinishGuideMan = function() return true end }");
            // InitManTop then PlayMapDown moves the map to the bottom. ShowManDownOver comes
            // between steps 49 and 51, with the map and the actor at y 0.
            GameLua.Run("map = UnityEngine.GameObject.Find('Map'):GetComponent('UICenterOnDrag') map:InitManTop() map:PlayMapDown()");
            GameLua.Steps(49);
            Assert.Equal("", Calls());
            GameLua.Steps(2);
            Assert.Equal(Vector3.zero, c.transform.localPosition);
            Assert.Equal(new Vector3(3, 0, 0), c.ActorAndEffect.transform.localPosition);
            Assert.Equal("ShowManDownOver", Calls());
            Assert.True(c.isBottom());
        }

        [Fact]
        public void SliderGuideBlocksMoveAgainstItsDirection()
        {
            // The slider guide is shown with a forward-down direction, so a move the other way is
            // refused.
            UICenterOnDrag c = Map(@"GuideManager = { IsFinishGuideMan = function() return true end }
UIGuide = { IsSliderShow = function() return true end, IsSliderForwardDown = function() return true end, SliderMoveOver = rec('SliderMoveOver') }");
            GameLua.Steps(1);
            // 120 past page 1 would pass the 100 threshold, yet the map settles back on page 1 and
            // no SliderMoveOver is sent.
            c.transform.localPosition = new Vector3(0, 620, 0);
            GameLua.Steps(150);
            Assert.Equal(1, c.curPage);
            Assert.Equal(new Vector3(0, 500, 0), c.transform.localPosition);
            Assert.Equal("", Calls());
        }

        [Fact]
        public void UnfinishedMapGuideStopsSnapping()
        {
            UICenterOnDrag c = Map("GuideManager = { IsFinishGuideMan = function() return false end }");
            // With the guide unfinished, the map is left where it was put for all ten steps.
            c.transform.localPosition = new Vector3(0, 620, 0);
            GameLua.Steps(10);
            Assert.Equal(new Vector3(0, 620, 0), c.transform.localPosition);
        }

        // ---- Rich labels (UILabelEx through its wrap) ----

        // A label from a prefab: 100 wide, a font whose characters are 8 wide and lines 16 high, height following the text.
        static UILabelEx Label(string text)
        {
            // Ui() writes the label prefab. Its instance is named Label(Clone), and the Lua global
            // l is bound to it.
            Ui();
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/Label"));
            UILabelEx label = go.GetComponent<UILabelEx>();
            label.text = text;
            GameLua.Run("l = UnityEngine.GameObject.Find('Label(Clone)'):GetComponent('UILabelEx')");
            return label;
        }

        [Fact]
        public void LuaChangeLabelReplacesEmoticonsAndGivesTheirPlaces()
        {
            UILabelEx label = Label("hi#e012 #e200");
            // #e012 is blanked with spaces of the same length, so 'hi#e012 ' becomes 'hi' and six
            // spaces, while #e200 stays as text and one place comes back. Its x is two 8-wide
            // characters (16), less half the 100 width, plus 10; y is 0 + 16 + 4, and z is 12.
            var pos = (Vector3[])GameLua.Run("return l:ChangeLabel()")[0];
            Assert.Equal("hi      #e200", label.text);
            Assert.Equal(new[] { new Vector3(16 - 50 + 10, 0 + 16 + 4, 12) }, pos);
        }

        [Fact]
        public void LuaShowTextColoursEquipmentNameAfterStrippingOldTags()
        {
            UILabelEx label = Label("");
            // HandleShowText removes the [FFFFFB] tag before the name, wraps 'Sword' in the
            // quality-3 colour [2468A2] and returns to the base [453722]. HandleEquip strips the
            // colours and puts EquipText in place of the name.
            object[] r = GameLua.Run("local s = '[453722]get [FFFFFB]Sword now' l.EquipName = 'Sword' l.EquipQuality = 3 l.EquipText = '<Sword>' return l:HandleShowText(s), l:HandleEquip(s)");
            Assert.Equal("[453722]get [2468A2]Sword[453722] now", r[0]);
            Assert.Equal(r[0], label.text);
            Assert.Equal("get <Sword> now", r[1]);
        }

        [Fact]
        public void LuaProcessTextWrapsByCharacterOrByWordToWidgetWidth()
        {
            // 24 characters at 8 wide make 192. Wrapping by character at 12 per line (96) gives 2
            // lines, 32 high.
            UILabelEx label = Label("aaaa bbbb cccc dddd eeee");
            Assert.Equal(32, label.height);
            // By word, 'aaaa bbbb' is 72 wide, and adding ' cccc' makes 112, over 100. Two words
            // per line give 3 lines, 48 high.
            GameLua.Run("l.isNewLineByWord = true l:ProcessText()");
            Assert.Equal(48, label.height);
        }

        // ---- Lua to NGUI glue (UIHelper) ----

        [Fact]
        public void LuaCallbacksRunOnNguiEvents()
        {
            // Lua functions are wrapped in UIHelper delegate types so NGUI can call them.
            Ui(@"function bind(go, tw)
  local l = UIEventListener.Get(go)
  l.onClick = UIHelper.VoidDelegate(function(g) calls[#calls + 1] = 'click' end)
  l.onPress = UIHelper.BoolDelegate(function(g, b) calls[#calls + 1] = 'press ' .. tostring(b) end)
  l.onDrag = UIHelper.VectorDelegate(function(g, d) calls[#calls + 1] = 'drag ' .. d.x end)
  UIHelper.UIButtonOnClickAdd(go, rec('button'))
  UIHelper.TweenerFinishedAdd(tw, rec('tween'))
end");
            GameObject go = Child(null, "Btn");
            go.AddComponent<UIButton>();
            GameObject tw = Child(null, "Tw");
            tw.AddComponent<TweenScale>().duration = 0.1f;
            Call("bind", go, tw);
            UICamera.Notify(go, "OnPress", true);
            UICamera.Notify(go, "OnDrag", new Vector2(3, 0));
            UICamera.Notify(go, "OnPress", false);
            UICamera.Notify(go, "OnClick", null);
            // Six steps let the 0.1 s tween finish. The entries show press, drag, release, then
            // the UIButton handler before the listener's click, and the tween last.
            GameLua.Steps(6);
            Assert.Equal("press true;drag 3;press false;button;click;tween", Calls());
        }

        [Fact]
        public void GrayColourGreysSpritesAndOtherColoursOnlyTintLabels()
        {
            // tint passes the colour to ChangeColor as a Lua table.
            Ui("function tint(t, r) UIHelper.ChangeColor(t, {r = r, g = 0.5, b = 0.5, a = 1}) end");
            GameObject go = Child(null, "Panel");
            UILabel label = Child(go, "Label").AddComponent<UILabel>();
            UISprite sprite = Child(go, "Sprite").AddComponent<UISprite>();
            var gray = typeof(UISprite).GetField("mGray", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // A non-grey colour only sets the label colour; the sprite's private mGray stays
            // false.
            Call("tint", go.transform, 0.4);
            Assert.Equal(new Color(0.4f, 0.5f, 0.5f, 1), label.color);
            Assert.False((bool)gray.GetValue(sprite));
            // With r 0.5, the colour equals Color.gray (0.5, 0.5, 0.5, 1), which greys the sprites
            // as well.
            Call("tint", go.transform, 0.5);
            Assert.Equal(Color.gray, label.color);
            Assert.True((bool)gray.GetValue(sprite));
        }

        [Fact]
        public void RemovingLuaButtonHandlerKeepsTheEditorOne()
        {
            Ui("function f() calls[#calls + 1] = 'lua' end function add(go) UIHelper.UIButtonOnClickAdd(go, f) end function remove(go) UIHelper.UIButtonOnClickRemove(go, f) end");
            GameObject go = Child(null, "Btn");
            UIButton button = go.AddComponent<UIButton>();
            ClickProbe probe = go.AddComponent<ClickProbe>();
            // The handler added in C# plays the part of one set in the editor.
            button.onClick.Add(new EventDelegate(probe.Hit));
            Call("add", go);
            // Removing by the same Lua function takes out only the Lua handler.
            Call("remove", go);
            UICamera.Notify(go, "OnClick", null);
            Assert.Equal(1, probe.hits);
            Assert.Equal("", Calls());
        }

        // ---- Timed show, hide and destroy ----

        [Fact]
        public void LuaPlayedEffectIsDestroyedAfterItsDelayAndForgotten()
        {
            GameLua.Start("function play(src, parent) UIEffectManager.Play(src, parent, {x = 3, y = 4, z = 0}) end");
            GameObject src = Child(null, "Effect", new Vector3(0, 0, 7));
            src.SetActive(false);
            src.AddComponent<DelayDestroy>().delayTime = 0.5f;
            GameObject parent = Child(null, "Panel");
            // Play clones the inactive source under the parent and makes it active. The clone
            // takes x 3 and y 4 from the table but keeps the source's z of 7, and it is kept in
            // UIEffectManager.effects.
            Call("play", src, parent.transform);
            GameObject clone = parent.transform.GetChild(0).gameObject;
            Assert.True(clone.activeSelf);
            Assert.Equal(new Vector3(3, 4, 7), clone.transform.localPosition);
            Assert.Contains(clone, UIEffectManager.effects);
            // Its 0.5 s DelayDestroy has not run out after 20 steps but has after 30. The clone
            // then leaves effects, and the source stays.
            GameLua.Steps(20);
            Assert.True(clone != null);
            GameLua.Steps(10);
            Assert.True(clone == null);
            Assert.DoesNotContain(clone, UIEffectManager.effects);
            Assert.True(src != null);
        }

        [Fact]
        public void LuaPlayWithNoMatchingOverloadIsALuaError()
        {
            GameLua.Start();
            // A call that matches no overload comes out as a LuaException naming the function.
            var e = Assert.Throws<LuaInterface.LuaException>(() => GameLua.Run("UIEffectManager.Play('x')"));
            Assert.Contains("UIEffectManager.Play", e.Message);
        }

        [Fact]
        public void DelayedObjectsShowHideAndDestroyOnTime()
        {
            // Only the engine loop is reset here; no Lua state is started.
            EngineLoop.Reset();
            GameObject shown = Child(null, "Shown");
            DelayActiveObjects delay = Child(null, "Delay").AddComponent<DelayActiveObjects>();
            delay.objs = new[] { shown };
            delay.delayTime = 0.5f;
            GameObject hide = Child(null, "Hide");
            hide.SetActive(false);
            UIHideInDelayTime h = hide.AddComponent<UIHideInDelayTime>();
            int called = 0;
            h.onCallBack.Add(new EventDelegate(() => called++));
            hide.SetActive(true);
            GameObject gone = Child(null, "Gone");
            gone.AddComponent<DestroySelfDelayTime>();
            // After one step, DelayActiveObjects has hidden its objects, while the hiding and
            // destroying objects are still there.
            GameLua.Steps(1);
            Assert.False(shown.activeSelf);
            Assert.True(hide.activeSelf && gone != null);
            // By 21 steps the hide has run with one callback, and DestroySelfDelayTime, with its
            // default delay, has removed its object. The 0.5 s delay still holds shown back until
            // ten steps later.
            GameLua.Steps(20);
            Assert.False(hide.activeSelf);
            Assert.Equal(1, called);
            Assert.True(gone == null);
            Assert.False(shown.activeSelf);
            GameLua.Steps(10);
            Assert.True(shown.activeSelf);
        }

        // ---- Delegates set in a prefab (EventDelegate target and method) ----

        // A panel prefab of the test's own, opened by Lua as the game opens its panels.
        static GameObject Panel(string name, string json)
        {
            // The prefab goes into the folder Ui() just set as dataPath. Lua opens it like a game
            // panel, three steps let it load, and the panel is looked up under 'UI/' plus the
            // name.
            Ui();
            Resource(Application.dataPath, "UI/" + name, json);
            GameLua.Run("UIController.getInstance():Open('" + name + "', nil)");
            GameLua.Steps(3);
            return UIController.getInstance().m_dicPanel["UI/" + name];
        }

        [Fact]
        public void EachDeviceClickOnAPrefabButtonSwapsTheMonsterModelToThePetsAndBack()
        {
            // Prefab refs name objects by path. The button's onClick names ReplaceModel.onClick on
            // Swap, and ReplaceModel gets the Monster and Pet objects.
            GameObject panel = Panel("Preview", @"{""type"":""GameObject"",""children"":[
  {""name"":""Monster"",""components"":[{""type"":""Animator"",""fields"":{""avatar"":{""name"":""monster""},
    ""runtimeAnimatorController"":{""name"":""monster""}}}],""children"":[{""name"":""body""}]},
  {""name"":""Pet"",""components"":[{""type"":""Animator"",""fields"":{""avatar"":{""name"":""pet""},
    ""runtimeAnimatorController"":{""name"":""pet""}}}],""children"":[{""name"":""fur""}]},
  {""name"":""Swap"",""components"":[{""type"":""UIButton"",""fields"":{""onClick"":[{""target"":{""ref"":""Swap"",""type"":""ReplaceModel""},""methodName"":""onClick""}]}},
    {""type"":""ReplaceModel"",""fields"":{""monster"":{""ref"":""Monster""},""pet"":{""ref"":""Pet""}}}]}]}");
            Animator anim = panel.transform.Find("Monster").GetComponent<Animator>();
            string Model() => anim.avatar.name + " " + anim.runtimeAnimatorController.name + " "
                + anim.transform.Find("body").gameObject.activeSelf + " " + anim.transform.Find("fur").gameObject.activeSelf;
            // Each device click swaps the monster's avatar and controller to the pet's and shows
            // fur instead of body; the next click reverts it.
            Host.Program.Frames(new ConcurrentQueue<string>(new[] { "click Swap" }), 1, 0.02f);
            Assert.Equal("pet pet False True", Model());
            Host.Program.Frames(new ConcurrentQueue<string>(new[] { "click Swap" }), 1, 0.02f);
            Assert.Equal("monster monster True False", Model());
        }

        [Fact]
        public void DeviceClickOnAPrefabCityButtonShowsItsEffectEdgeForTheButtonDuration()
        {
            GameObject panel = Panel("City", @"{""type"":""GameObject"",""children"":[{""name"":""Shop"",""components"":[
  {""type"":""UIButton"",""fields"":{""duration"":0.3,""onClick"":[{""target"":{""ref"":""Shop"",""type"":""UICityButtonController""},""methodName"":""OnButtonClick""}]}},
  {""type"":""UICityButtonController"",""fields"":{""eff"":{""ref"":""Shop/Shine""}}}],
  ""children"":[{""name"":""Shine"",""components"":[{""type"":""MeshRenderer"",""fields"":{""sharedMaterial"":{}}},{""type"":""EffectMoveTexture""}]}]}]}");
            EffectMoveTexture eff = panel.GetComponentInChildren<EffectMoveTexture>();
            // With the button's duration of 0.3 s, the edge is on at 12 steps and off by 17.
            Host.Program.Frames(new ConcurrentQueue<string>(new[] { "click Shop" }), 1, 0.02f);
            GameLua.Steps(12);
            Assert.True(eff.Is_edge);
            GameLua.Steps(5);
            Assert.False(eff.Is_edge);
        }

        [Fact]
        public void PrefabHideCallbackCallsTheNamedMethodWhenItHides()
        {
            // An empty ref targets the panel root, where ClickProbe sits. After 0.5 s the Tip
            // hides and Hit runs once.
            GameObject panel = Panel("Tip", @"{""type"":""GameObject"",""components"":[{""type"":""ClickProbe""}],""children"":[{""name"":""Tip"",""components"":[
  {""type"":""UIHideInDelayTime"",""fields"":{""delayTime"":0.5,""onCallBack"":[{""target"":{""ref"":""""},""methodName"":""Hit""}]}}]}]}");
            GameObject tip = panel.transform.Find("Tip").gameObject;
            GameLua.Steps(20);
            Assert.Equal((true, 0), (tip.activeSelf, panel.GetComponent<ClickProbe>().hits));
            GameLua.Steps(10);
            Assert.Equal((false, 1), (tip.activeSelf, panel.GetComponent<ClickProbe>().hits));
        }

        // ---- Home selection popup (UIEntitySelectCtrl) ----

        [Fact]
        public void SelectedHomeEntityAndStringsReachLuaThroughThePopup()
        {
            Ui();
            GameObject house = Child(null, "House");
            Child(house, "top_ui_point");
            house.AddComponent<HomeEntity>();
            // SetSelected opens the popup prefab named by m_SelectUIName and keeps it in m_UiObj.
            GameLua.Run("e = UnityEngine.GameObject.Find('House'):GetComponent('HomeEntity') e.m_SelectUIName = 'Home/EntitySelected1' e:SetSelected()");
            GameLua.Steps(2);
            // The popup holds the selected entity and a string table, and a missing key gives "".
            Assert.Equal(new object[] { true, "v", "" }, GameLua.Run(
                "local ctrl = e.m_UiObj:GetComponent('UIEntitySelectCtrl') ctrl:SetString('k', 'v') return ctrl.m_CurEntity == e, ctrl:GetString('k'), ctrl:GetString('none')"));
        }

        // ---- UI panels (UIController) ----

        [Fact]
        public void LuaOpensPanelUnderCameraAndClosesIt()
        {
            // Open takes a callback wrapped as UIHelper.OpenDelegate, which is called with the
            // panel.
            GameObject root = Ui("opened = nil ui = UIController.getInstance() ui:Open('Home/EntitySelected1', UIHelper.OpenDelegate(function(go) opened = go end))");
            GameLua.Steps(2);
            GameObject panel = UIController.getInstance().m_dicPanel["UI/Home/EntitySelected1"];
            Assert.Same(panel, GameLua.Run("return opened")[0]);
            // The panel is put under Camera at local zero and scale one, overriding the prefab's
            // (5, 5, 0) and (2, 2, 2).
            Assert.Same(root.transform.Find("Camera"), panel.transform.parent);
            Assert.Equal(Vector3.zero, panel.transform.localPosition);
            Assert.Equal(Vector3.one, panel.transform.localScale);
            Assert.NotNull(panel.GetComponent<UIEntitySelectCtrl>());

            // Close destroys the panel on the next step and drops its asset from AssetManager.
            GameLua.Run("ui:Close('Home/EntitySelected1')");
            GameLua.Steps(1);
            Assert.True(panel == null);
            Assert.False(AssetManager.Instance.m_AssetObj_Dict.ContainsKey("UI/Home/EntitySelected1"));
        }

        [Fact]
        public void CloseAllKeepsLoadingAndBars()
        {
            GameObject cam = Ui().transform.Find("Camera").gameObject;
            // Children named as the loading panel and the two bars survive CloseAll; any other
            // child under the camera is destroyed after a step.
            GameObject loading = Child(cam, "UI/Loading/Loading"), top = Child(cam, "TopSprite"), bot = Child(cam, "BotSprite");
            GameObject other = Child(cam, "UI/Battle/UIBattle");
            GameLua.Run("UIController.getInstance():CloseAll()");
            GameLua.Steps(1);
            Assert.True(other == null);
            Assert.True(loading != null && top != null && bot != null);
        }

        [Fact]
        public void AdjustIsReplacedAndOnlyTestTypeOneIsProduction()
        {
            // addAdjustSDK with type 1 uses Production. A second call replaces the component, so
            // one remains, with tok2, Sandbox for type 2, and startManually false.
            GameObject root = Ui("UIController.getInstance():addAdjustSDK('tok1', 1)");
            Assert.Equal(com.adjust.sdk.AdjustEnvironment.Production, root.GetComponent<com.adjust.sdk.Adjust>().environment);
            GameLua.Run("UIController.getInstance():addAdjustSDK('tok2', 2)");
            var all = root.GetComponents<com.adjust.sdk.Adjust>();
            Assert.Single(all);
            Assert.Equal("tok2", all[0].appToken);
            Assert.Equal(com.adjust.sdk.AdjustEnvironment.Sandbox, all[0].environment);
            Assert.False(all[0].startManually);
        }

        [Fact]
        public void ApplicationFocusLostAndRegainedOnTheDeviceGoesToLua()
        {
            Ui("function LuaOnApplicationFocus(b) calls[#calls + 1] = tostring(b) end");
            // Each device focus command reaches LuaOnApplicationFocus with its boolean, in order.
            Host.Program.Device("focus false");
            Host.Program.Device("focus true");
            Assert.Equal("false;true", Calls());
        }
    }
}
