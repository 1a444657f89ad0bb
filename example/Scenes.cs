/*
 * Builds every scene the game visits from code: each builder registered with StandInHost creates
 * that scene's objects and components, and Wire fills whichever engine-typed fields were left
 * empty with blank objects or assets. Builders set the fields they care about first and call Wire
 * afterwards, because Wire only fills what is still empty. Tap and Enter feed the player's input
 * and trigger contacts, each followed by a frame step. Level scenes cycle through ten kinds that
 * fix both their names and their control scheme.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part that the engine and the scene files would play: the builders of the scenes that
/// the game visits (their objects, components and inspector fields, with blank art), the animation
/// clips that scripts wait for, and the player's input. Build indices are the ones the code uses.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Levels occupy 4 to 369 (the Register loop); the menu scenes follow at 370 to 375.
    /// </summary>
    public const int Boot = 0, Store = 1, LevelSelect = 2, Game = 3, FirstLevel = 4, Settings = 370,
        Restart = 371, MainMenu = 372, GameOver = 373, Comic = 374, BuyExtra = 375;
    /// <summary>
    /// Layer 9 is given to each level's ground and used as the player's ground mask, 1 &lt;&lt; 9 =
    /// 512.
    /// </summary>
    public const int GroundLayer = 9;

    /// <summary>Level kinds: a scene name part (its tip) and the control scheme of its marker.</summary>
    static readonly (string kind, int scheme)[] Kinds =
    {
        ("Reverse", 1), ("Walk", 7), ("Attack", 0), ("StopAndJump", 18), ("Change_X_Dir", 14),
        ("MoveFaster", 6), ("jump_walk", 3), ("Crouch", 10), ("Ninja", 20), ("Gravity", 15),
    };

    /// <summary>
    /// The kind cycles every ten levels: index 4 gives (4 - 4) % 10 = 0, "Level_4_Reverse"; index
    /// 15 gives 11 % 10 = 1, "Level_15_Walk"; from 364 on the name is "Boss_" plus the index.
    /// </summary>
    public static string LevelName(int index) =>
        index >= 364 ? "Boss_" + index : "Level_" + index + "_" + Kinds[(index - FirstLevel) % Kinds.Length].kind;

    /// <summary>
    /// Same cycle as LevelName: index 6 gives 2 % 10 = 2, the "Attack" kind, scheme 0.
    /// </summary>
    public static int SchemeOf(int index) => Kinds[(index - FirstLevel) % Kinds.Length].scheme;

    public static void Register()
    {
        StandInHost.AddScene(Boot, "Boot", BuildBoot);
        StandInHost.AddScene(MainMenu, "MainMenu", () => BuildMenu(null));
        StandInHost.AddScene(LevelSelect, "LevelSelect", () => BuildMenu(BuildLevelSelect));
        StandInHost.AddScene(Restart, "LevelSelectRestart", () => BuildMenu(BuildRestart));
        StandInHost.AddScene(Store, "Store", () => BuildMenu(BuildStore));
        StandInHost.AddScene(Settings, "Settings", () => BuildMenu(m => Wire(m.gameObject.AddComponent<SettingsSound>())));
        StandInHost.AddScene(GameOver, "GameOver", () => BuildMenu(null));
        StandInHost.AddScene(BuyExtra, "BuyExtra", () => BuildMenu(m => m.gameObject.AddComponent<Purchaser>()));
        StandInHost.AddScene(Comic, "Comic", () => BuildMenu(BuildComic));
        StandInHost.AddScene(Game, "Game", BuildGame);
        for (int i = FirstLevel; i <= 369; i++)
        {
            // A copy per iteration, because the lambda captures a variable; capturing the loop
            // variable itself would give every level builder the value it has after the loop ends.
            int index = i;
            StandInHost.AddScene(index, LevelName(index), () => BuildLevel(index));
        }
    }

    /// <summary>
    /// The inspector's part for what a scene file would hold: every engine-typed field the builder
    /// left empty gets a blank object of its own (a GameObject, or one holding that component), and
    /// art fields get blank assets. Fields typed as game scripts stay as the builder set them.
    /// </summary>
    public static T Wire<T>(T script) where T : Component
    {
        // Climbs from the script's own type up to but not including MonoBehaviour, so fields
        // declared on game base classes are filled too; the null check ends the walk for
        // components that do not derive from MonoBehaviour.
        for (var t = script.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only serialized fields (public or marked SerializeField) are considered, and a
                // field already holding a live object is kept; Unity's bool conversion makes a
                // destroyed object count as empty.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(script) is UnityEngine.Object o && o) continue;
                var ft = f.FieldType;
                // An empty array of any object type gets three blanks named after the field plus
                // 0, 1 and 2; unlike the single-field branch this has no namespace check, so an
                // empty array of game scripts is filled as well.
                if (ft.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(ft.GetElementType()) && ((Array)f.GetValue(script)).Length == 0)
                {
                    var items = Array.CreateInstance(ft.GetElementType(), 3);
                    for (int k = 0; k < 3; k++) items.SetValue(Blank(ft.GetElementType(), f.Name + k), k);
                    f.SetValue(script, items);
                }
                else if (typeof(UnityEngine.Object).IsAssignableFrom(ft) && ft.Namespace?.StartsWith("UnityEngine") == true)
                    f.SetValue(script, Blank(ft, f.Name));
            }
        return script;
    }

    /// <summary>
    /// Assets are created directly; any other type becomes a new GameObject named after the field,
    /// returned as is, as its Transform, or with the requested component added.
    /// </summary>
    static object Blank(Type type, string name)
    {
        if (type == typeof(Sprite)) return new Sprite(name);
        if (type == typeof(AudioClip)) return new AudioClip(name);
        if (type == typeof(RuntimeAnimatorController)) return new RuntimeAnimatorController { name = name };
        if (type == typeof(PhysicsMaterial2D)) return new PhysicsMaterial2D(name);
        if (type == typeof(Material)) return new Material { name = name };
        var go = new GameObject(name);
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform)) return go.transform;
        return go.AddComponent(type);
    }

    /// <summary>The player's tap: a touch begins in one frame and ends in the next (the middle of the screen unless a height is given).</summary>
    public static void Tap(float? y = null)
    {
        // Without a height the tap lands in the middle of the screen; a given height keeps x at
        // the centre.
        var at = new Vector2(Screen.width / 2f, y ?? Screen.height / 2f);
        StandInHost.Touches.Add(new Touch { position = at, phase = TouchPhase.Began });
        // Each phase gets its own Step, so scripts see one frame with Began and a later one with
        // Ended.
        StandInHost.Step();
        StandInHost.Touches.Add(new Touch { position = at, phase = TouchPhase.Ended });
        StandInHost.Step();
    }

    /// <summary>Two colliders meet: both objects get OnTriggerEnter2D, then a frame runs.</summary>
    public static void Enter(GameObject a, GameObject b)
    {
        // Each side receives the other side's first Collider2D, as a physics contact would pass
        // it, and one Step follows so reactions run.
        a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
        b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
        StandInHost.Step();
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Only box colliders take the size; circles keep their default radius, so the Vector2.zero
    /// passed for them is ignored. Every collider made here is a trigger.
    /// </summary>
    static T Box<T>(GameObject go, Vector2 size) where T : Collider2D
    {
        var c = go.AddComponent<T>();
        if (c is BoxCollider2D b) b.size = size;
        c.isTrigger = true;
        return c;
    }

    // The persistent objects: kept across scenes by their own Awake or Start.
    static void BuildBoot()
    {
        // Both AudioSources are assigned before Wire, so Wire keeps them instead of putting blank
        // objects in their place.
        var managers = Make("DataCtrl");
        var data = managers.AddComponent<DataCtrl>();
        data.audioSource = managers.AddComponent<AudioSource>();
        data.soundSource = managers.AddComponent<AudioSource>();
        Wire(data);
        // PlayerAudio is not a component, so Wire cannot reach it; the holder fills its clips by
        // reflection and the result goes into AudioCtrl after AudioCtrl itself was wired.
        Wire(managers.AddComponent<AudioCtrl>()).playerAudio = Wire(new PlayerAudioHolder()).Audio;
        var sfx = managers.AddComponent<SFXCtrl>();
        sfx.sfx.sfx_explosion = StandInHost.Prefab("explosion");
        sfx.sfx.sfx_explosion_dumai = StandInHost.Prefab("smoke");
        sfx.sfx.sfx_ninja_dumai = StandInHost.Prefab("ninja smoke");
        Make("UIScript").AddComponent<UIScript>();
        Make("ManagerScript").AddComponent<ManagerScript>();
        Make("PlayGamesScript").AddComponent<PlayGamesScript>();
        Make("UnityAdsCtrl").AddComponent<UnityAdsCtrl>();
    }

    // The clips of PlayerAudio, each a blank clip named after its field.
    sealed class PlayerAudioHolder
    {
        public readonly PlayerAudio Audio = new PlayerAudio();
        public PlayerAudioHolder Wire()
        {
            // GetFields without flags returns the public fields, so each public field of
            // PlayerAudio gets a clip named after it.
            foreach (var f in typeof(PlayerAudio).GetFields()) f.SetValue(Audio, new AudioClip(f.Name));
            return this;
        }
    }

    static PlayerAudioHolder Wire(PlayerAudioHolder h) => h.Wire();

    /// <summary>A menu scene: its camera, the fade cover and the menu script, plus what the scene adds.</summary>
    static void BuildMenu(Action<menu> more)
    {
        Make("Main Camera").AddComponent<Camera>().gameObject.AddComponent<ScreenTest>();
        var cover = Make("FadingScreen");
        // The cover starts fully clear, so FadingScreenCtrl.FadeIN reaches alpha 1 after ten rises
        // of 0.1, about 0.3 s of real time, before fadedOUT is set.
        cover.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        cover.AddComponent<FadingScreenCtrl>();
        var canvas = Make("Canvas");
        var m = canvas.AddComponent<menu>();
        // The overlay is created and hidden before Wire so Wire keeps this object rather than
        // making its own.
        m.overlay = Make("overlay", canvas.transform);
        m.overlay.SetActive(false);
        // The scene's own builder runs before Wire, so the fields it sets survive and only the
        // rest get blanks.
        more?.Invoke(m);
        Wire(m);
        // startPanels is one of Wire's blanks, hidden once it exists.
        m.startPanels.SetActive(false);
        var rate = canvas.AddComponent<RateUsCtrl>();
        Wire(rate).rateUsGO.SetActive(false);
    }

    static void BuildLevelSelect(menu m)
    {
        m.randomModePlanetUMeniu = Wire(m.gameObject.AddComponent<RandomModePlanetuMeniu>());
        var unlocker = m.gameObject.AddComponent<LevelsUnlocker>();
        // Fourteen level buttons and fourteen lock renderers, named level1 to level14 and lock1 to
        // lock14 under the menu object; the buttons start disabled.
        unlocker.btnLevels = Enumerable.Range(1, 14).Select(i => Make("level" + i, m.transform).AddComponent<Button>()).ToArray();
        unlocker.locks = Enumerable.Range(1, 14).Select(i => Make("lock" + i, m.transform).AddComponent<SpriteRenderer>()).ToArray();
        foreach (var b in unlocker.btnLevels) b.enabled = false;
    }

    // The level select that a level's restart opens: it reopens the last level's popup.
    static void BuildRestart(menu m)
    {
        BuildLevelSelect(m);
        var info = m.gameObject.AddComponent<RestartLevelInfo>();
        // The field is non-public and typed as a game script, which Wire skips, so it is set by
        // reflection to this scene's menu.
        typeof(RestartLevelInfo).GetField("menu", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(info, m);
    }

    static void BuildStore(menu m)
    {
        var manager = Make("PirkimoVadovas");
        manager.AddComponent<ShopHandler>();
        manager.AddComponent<ItemsStore>();
        manager.AddComponent<Purchaser>();
        // Six store buttons, each pointing at the purchase manager object, with every item code
        // set to 1 and a price of 100 CatDollars.
        foreach (var name in new[] { "Spalva1", "Priedas1", "Kostiumas1", "Gyvybes", "SkipScene", "ResetScene" })
        {
            var button = Make(name, m.transform).AddComponent<ParduotuvesNumerisIrKaina>();
            button.pirkimoVadovas = manager;
            button.spalvosKodas = button.pridoKodas = button.aprangosKodas = 1;
            button.kaina = 100;
        }
    }

    static void BuildComic(menu m)
    {
        var comic = Make("Komiksas").AddComponent<Komiksas>();
        // BuildMenu creates the FadingScreen cover before calling this builder, so the search
        // finds this scene's cover.
        comic.fadingScreenCtrl = UnityEngine.Object.FindObjectOfType<FadingScreenCtrl>();
        Wire(comic);
        // These Animators are Wire's blanks; only public Animator fields are found, and each is
        // disabled after wiring.
        foreach (var f in typeof(Komiksas).GetFields().Where(f => f.FieldType == typeof(Animator)))
            ((Animator)f.GetValue(comic)).enabled = false;
    }

    static void BuildGame()
    {
        // The fade cover starts clear; FadeClip then sets its alpha from the Animator's "Fade"
        // flag.
        var fade = Make("Fade");
        var fadeSr = fade.AddComponent<SpriteRenderer>();
        fadeSr.color = new Color(0, 0, 0, 0);
        var fadeAnim = fade.AddComponent<Animator>();
        fade.AddComponent<FadeClip>();

        var anyManager = Make("AnyManager");
        // AnyManager's Awake reads the chosen level from DataCtrl and loads it additively next to
        // this scene.
        anyManager.AddComponent<AnyManager>();

        // The end trigger is made before the player because BuildPlayer stores it as the player's
        // endSceneGO.
        var end = Make("EndScene", null, "EndScene");
        var player = BuildPlayer(end);

        // A 1 by 10 trigger at x 30, well ahead of the player's start at x -7.79.
        Box<BoxCollider2D>(end, new Vector2(1, 10));
        end.transform.position = new Vector3(30, 0, 0);
        var manageris = end.AddComponent<SceneManageris>();
        manageris.sr = fadeSr;
        manageris.anim = fadeAnim;
        manageris.AnyManager = anyManager;
        manageris.player = player;
        var skipLabel = Make("SkipSceneLabel");
        skipLabel.AddComponent<TextMesh>();
        manageris.powerUPManager = skipLabel.AddComponent<PowerUpManager>();
        var resetLabel = Make("ResetSceneLabel");
        resetLabel.AddComponent<TextMesh>();
        manageris.resetSceneMnager = resetLabel.AddComponent<ResetSceneMnager>();
        // Wire fills the rest of SceneManageris, including easyModeTips, which is then hidden.
        Wire(manageris).easyModeTips.SetActive(false);
        // Both helpers are wired here, before GameCtrl reads their skipScene and resetScene
        // objects below.
        Wire(manageris.powerUPManager);
        Wire(manageris.resetSceneMnager);

        var ctrl = Make("GameCtrl").AddComponent<GameCtrl>();
        ctrl.playeris = player;
        ctrl.sceneManageris = manageris;
        ctrl.fadeSortingLayer = fadeSr;
        ctrl.skipSceneGO = manageris.powerUPManager.skipScene;
        ctrl.resetSceneGO = manageris.resetSceneMnager.resetScene;
        foreach (var name in new[] { "txtTapsCount", "txtLives", "txtCatDollars", "txtTimer" })
            typeof(GameCtrl).GetField(name).SetValue(ctrl, Make(name).AddComponent<TextMesh>());
        ctrl.panelPause = Make("PanelPause");
        ctrl.pauseMenuAnimator = ctrl.panelPause.AddComponent<Animator>();
        // AnimationEnded records when the pause panel's close clip ends; CloseClip calls it when
        // the "PirkimoPatvirtinimas" flag drops.
        ctrl.panelPause.AddComponent<AnimationEnded>();
        ctrl.panelPause.AddComponent<CloseClip>();
        ctrl.pauseMenuBool = ctrl.panelPause;
        ctrl.panele_levelComplete = Make("LevelComplete");
        // Wire returns the script, so its blank karuna object gets an Image here.
        Wire(ctrl.panele_levelComplete.AddComponent<StarsAwardScript>()).karuna.AddComponent<Image>();
        Wire(ctrl);
        // deadCatHead exists only after Wire(ctrl) above, which is why its renderer is added
        // afterwards.
        ctrl.deadCatHead.AddComponent<SpriteRenderer>();
        // The panels, including Wire's blank panelSecondChance and overlay, start hidden.
        foreach (var panel in new[] { ctrl.panelPause, ctrl.panelSecondChance, ctrl.panele_levelComplete, ctrl.overlay, ctrl.deadCatHead })
            panel.SetActive(false);

        Make("Router").AddComponent<Router>();
    }

    static GameObject BuildPlayer(GameObject end)
    {
        // Tagged "Player" so Program can find it; layer 8 differs from the ground's layer 9.
        var player = Make("Player", null, "Player");
        player.layer = 8;
        player.transform.position = new Vector3(-7.79f, -1.55f, 1);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        var ctrl = player.AddComponent<PlayerCtrl>();
        // Three colliders for standing, crouching and rolling; the standing one has a frictionless
        // material.
        ctrl.stand = player.AddComponent<CapsuleCollider2D>();
        ctrl.stand.sharedMaterial = new PhysicsMaterial2D("NoFriction");
        ctrl.crouch = player.AddComponent<BoxCollider2D>();
        ctrl.roll = player.AddComponent<CircleCollider2D>();
        ctrl.multiplier = 800;
        ctrl.feetRadius = 0.2f;
        ctrl.whatIsGround = 1 << GroundLayer;
        // The feet sit 0.6 below the player: from the start at y -1.55 they are at -2.15, within
        // the 0.2 feet radius of the ground's top edge at -2.2 (centre -2.7, height 1).
        ctrl.feet = Make("feet", player.transform, "PlayerFeet").transform;
        ctrl.feet.localPosition = new Vector3(0, -0.6f, 0);
        // The feet trigger is a circle, so Box leaves its radius at the default.
        Box<CircleCollider2D>(ctrl.feet.gameObject, Vector2.zero);

        ctrl.canvass = Make("Canvas", player.transform);
        Make("Power Bar", ctrl.canvass.transform).AddComponent<Slider>();
        ctrl.rend = Make("Fill", ctrl.canvass.transform).AddComponent<Image>();
        // The power bar canvas under the player starts hidden.
        ctrl.canvass.SetActive(false);

        ctrl.apranga = Layer("apranga", player).gameObject;
        // The clothes layer gets five controllers and the accessory layer twenty-three, indexed by
        // the saved costume and accessory codes, where 0 means none.
        Wire(ctrl.apranga.AddComponent<AnimatorClothesChooser>()).aprangos =
            Enumerable.Range(0, 5).Select(i => new RuntimeAnimatorController { name = "apranga" + i }).ToArray();
        ctrl.katinoPriedai = Layer("katinoPriedai", player).gameObject;
        ctrl.katinoPriedai.AddComponent<AnimationPriedaiChooser>().priedai =
            Enumerable.Range(0, 23).Select(i => new RuntimeAnimatorController { name = "priedas" + i }).ToArray();
        var head = Make("head", player.transform).AddComponent<HeadChooser>();
        head.naudojama = head.gameObject.AddComponent<SpriteRenderer>();
        Wire(head);

        ctrl.jetpack = Layer("jetpack", player).gameObject;
        // The boomerang is a separate root object tagged "Bullet", with a trigger circle,
        // following the player and hidden at first.
        ctrl.boomerang = Make("boomerang", null, "Bullet");
        ctrl.boomerang.AddComponent<SpriteRenderer>();
        Box<CircleCollider2D>(ctrl.boomerang, Vector2.zero);
        ctrl.boomerang.AddComponent<FollowPlayer>().player = player.transform;
        ctrl.boomerang.SetActive(false);
        ctrl.pointA = Make("pointA");
        var arrow = ctrl.pointA.AddComponent<MoveArrow>();
        arrow.player = player;
        arrow.rb = player.GetComponent<Rigidbody2D>();
        Wire(arrow);
        ctrl.parallax = Make("Parallax");
        ctrl.parallax.AddComponent<SpriteRenderer>();
        ctrl.parallax.AddComponent<Parallax>().player = player;
        ctrl.endSceneGO = end;
        // Wire comes last, so every field set above is kept and only the remaining ones get
        // blanks.
        Wire(ctrl);
        return player;
    }

    /// <summary>
    /// A child layer whose Animator and renderer start disabled; the clothes and accessory choosers
    /// turn the renderer on when a code is worn.
    /// </summary>
    static SpriteRenderer Layer(string name, GameObject player)
    {
        var go = Make(name, player.transform);
        go.AddComponent<Animator>().enabled = false;
        var sr = go.AddComponent<SpriteRenderer>();
        sr.enabled = false;
        return sr;
    }

    // A level scene: its ground, the control-scheme marker (a boss fight's is the boomerang's), the
    // trigger that applies it, and a CatDollar.
    static void BuildLevel(int index)
    {
        var ground = Make("Ground");
        ground.layer = GroundLayer;
        // The ground is 80 wide and centred at x 10, so it spans -30 to 50 and covers both the
        // start and the end trigger at x 30.
        ground.AddComponent<BoxCollider2D>().size = new Vector2(80, 1);
        ground.transform.position = new Vector3(10, -2.7f, 0);

        var marker = Make("PlayerControllerSelector").AddComponent<PlayerControllerSelector>();
        // One flag is set per level: index 5 is the "Walk" kind, so controlChooseris[7] becomes
        // true; boss levels (from 364 on) use flag 0.
        marker.controlChooseris[index < 364 ? SchemeOf(index) : 0] = true;
        var chooser = Make("ControlChooser", null, "ControlChooser");
        Box<BoxCollider2D>(chooser, new Vector2(1, 10));
        // The chooser trigger sits at x -6, just ahead of the player's start.
        chooser.transform.position = new Vector3(-6, 0, 0);

        var coin = Make("CatDollar", null, "CatDollar");
        Box<CircleCollider2D>(coin, Vector2.zero);
        coin.AddComponent<OnDestroyExplosion>().thisIsCatdollar = true;
        // The CatDollar sits at x 5 and at the player's starting height.
        coin.transform.position = new Vector3(5, -1.55f, 0);
    }
}

/// <summary>Stands in for the fade clip: once "Fade" is set, the cover ends opaque, and once it is
/// cleared, clear.</summary>
public class FadeClip : MonoBehaviour
{
    void LateUpdate()
    {
        var sr = GetComponent<SpriteRenderer>();
        // Written every LateUpdate, so the alpha jumps straight to 0 or 1 and replaces any alpha
        // set earlier in the frame.
        sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, GetComponent<Animator>().GetBool("Fade") ? 1 : 0);
    }
}

/// <summary>Stands in for a panel's close clip: when it closes, its animation event fires.</summary>
public class CloseClip : MonoBehaviour
{
    /// <summary>
    /// Holds the flag's value from the previous frame.
    /// </summary>
    bool open;

    void LateUpdate()
    {
        bool now = GetComponent<Animator>().GetBool("PirkimoPatvirtinimas");
        // Fires once on the falling edge, when the flag was set last frame and is clear now; a
        // panel whose flag never goes up never fires.
        if (open && !now) GetComponent<AnimationEnded>().AnimationEnd();
        open = now;
    }
}
