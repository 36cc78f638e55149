// Visual components and the rest: the animator facade and avatar dressing (Lua through their wraps), loot flying to
// its collector, UI layering and clipping, screen followers, material/texture/animation effects, particle playback,
// baked lighting and Cloth; each started the way the game starts it (the player loop, an NGUI event or Lua).
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds its objects in code, starts Lua with GameLua.Start, and advances the player
    /// loop with GameLua.Steps or calls into Lua. It then checks the state the components should
    /// have reached.
    /// </summary>
    public class VisualTests : AssetFolderTest
    {
        /// <summary>
        /// The screen size is saved so that Dispose can restore it after the follower test changes
        /// it.
        /// </summary>
        readonly (int, int) oldScreen = (Screen.width, Screen.height);

        public override void Dispose()
        {
            base.Dispose();
            // The particle test sets the time scale to 0, and a failing assertion would otherwise
            // leave it there for later tests.
            Time.timeScale = 1f;
            (Screen.width, Screen.height) = oldScreen;
        }

        static RuntimeAnimatorController Clips(params (string name, float len)[] clips)
        {
            // Each clip carries only a name and a length, which is all the animator facade tests
            // read.
            return new RuntimeAnimatorController { animationClips = Array.ConvertAll(clips, c => new AnimationClip { name = c.name, length = c.len }) };
        }

        static Animator Animated(string name, params (string, float)[] clips)
        {
            Animator a = new GameObject(name).AddComponent<Animator>();
            a.runtimeAnimatorController = Clips(clips);
            return a;
        }

        static string State(Animator a)
        {
            // Only these three names are checked, so an animator whose current state is none of
            // them reports null, as the cape does after Play('attack').
            foreach (string s in new[] { "idle", "attack", "run" })
            {
                if (a.GetCurrentAnimatorStateInfo(0).IsName(s)) return s;
            }
            return null;
        }

        // Resources under a fresh data folder: path -> JSON text.
        static void Resources(params (string path, string json)[] files)
        {
            // Each call gets a new folder, so resources written by an earlier test are not seen.
            string dir = Directory.CreateTempSubdirectory("visual").FullName;
            foreach (var f in files)
            {
                Resource(dir, f.path, f.json);
            }
            Application.dataPath = dir;
            GlobalDefine.IsUseResources = true;
        }

        /// <summary>
        /// Play must reach the body and each added animator that has the state, speed must reach
        /// all three, and the action effect named after the object and state must be shown.
        /// </summary>
        [Fact]
        public void AnimatorFacadePlaysOnActorAndChildAnimatorsShowsTheActionEffectAndGivesClipLengths()
        {
            GameLua.Start();
            Animator body = Animated("Hero", ("idle", 1f), ("attack", 0.8f));
            Animator wing = Animated("wing", ("attack", 0.5f)), cape = Animated("cape", ("idle", 2f));
            body.gameObject.AddComponent<Actor>();
            GameObject attackFx = new GameObject("fx1"), idleFx = new GameObject("fx2");
            // Lua gets AnimatorBehaviour from Hero even though C# adds only Animator and Actor. ab
            // stays a Lua global for the later CrossFade call.
            var r = GameLua.Run(@"local F = UnityEngine.GameObject.Find ab = F('Hero'):GetComponent('AnimatorBehaviour')
                local actor = ab.gameObject:GetComponent('Actor')
                actor:loadActionEffect('Hero_attack', F('fx1')) actor:loadActionEffect('Hero_idle', F('fx2'))
                ab:AddAnimator(F('wing'):GetComponent('Animator')) ab:AddAnimator(F('cape'):GetComponent('Animator'))
                ab:Play('attack', 0, 0) ab.speed = 2
                return ab:GetAnimLen('attack'), ab:GetAnimLen('Hero_attack'), ab:GetAnimByName('attack'), ab:GetAnimByName('run') == nil");
            // GetAnimLen matches the bare clip name, so 'attack' gives 0.8 and 'Hero_attack' gives
            // 0. GetAnimByName returns the clip, or nil for an unknown name.
            Assert.Equal((0.8, 0.0, 0.8f, true), (Math.Round((double)r[0], 3), (double)r[1], ((AnimationClip)r[2]).length, r[3]));
            // The cape has no attack clip, so it ends in none of the checked states.
            Assert.Equal(("attack", "attack", (string)null), (State(body), State(wing), State(cape)));
            Assert.Equal((2f, 2f, 2f), (body.speed, wing.speed, cape.speed));
            // The Hero_attack effect belongs to the state that was played, while the Hero_idle
            // effect stays hidden.
            Assert.True(attackFx.activeSelf);
            Assert.False(idleFx.activeSelf);
            GameLua.Run("ab:CrossFade('idle', 0.1, 0, 0)");
            // CrossFade to idle moves the body and the cape, while the wing has no idle clip and
            // keeps attack.
            Assert.Equal(("idle", "attack", "idle"), (State(body), State(wing), State(cape)));
        }

        [Fact]
        public void AvatarDressesLoadedPartsOnTheirPointReplacesASlotUndressesAndAppliesALayer()
        {
            Resources(("Arts/Avatar/wing01", "{\"type\":\"GameObject\",\"children\":[{\"name\":\"feather\"}]}"),
                ("Arts/Avatar/wing02", "{\"type\":\"GameObject\"}"), ("Arts/Avatar/hat01", "{\"type\":\"GameObject\"}"));
            // tostring(nil) gives "nil", which is why the hat's entry, dressed without a tag,
            // reads "Arts/Avatar/hat01:nil".
            GameLua.Start("got = {} function cb(name, obj, tag) got[#got + 1] = name .. ':' .. tostring(tag) end");
            var model = new GameObject("model");
            // This builds model/Bip/Back, so the point path 'Bip/Back' resolves under the model.
            var back = new GameObject("Back").transform;
            back.SetParent(new GameObject("Bip").transform);
            back.parent.SetParent(model.transform);
            var avatar = model.AddComponent<AvatarBehaviour>();
            GameLua.Run("av = UnityEngine.GameObject.Find('model'):GetComponent('AvatarBehaviour')\n"
                + "av:Dress(1, 'Arts/Avatar/wing01', 'Bip/Back', 'wing', cb, 'a') av:Dress(2, 'Arts/Avatar/hat01', 'nil', '', cb)");
            // Three frames let the loads finish and the callbacks run.
            GameLua.Steps(3);
            Assert.Equal("Arts/Avatar/wing01:a;Arts/Avatar/hat01:nil", GameLua.Run("return table.concat(got, ';')")[0]);
            var wing = (GameObject)GameLua.Run("return av:GetPart(1)")[0];
            Assert.Equal((back, "wing"), (wing.transform.parent, wing.name));
            GameObject hat = avatar.GetPart((AvatarPartsType)2);
            // With the point 'nil', the hat is expected to sit directly under the model.
            Assert.Same(model.transform, hat.transform.parent);
            GameLua.Run("av.LayerName = 'UI' av:Apply() av:Dress(1, 'Arts/Avatar/wing02', 'Bip/Back', '', nil)");
            GameLua.Steps(3);
            GameObject wing2 = avatar.GetPart((AvatarPartsType)1), hat2 = avatar.GetPart((AvatarPartsType)2);
            // Unity's == reports destroyed objects as null, so the test expects Apply and the
            // re-dress to have replaced both old parts.
            Assert.True(wing == null && hat == null);
            // An empty name keeps Unity's "(Clone)" instance name, and the layer named UI is
            // Unity's built-in layer 5.
            Assert.Equal(("wing02(Clone)", back, 5, 5), (wing2.name, wing2.transform.parent, wing2.layer, hat2.layer));
            GameLua.Run("av:UnDress(2)");
            GameLua.Steps(1);
            // The test expects the part to be gone after one frame and GetPart to return nil
            // afterwards.
            Assert.True(hat2 == null);
            Assert.Null(GameLua.Run("return av:GetPart(2)")[0]);
        }

        // A battle: UI root with UIController and a UICamera, the main camera, and LevelBattle with its pools filled
        // with drop prefabs that carry the loot effects. Lua's SoundManager records each sound played in `sounds`.
        static LevelBattle Battle()
        {
            // The coin drop carries EffectDropAndFly with a child p holding a particle system and
            // a trail. The skill point carries EffectDropAndMoveToTarget with a particle child
            // whose startLifetime is 2.5.
            Resources(("Arts/Battle/Drop/dropCoin", "{\"type\":\"GameObject\",\"components\":[{\"type\":\"EffectDropAndFly\"}],"
                    + "\"children\":[{\"name\":\"p\",\"components\":[{\"type\":\"ParticleSystem\"},{\"type\":\"TrailRenderer\"}]}]}"),
                ("Arts/Battle/Drop/dropSkillPoint", "{\"type\":\"GameObject\",\"components\":[{\"type\":\"EffectDropAndMoveToTarget\"}],"
                    + "\"children\":[{\"name\":\"p\",\"components\":[{\"type\":\"ParticleSystem\",\"fields\":{\"startLifetime\":2.5}}]}]}"));
            // These are tables the battle code calls into. The sounds table lets a test read the
            // played sound ids in order.
            GameLua.Start("InputManager = {} sounds = {} SoundManager = {PlaySound = function(id) sounds[#sounds + 1] = id end}");
            var uiRoot = GameObject.Find("UI Root");
            uiRoot.AddComponent<AssetLoader>();
            uiRoot.transform.Find("Camera").gameObject.AddComponent<UICamera>();
            uiRoot.AddComponent<UIController>();
            var cam = new GameObject("Main Camera");
            // The MainCamera tag is what Camera.main finds, and the loot test converts positions
            // through that camera.
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 10, -6);
            cam.transform.LookAt(Vector3.zero);
            cam.AddComponent<Camera>();
            var lb = new GameObject("LevelBattle");
            lb.AddComponent<AssetLoader>();
            var battle = lb.AddComponent<LevelBattle>();
            lb.AddComponent<PoolMrg>();
            // This runs LoadingAsset on the battle's own loader from Lua, and two frames then pass
            // before the battle is returned.
            Dungeon.Lua("function(lb) lb.m_assetLoader:LoadingAsset() end", battle);
            GameLua.Steps(2);
            return battle;
        }

        /// <summary>
        /// The coin dropped at (1,0,2) first scatters near that point, then flies to the icon's
        /// screen spot, pulses the icon and returns to the pool. The skill point moves to the hero.
        /// </summary>
        [Fact]
        public void LootDropsThenFliesToTheCoinIconOrTheTargetThenGoesBackToThePoolAndLuaPlaysTheSound()
        {
            LevelBattle battle = Battle();
            var icon = new GameObject("coinIcon");
            icon.transform.SetParent(GameObject.Find("UI Root/Camera").transform, false);
            // The icon sits under the UI camera. Its pulse tween starts disabled, so the tween
            // being enabled marks the coin's arrival.
            icon.transform.localPosition = new Vector3(0.3f, 0.2f, 1);
            var pulse = icon.AddComponent<TweenScale>();
            pulse.enabled = false;
            var target = new GameObject("hero");
            target.transform.position = new Vector3(3, 0, 0);
            Dungeon.Lua(@"function(lb, icon, target) lb.UIBattleIconCoin = icon
                lb:showDropCoin({x = 1, y = 0, z = 2}, 0.1) lb:showDropSkillPoint({x = 0, y = 0, z = 0}, {x = 0, y = 0, z = 0}, 0, 1, target)
            end", battle, icon, target);
            GameLua.Steps(10);
            EffectDropAndFly coin = UnityEngine.Object.FindObjectOfType<EffectDropAndFly>();
            EffectDropAndMoveToTarget point = UnityEngine.Object.FindObjectOfType<EffectDropAndMoveToTarget>();
            Vector3 p = coin.transform.position;
            // After ten frames the coin is expected within 1 in x and 0.6 in z of the drop point,
            // on y 0, and no longer exactly on it.
            Assert.True(Mathf.Abs(p.x - 1) <= 1 && p.y == 0 && Mathf.Abs(p.z - 2) <= 0.6f && p != new Vector3(1, 0, 2));
            Transform particle = point.transform.Find("p");
            // After 54 more frames the coin is still in flight and the icon has not pulsed; the
            // next frame ends the flight.
            GameLua.Steps(54);
            Assert.True(coin.gameObject.activeSelf && !pulse.enabled);
            GameLua.Steps(1);
            Assert.False(coin.gameObject.activeSelf);
            Vector3 onScreen = Camera.main.WorldToScreenPoint(coin.transform.position), iconOnScreen = UICamera.mainCamera.WorldToScreenPoint(icon.transform.position);
            // The coin's last position, projected through the main camera, must land on the icon's
            // screen x and y at depth 7.
            Assert.True(Vector3.Distance(onScreen, new Vector3(iconOnScreen.x, iconOnScreen.y, 7)) < 0.01f, onScreen + " " + iconOnScreen);
            Assert.True(pulse.enabled);
            Assert.Equal("17,18", GameLua.Run("return table.concat(sounds, ',')")[0]);
            GameLua.Steps(30);
            // Thirty frames in, the particle is one unit above the drop point. Thirty frames later
            // the drop is back in the pool and the particle is within 0.1 of the hero's position
            // raised by 0.4.
            Assert.Equal(new Vector3(0, 1, 0), particle.position);
            GameLua.Steps(30);
            Assert.False(point.gameObject.activeSelf);
            Assert.True(Vector3.Distance(particle.position, new Vector3(3, 0.4f, 0)) <= 0.1f);
        }

        // A child renderer with its own shared material, under parent.
        static Renderer Model(Component parent, string name = "model")
        {
            var r = new GameObject(name).AddComponent<MeshRenderer>();
            // The material starts at queue 2000, the value the layering test expects unaffected
            // models to keep.
            r.sharedMaterial = new Material(Shader.Find("Diffuse")) { renderQueue = 2000 };
            r.transform.SetParent(parent.transform, false);
            return r;
        }

        static T Widget<T>(UIDrawCall dc, Action<T> set = null) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            // AddComponent on an inactive object defers Awake and OnEnable, so set can fill fields
            // first; callers activate the object later.
            go.SetActive(false);
            T w = go.AddComponent<T>();
            // Only widgets get the draw call; other components, such as the render-texture ones,
            // are set up through set.
            if (w is UIWidget widget) widget.drawCall = dc;
            set?.Invoke(w);
            return w;
        }

        /// <summary>
        /// Models under the particle widgets and the changer take render queues relative to the
        /// draw call and follow it when its queue changes. The render-texture components hand their
        /// camera's texture to the UITexture.
        /// </summary>
        [Fact]
        public void UiModelsAndParticlesAreQueuedInFrontOfOrBehindTheirWidgetsDrawCallAndCamerasRenderIntoUiTextures()
        {
            GameLua.Start();
            var dc = new GameObject("dc").AddComponent<UIDrawCall>();
            UIParticle front = Widget<UIParticle>(dc), back = Widget<UIParticle>(dc, p => p.renderType = UIParticle.RenderTypeEx.BACK);
            UIParticleEx ex = Widget<UIParticleEx>(dc);
            UIParticleExEx exex = Widget<UIParticleExEx>(dc);
            var sprite = new GameObject("sprite").AddComponent<UISprite>();
            sprite.drawCall = dc;
            var behind = Widget<UIChangeChildrenMatRenderQ>(null, c => { c.target = sprite; c.type = UIChangeChildrenMatRenderQ.RenderType.BACK; });
            Renderer[] r = { Model(front), Model(back), Model(ex), Model(exex), Model(behind) };
            Material shared = r[4].sharedMaterial;
            foreach (var c in new Component[] { front, back, ex, exex, behind }) c.gameObject.SetActive(true);
            GameLua.Steps(10);
            // Before the draw call's queue is set, the front and back particles keep 2000, both Ex
            // variants take 3000, and the BACK changer takes 2999.
            Assert.Equal(new[] { 2000, 2000, 3000, 3000, 2999 }, Array.ConvertAll(r, x => x.sharedMaterial.renderQueue));
            GameLua.Steps(6);
            // The change must propagate within one frame: front 3001, back 2999, both Ex variants
            // 3100, and the changer one below at 3099.
            dc.renderQueue = 3100;
            GameLua.Steps(1);
            Assert.Equal(new[] { 3001, 2999, 3100, 3100, 3099 }, Array.ConvertAll(r, x => x.sharedMaterial.renderQueue));
            // The changer's renderer gets its own material, so the shared material it started with
            // keeps 2000.
            Assert.Equal(2000, shared.renderQueue);

            var cam = new GameObject("modelCamera").AddComponent<Camera>();
            UICreateRenderTexture create = Widget<UICreateRenderTexture>(null, c => c.camera = cam);
            var cam2 = new GameObject("modelCamera2").AddComponent<Camera>();
            UIRenderTexture show = Widget<UIRenderTexture>(null, c => c.m_Camera = cam2);
            create.gameObject.AddComponent<UITexture>();
            show.gameObject.AddComponent<UITexture>();
            create.gameObject.SetActive(true);
            show.gameObject.SetActive(true);
            GameLua.Steps(1);
            Assert.Same(cam.targetTexture, create.GetComponent<UITexture>().mainTexture);
            Assert.Same(cam2.targetTexture, show.GetComponent<UITexture>().mainTexture);
            // Both cameras are expected to render at 640 by 1136 pixels.
            Assert.Equal((640, 1136, 640, 1136), (cam.pixelWidth, cam.pixelHeight, cam2.pixelWidth, cam2.pixelHeight));
        }

        /// <summary>
        /// After 25 frames nothing has changed. On the next frame the cutout turns the scroll
        /// view's particle off and writes its own corner and the panel's corner into the material,
        /// and fifteen frames later the particle is back on.
        /// </summary>
        [Fact]
        public void CutoutInAScrollViewRestartsItsParticlesThenFeedsItsAndThePanelsCornersToItsSkinnedMaterials()
        {
            GameLua.Start();
            var sv = new GameObject("ScrollView").AddComponent<UIScrollView>();
            sv.transform.position = new Vector3(1, 2, 0);
            UIParticle particle = Widget<UIParticle>(new GameObject("dc").AddComponent<UIDrawCall>());
            particle.transform.SetParent(sv.transform, false);
            particle.gameObject.SetActive(true);
            var pet = new GameObject("pet");
            // The pet stays inactive until the cutout's points and the panel objects exist.
            pet.SetActive(false);
            pet.transform.SetParent(sv.transform, false);
            var skin = new GameObject("body").AddComponent<SkinnedMeshRenderer>();
            skin.sharedMaterial = new Material(Shader.Find("Cutout"));
            skin.transform.SetParent(pet.transform, false);
            var cut = pet.AddComponent<UICutout>();
            (cut.LeftTop, cut.RightBottom, cut.autoFindPanelInParents, cut.autoComplete) = (new GameObject("lt"), new GameObject("rb"), true, true);
            cut.RightBottom.transform.position = new Vector3(4, -3, 0);
            // This builds UI Root/Camera/HomeBuildingList/PanelContainer/PanelRB, and HomeUICutout
            // is expected to take the container's first child as its PanelRB.
            var container = new GameObject("PanelContainer").transform;
            container.SetParent(new GameObject("HomeBuildingList").transform);
            container.parent.SetParent(GameObject.Find("UI Root/Camera").transform);
            new GameObject("PanelRB").transform.SetParent(container);
            var home = new GameObject("house").AddComponent<HomeUICutout>();
            pet.SetActive(true);
            GameLua.Steps(25);
            Assert.True(particle.enabled);
            // skin.material gives the renderer its own material instance, and that instance is
            // where the corners are read.
            Assert.Equal(Vector4.zero, skin.material.GetVector("_right_bottom"));
            GameLua.Steps(1);
            Assert.False(particle.enabled);
            // _right_bottom takes RightBottom's world position and _panel_rb takes the scroll
            // view's, each with w set to 0.
            Assert.Equal(new Vector4(4, -3, 0, 0), skin.material.GetVector("_right_bottom"));
            Assert.Equal(new Vector4(1, 2, 0, 0), skin.material.GetVector("_panel_rb"));
            Assert.Same(sv.transform.Find("RightBottom").gameObject, cut.PanelRB);
            Assert.Same(container.GetChild(0).gameObject, home.PanelRB);
            GameLua.Steps(15);
            Assert.True(particle.enabled);
        }

        static float R(float f)
        {
            // Rounding to three decimals lets float results compare exactly.
            return MathF.Round(f, 3);
        }

        // Both points fall on the same screen pixel position (to a hundredth of a pixel).
        static void SameOnScreen(Camera a, Vector3 pa, Camera b, Vector3 pb)
        {
            // Converting to Vector2 drops the depth, so only the pixel x and y are compared.
            Vector2 sa = a.WorldToScreenPoint(pa), sb = b.WorldToScreenPoint(pb);
            Assert.True((sa - sb).magnitude < 0.01f, sa + " " + sb);
        }

        [Fact]
        public void ScreenFollowersTrackTheirTargetsOnScreenAndLayoutAdaptersFitTheScreen()
        {
            GameLua.Start();
            (Screen.width, Screen.height) = (1280, 720);
            var uiRoot = GameObject.Find("UI Root");
            uiRoot.AddComponent<UIRoot>();
            Camera ui = uiRoot.transform.Find("Camera").GetComponent<Camera>();
            ui.orthographic = true;
            ui.gameObject.AddComponent<UICamera>();
            var main = new GameObject("Main Camera").AddComponent<Camera>();
            main.tag = "MainCamera";
            main.transform.position = new Vector3(0, 10, -6);
            main.transform.LookAt(Vector3.zero);
            new GameObject("hero");
            var monster = new GameObject("monster");
            monster.transform.position = new Vector3(5, 0, 0);
            var arrow = new GameObject("arrow").AddComponent<EffectArrowRotateToTarget>();
            // The hero is at the origin and the monster at (5,0,0), with a distance of 2. The
            // arrow is expected over world point (2,0,0), pointing at the monster's screen
            // position on the UI plane.
            GameLua.Run("local F = UnityEngine.GameObject.Find F('arrow'):GetComponent('EffectArrowRotateToTarget'):Init(F('hero'), F('monster'), 2)");
            var follower = new GameObject("hp").AddComponent<UIFollowTargetPostion>();
            (follower.Target, follower.isWorldCameraToUI, follower.disAntiShake) = (monster.transform, true, 0.05f);
            var minimap = new GameObject("dot").AddComponent<UIFollowTargetPostion>();
            minimap.transform.localPosition = new Vector3(1, 1, 0);
            (minimap.TargetGameObjectName, minimap.Ratio) = ("monster", new Vector3(0.5f, 1, 0));
            var fit = new GameObject("bg");
            fit.transform.SetParent(uiRoot.transform);
            fit.AddComponent<EffectAdjustScreen>();
            var notch = new GameObject("notch").AddComponent<AdjustIphoneX>();
            GameLua.Steps(1);
            SameOnScreen(main, new Vector3(2, 0, 0), ui, arrow.transform.position);
            Vector3 look = ui.ScreenToWorldPoint(Vector3.Scale(main.WorldToScreenPoint(monster.transform.position), new Vector3(1, 1, 0)));
            Assert.True(Vector3.Angle(arrow.transform.forward, look - arrow.transform.position) < 0.1f);
            SameOnScreen(main, monster.transform.position, ui, follower.transform.position);
            Assert.Equal(new Vector3(3.5f, 1, 0), minimap.transform.localPosition);
            // EffectAdjustScreen is expected to scale the background to 3.156 by 1 at a screen
            // size of 1280 by 720.
            Assert.Equal((3.156f, 1f), (R(fit.transform.localScale.x), R(fit.transform.localScale.y)));
            // AdjustIphoneX is expected to turn its object off at this screen size.
            Assert.False(notch.gameObject.activeSelf);
            Vector3 held = follower.transform.position;
            // A 0.01 move is smaller than disAntiShake 0.05, and the follower is expected to hold
            // its position. The later move to (1,0,1) is tracked again.
            monster.transform.position = new Vector3(5.01f, 0, 0);
            GameLua.Steps(1);
            Assert.Equal(held, follower.transform.position);
            monster.transform.position = new Vector3(1, 0, 1);
            GameLua.Steps(1);
            SameOnScreen(main, monster.transform.position, ui, follower.transform.position);
        }

        /// <summary>
        /// Walls that block the view swap to the see-through shader, a click runs the mask effect's
        /// phases, UVs scroll, particle materials are added, and the hurt tint flashes and returns.
        /// </summary>
        [Fact]
        public void MaterialEffectsSwapShadersScrollMasksTintAndAddMaterialsOverTime()
        {
            Resources(("Shaders/ObstructTransparent", "{\"type\":\"Shader\",\"name\":\"see-through\"}"), ("Shaders/CameraGray", "{\"type\":\"Shader\"}"));
            GameLua.Start("InputManager = {}");
            var lb = new GameObject("LevelBattle");
            lb.AddComponent<AssetLoader>();
            var battle = lb.AddComponent<LevelBattle>();
            var main = new GameObject("Main Camera").AddComponent<Camera>();
            main.tag = "MainCamera";
            main.transform.position = new Vector3(0, 10, -6);
            main.gameObject.AddComponent<CameraGray>();
            var wall = (MeshRenderer)Model(new GameObject("walls").transform, "wall");
            // The line from the camera at (0,10,-6) to the hero at the origin crosses z = -2 at y
            // ≈ 3.33. That point lies inside the wall box (y 1 to 5, z -2.5 to -1.5), so the wall
            // is in between; once moved to x 10 it no longer is.
            wall.gameObject.layer = LayerMask.NameToLayer("Obstruct");
            wall.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
            wall.transform.position = new Vector3(0, 3, -2);
            var hero = new GameObject("hero");
            hero.AddComponent<AssetLoader>();
            hero.AddComponent<ObstructTransparent>();
            hero.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material(Shader.Find("Actor"));
            hero.AddComponent<HurtColor>();
            var mask = new GameObject("mask");
            mask.SetActive(false);
            var eff = mask.AddComponent<EffectMoveTexture>();
            (eff.TimesTotal, eff.speed) = (0, 0.5f);
            mask.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Mask"));
            var button = mask.AddComponent<UICityButtonController>();
            (button.eff, button.interval, button.playTimes) = (eff, 0.5f, 1);
            // The click reaches the controller through UIButton's onClick, as an NGUI click does.
            mask.AddComponent<UIButton>().onClick.Add(new EventDelegate(button.OnButtonClick));
            var uv = Model(new GameObject("river").transform, "water").gameObject.AddComponent<ScrollingUVs_Layers>();
            var sparks = new GameObject("sparks");
            sparks.AddComponent<ParticleSystem>();
            Material glow = new Material(Shader.Find("Glow"));
            sparks.AddComponent<ParticleSystemRenderer>().sharedMaterial = new Material(Shader.Find("Spark"));
            sparks.AddComponent<ParticleMatAdd>().m_AddMaterials = new[] { null, glow };
            mask.SetActive(true);
            GameLua.Steps(5);
            Material m = mask.GetComponent<MeshRenderer>().sharedMaterial, w = wall.sharedMaterial;
            Assert.Equal("see-through", w.shader.name);
            // CameraGray on the main camera is expected to load its shader through LevelBattle's
            // asset loader.
            Assert.IsType<Shader>(battle.m_assetLoader.GetAsset("Shaders/CameraGray"));
            // Before any click the mask is off and _y has reached 1.3.
            Assert.Equal((0f, 1.3f), (m.GetFloat("_is_use_mask"), R(m.GetFloat("_y"))));
            Assert.Equal(0.1f, R(uv.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex").x));
            Material[] added = sparks.GetComponent<Renderer>().sharedMaterials;
            // The null slot adds nothing, so the renderer ends with its own Spark material
            // followed by glow, two materials in all.
            Assert.Equal(("Spark", glow), (added[0].shader.name, added[1]));
            Assert.Equal(2, added.Length);
            wall.transform.position = new Vector3(10, 3, -2);
            UICamera.Notify(mask, "OnClick", null);
            GameLua.Steps(1);
            // One frame after the click and the wall move, the wall's shader is back to Diffuse
            // and the edge is shown.
            Assert.Equal(("Diffuse", 1f), (w.shader.name, m.GetFloat("_is_show_edge")));
            GameLua.Steps(10);
            // Later phases are expected as follows: edge and mask off after 10 frames, mask on
            // with _y at -0.7 after 10 more, and mask off again 4 frames later.
            Assert.Equal((0f, 0f), (m.GetFloat("_is_use_mask"), m.GetFloat("_is_show_edge")));
            GameLua.Steps(10);
            Assert.Equal((1f, -0.7f), (m.GetFloat("_is_use_mask"), R(m.GetFloat("_y"))));
            GameLua.Steps(4);
            Assert.Equal(0f, m.GetFloat("_is_use_mask"));
            GameLua.Steps(21);
            Material skin = hero.GetComponent<Renderer>().sharedMaterial;
            // This is the resting tint on the hero's material. ShowHurtColor turns it red on the
            // next frame, and it returns within 15 frames.
            Assert.Equal(new Color(0.5019608f, 0.5019608f, 0.5019608f, 1f), skin.GetColor("_IllumColor"));
            hero.SendMessage("ShowHurtColor", SendMessageOptions.DontRequireReceiver);
            GameLua.Steps(1);
            Assert.Equal(Color.red, skin.GetColor("_IllumColor"));
            GameLua.Steps(15);
            Assert.Equal(new Color(0.5019608f, 0.5019608f, 0.5019608f, 1f), skin.GetColor("_IllumColor"));
        }

        [Fact]
        public void MotionEffectsMoveTurnPulseSpinAndSwapModelsOverTime()
        {
            GameLua.Start();
            var cloud = new GameObject("cloud").AddComponent<MoveTexture>();
            cloud.moveSpeed = 100;
            var grid = new GameObject("grid");
            grid.AddComponent<LineRenderer>();
            var lines = grid.AddComponent<LineController>();
            (lines.m_Width, lines.m_Height) = (2, 2);
            var pulse = new GameObject("strength").AddComponent<TweenScale>();
            pulse.enabled = false;
            pulse.gameObject.AddComponent<StrengthAnim>().interval = 0.1f;
            var windmill = new GameObject("windmill").AddComponent<UICityMainWindmill>();
            windmill.windmill = windmill.gameObject.AddComponent<ParticleSystem>();
            var windmillAni = new GameObject("windmill2").AddComponent<UICityMainWindmillAni>();
            windmillAni.windmill = windmillAni.gameObject.AddComponent<Animator>();
            var spin = new GameObject("entity").AddComponent<RotateEntity>();
            (spin.m_Position, spin.m_Scale) = (new Vector3(0, 1, 0), Vector3.one);
            Animator monster = Animated("monster", ("idle", 1)), pet = Animated("pet", ("run", 1));
            new GameObject("body").transform.SetParent(monster.transform);
            new GameObject("wings").transform.SetParent(pet.transform);
            var swap = monster.gameObject.AddComponent<ReplaceModel>();
            (swap.monster, swap.pet) = (monster.gameObject, pet.gameObject);
            monster.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(swap.onClick));
            var player = new GameObject("player");
            player.transform.position = new Vector3(3, 0, 2);
            player.transform.rotation = Quaternion.Euler(0, 45, 0);
            new GameObject("map1").transform.position = new Vector3(1, 0, 1);
            var sign = new GameObject("sign").AddComponent<PlayerSign>();
            sign.transform.SetParent(new GameObject("minimap").transform);
            GameLua.Steps(1);
            // The windmill is clicked twice and the animated windmill once, and the click on the
            // monster swaps in the pet.
            foreach (var w in new GameObject[] { windmill.gameObject, windmill.gameObject, windmillAni.gameObject, monster.gameObject })
            {
                UICamera.Notify(w, "OnClick", null);
            }
            GameLua.Steps(7);
            // After eight frames the cloud is at -800 and the next frame puts it at 246. The pulse
            // scale is back to 1 and its tween is on.
            Assert.Equal((-800f, 0f), (cloud.transform.localPosition.x, pulse.transform.localScale.x - 1));
            Assert.Equal((4f, 2.5f), (windmill.windmill.playbackSpeed, windmillAni.windmill.speed));
            Assert.Equal((13, new Vector3(2, 0, -2), new Vector3(0, 0, -2)), (lines.m_VectorList.Length, lines.m_VectorList[5], lines.m_VectorList[6]));
            // The swap gives the monster the pet's controller and the pet's wings, and hides both
            // the monster's body and the pet.
            Assert.Equal(("run", false, true, false), (monster.runtimeAnimatorController.animationClips[0].name,
                monster.transform.Find("body").gameObject.activeSelf, monster.transform.Find("wings").gameObject.activeSelf, pet.gameObject.activeSelf));
            // With the player at (3,0,2) turned 45 degrees and map1 at (1,0,1), the sign is
            // expected at (16,8,0), its parent at (-16,-8,0), with a z rotation of 270.
            Assert.Equal((new Vector3(16, 8, 0), new Vector3(-16, -8, 0), 270f), (sign.transform.localPosition, sign.transform.parent.localPosition, R(sign.transform.eulerAngles.z)));
            Assert.True(pulse.enabled);
            GameLua.Steps(1);
            Assert.Equal(246f, cloud.transform.localPosition.x);
            grid.transform.position = new Vector3(0.05f, 0, 0);
            // A 0.05 shift leaves point 5 in place, while the shift to x 1 below moves it by 1.
            // After these frames both windmills are back at 2.5 and 1.
            GameLua.Steps(20);
            Assert.Equal(new Vector3(2, 0, -2), lines.m_VectorList[5]);
            Assert.Equal((2.5f, 1f), (windmill.windmill.playbackSpeed, windmillAni.windmill.speed));
            Assert.Equal((new Vector3(0, 1, 0), 22.8f), (spin.transform.localPosition, R(spin.transform.localEulerAngles.y)));
            grid.transform.position = new Vector3(1, 0, 0);
            UICamera.Notify(monster.gameObject, "OnClick", null);
            GameLua.Steps(1);
            Assert.Equal(new Vector3(3, 0, -2), lines.m_VectorList[5]);
            // A second click swaps back: the idle controller returns, the body is shown and the
            // wings are hidden.
            Assert.Equal(("idle", true, false), (monster.runtimeAnimatorController.animationClips[0].name,
                monster.transform.Find("body").gameObject.activeSelf, monster.transform.Find("wings").gameObject.activeSelf));
        }

        /// <summary>
        /// IngnoreTimeScale and RealTimeParticle advance particles, children included, while
        /// Time.timeScale is 0. The hit event replays the target effect from the start and hides it
        /// after hideDelay.
        /// </summary>
        [Fact]
        public void ParticlesRunInRealTimeWhilePausedAndReplayOnTheHitEventOrOnEnable()
        {
            GameLua.Start();
            GameLua.Steps(49);
            var ui = new GameObject("uiFx").AddComponent<ParticleSystem>();
            new GameObject("child").AddComponent<ParticleSystem>().transform.SetParent(ui.transform);
            ui.gameObject.AddComponent<IngnoreTimeScale>();
            var real = new GameObject("pauseFx").AddComponent<ParticleSystem>();
            real.gameObject.AddComponent<RealTimeParticle>();
            var hitFx = new GameObject("hitFx").AddComponent<ParticleSystem>();
            hitFx.gameObject.AddComponent<PlayParticleOnEnable>();
            hitFx.gameObject.AddComponent<NcRunReplayEffectOnEnable>();
            var sword = new GameObject("sword").AddComponent<PlayParticleOnAniEvent>();
            (sword.target, sword.hideDelay) = (hitFx.gameObject, 0.1f);
            Time.timeScale = 0;
            // Five frames at time scale 0 must still move all three particle systems to 0.1.
            GameLua.Steps(5);
            Assert.Equal((0.1f, 0.1f, 0.1f), (R(ui.time), R(ui.transform.GetChild(0).GetComponent<ParticleSystem>().time), R(real.time)));
            Time.timeScale = 1;
            hitFx.Simulate(2, false, false);
            hitFx.Stop();
            sword.SendMessage("hit");
            // The hit is handled inside SendMessage: the time goes back to 0, the seed is 1, and
            // the system is playing again.
            Assert.Equal((0f, 1u, false), (hitFx.time, hitFx.randomSeed, hitFx.isStopped));
            GameLua.Steps(3);
            // After a second hit, the effect is still shown three frames later and hidden three
            // frames after that.
            sword.SendMessage("hit");
            GameLua.Steps(3);
            Assert.True(hitFx.gameObject.activeSelf);
            GameLua.Steps(3);
            Assert.False(hitFx.gameObject.activeSelf);
        }

        static LightmapData Map()
        {
            // The two textures are distinct 1x1 objects, so identity checks can tell the lightmaps
            // apart.
            return new LightmapData { lightmapFar = new Texture2D(1, 1, TextureFormat.RGBA32, false), lightmapNear = new Texture2D(1, 1, TextureFormat.RGBA32, false) };
        }

        /// <summary>
        /// The test saves a prefab's lightmap data, loads it into a scene with different lightmaps,
        /// and expects the textures appended, the renderer indices re-pointed, and the config's
        /// mode and fog applied.
        /// </summary>
        [Fact]
        public void PrefabsSaveTheirBakedLightmapsAndRestoreThemInAnotherSceneAndTheConfigSetsModeAndFog()
        {
            GameLua.Start();
            LightmapData[] baked = { Map(), Map() };
            LightmapSettings.lightmaps = baked;
            var level = new GameObject("level");
            level.SetActive(false);
            var wall = new GameObject("wall").AddComponent<MeshRenderer>();
            wall.transform.SetParent(level.transform);
            (wall.lightmapIndex, wall.lightmapScaleOffset) = (1, new Vector4(0.5f, 0.5f, 0, 0.5f));
            var ground = new GameObject("ground").AddComponent<Terrain>();
            ground.transform.SetParent(level.transform);
            ground.lightmapIndex = 0;
            var prefab = level.AddComponent<LightMapPrefab>();
            prefab.m_RendererInfo = new();
            level.SetActive(true);
            // Save records the wall (index 1) and the ground (index 0) while both baked maps are
            // loaded.
            prefab.Save();
            var other = new GameObject("other");
            other.SetActive(false);
            var rock = other.AddComponent<MeshRenderer>();
            other.AddComponent<LightMapPrefabAB>().m_RendererInfo = new() { new LightMapPrefabAB.RendererInfo { renderer = rock, lightmapFar = baked[1].lightmapFar, lightmapNear = baked[1].lightmapNear } };
            var config = ScriptableObject.CreateInstance<LightMapConfig>();
            config.lightmapsMode = LightmapsMode.CombinedDirectional;
            config.fogInfo = new LightMapConfig.FogInfo { fog = true, fogMode = FogMode.Linear, fogColor = Color.blue, fogStartDistance = 5, fogEndDistance = 40 };
            new GameObject("settings").AddComponent<LightMapSetting>().m_config = config;

            // This mimics another scene: a single unrelated lightmap at index 0.
            LightmapSettings.lightmaps = new[] { Map() };
            // The instantiated copy carries the saved info, and its renderers are the ones
            // checked.
            level = UnityEngine.Object.Instantiate(level);
            (wall, ground) = (level.GetComponentInChildren<MeshRenderer>(), level.GetComponentInChildren<Terrain>());
            other.SetActive(true);
            GameLua.Steps(1);
            LightmapData[] now = LightmapSettings.lightmaps;
            // The existing map stays at index 0, baked[0] is expected at 1 and baked[1] at 2.
            // Rock's textures are baked[1]'s, so it shares index 2 instead of adding a fourth
            // entry.
            Assert.Equal(3, now.Length);
            Assert.Equal((2, new Vector4(0.5f, 0.5f, 0, 0.5f), 1, 2), (wall.lightmapIndex, wall.lightmapScaleOffset, ground.lightmapIndex, rock.lightmapIndex));
            Assert.Equal((baked[1].lightmapFar, baked[0].lightmapNear), (now[2].lightmapFar, now[1].lightmapNear));
            Assert.Equal((LightmapsMode.CombinedDirectional, true, FogMode.Linear, Color.blue, 40f),
                (LightmapSettings.lightmapsMode, RenderSettings.fog, RenderSettings.fogMode, RenderSettings.fogColor, RenderSettings.fogEndDistance));
        }

        /// <summary>
        /// Lua tables {x, y, z} convert to a Vector3 and numbers come back as doubles.
        /// SetEnabledFading(false, 0.5) is expected to leave the cloth disabled at once.
        /// </summary>
        [Fact]
        public void LuaReadsAndWritesAClothsValues()
        {
            GameLua.Start();
            var cloth = new GameObject("cape").AddComponent<Cloth>();
            var r = Dungeon.Lua(@"function(c)
                c.bendingStiffness = 0.25 c.externalAcceleration = {x = 0, y = -2, z = 0}
                c.useGravity = false c:SetEnabledFading(false, 0.5)
                return c.bendingStiffness, c.externalAcceleration.y, c.useGravity, c.enabled
            end", cloth);
            Assert.Equal(new object[] { 0.25, -2.0, false, false }, r);
            Assert.Equal(new Vector3(0, -2, 0), cloth.externalAcceleration);
        }
    }
}
