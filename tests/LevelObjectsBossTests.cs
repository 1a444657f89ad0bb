using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs 26 (moving platforms and enemies, trampolines, fading enemies, bins) and 27 (boss fights),
/// played in the game scene with the level's objects as a scene would hold them.
/// </summary>
public class LevelObjectsBossTests : World
{
    const float Frame = 1 / 60f, Walk = 200 * Frame;

    static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);

    /// <summary>Boot, the main menu (its ScreenTest keeps the screen's ratio), then, saved as the
    /// menu's play saves, the game scene with the given level in it (its builder replaced if given).</summary>
    static void Play(int level, Action builder = null)
    {
        Scenes.Register();
        if (builder != null) StandInHost.AddScene(level, Scenes.LevelName(level), builder);
        SceneManager.LoadScene(Scenes.Boot);
        StandInHost.Step();
        SceneManager.LoadScene(Scenes.MainMenu);
        StandInHost.Run(0.1f);
        DataCtrl.instance.data.LevelToLoad = level;
        DataCtrl.instance.SaveData();
        SceneManager.LoadScene(Scenes.Game);
        StandInHost.Run(0.5f);
    }

    /// <summary>The first level with its marker set to the given scheme; the cat enters the ControlChooser.</summary>
    static GameObject Cat(int scheme)
    {
        Play(Scenes.FirstLevel);
        var marker = UnityEngine.Object.FindObjectOfType<PlayerControllerSelector>();
        marker.controlChooseris = new bool[23];
        marker.controlChooseris[scheme] = true;
        var cat = Tagged("Player");
        Enter(cat, Tagged("ControlChooser"));
        return cat;
    }

    /// <summary>An object with a trigger box, in the scene being built or the active one.</summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    static Collider2D Col(GameObject go) => go.GetComponent<Collider2D>();

    static void Enter(GameObject a, GameObject b) => Scenes.Enter(a, b);

    static void Tap() => Scenes.Tap();

    /// <summary>Frames in which the given bodies travel by their velocity, as the physics would carry them.</summary>
    static void Carry(float seconds, params Rigidbody2D[] bodies)
    {
        for (float t = 0; t < seconds - 1e-6f; t += Frame)
        {
            StandInHost.Step(Frame);
            foreach (var b in bodies) if (b) b.transform.position += (Vector3)(b.velocity * Frame);
        }
    }

    [Fact]
    public void Job26_LevelObjectsMoveAndAnswerTheCat()
    {
        var cat = Cat(1);
        var body = cat.GetComponent<Rigidbody2D>();

        var trampoline = Make("Trampoline", 2, -2);
        var springs = trampoline.AddComponent<Animator>();
        trampoline.AddComponent<Trampoline>().velocity = new Vector2(2, 25);

        var mole = Make("Kurmis", 5, -3, "Enemy");
        mole.AddComponent<Rigidbody2D>();
        var moleMove = mole.AddComponent<MovingAtoB>();
        moleMove.pos1 = moleMove.startPos = Make("hole", 5, -3).transform;
        moleMove.pos2 = Make("top", 5, 0).transform;
        moleMove.speed1 = moleMove.speed2 = 1;
        moleMove.waitTime = 10;
        var moleTrigger = Make("KurmisTrigger", 4, 0);
        var moleActivator = moleTrigger.AddComponent<Kurmis_Activator>();
        moleActivator.enemy = mole;
        moleActivator.boxCol = moleTrigger.GetComponent<BoxCollider2D>();

        var arrow = Make("Strele", 12, 0, "Enemy");
        var arrowBody = arrow.AddComponent<Rigidbody2D>();
        arrow.AddComponent<SimpleMovement>();
        var arrowTrigger = Make("StreleTrigger", 8, 0);
        var arrowActivator = arrowTrigger.AddComponent<StreleActivator>();
        arrowActivator.enemy = arrow;
        arrowActivator.boxCol = arrowTrigger.GetComponent<BoxCollider2D>();
        arrowActivator.newSpeed = -10;

        var ghost = Make("Ghost", 15, 0, "Enemy");
        var ghostLook = ghost.AddComponent<SpriteRenderer>();
        ghost.AddComponent<Transparency>();
        var ghostTrigger = Make("TranspTrigger", 10, 0);
        ghostTrigger.AddComponent<TranspTrigger>().enemy = ghost;

        var saw = Make("Saw", 3, 0, "Enemy");
        var spin = saw.AddComponent<Rotate>();
        spin.target = Make("Axis", 0, 0).transform;
        spin.speed = 3;
        var bin = Make("Bin", 20, -5);
        bin.AddComponent<GarbageCtrl>();
        StandInHost.Step();
        Assert.Equal(0, ghostLook.material.color.a);

        Enter(cat, trampoline);
        Assert.Equal(25, body.velocity.y);
        Assert.True(springs.GetBool("touched"));
        Assert.Contains(DataCtrl.instance.soundSource.played, c => c.name == "trampoline");

        Enter(cat, moleTrigger);
        StandInHost.Run(0.2f);
        Assert.InRange(mole.transform.position.y, -2.1f, -1.9f);
        Assert.Null(moleTrigger.GetComponent<BoxCollider2D>());

        Enter(cat, arrowTrigger);
        Assert.Equal(-10, arrowBody.velocity.x, 3);

        Enter(cat, ghostTrigger);
        Assert.False(ghostTrigger.activeSelf);
        StandInHost.Run(1.5f);
        Assert.False(springs.GetBool("touched"));
        Assert.True(ghostLook.material.color.a > 0.9f);
        Assert.Equal(3, saw.transform.position.magnitude, 3);
        Assert.True((saw.transform.position - new Vector3(3, 0, 0)).magnitude > 1);

        bin.SendMessage("OnTriggerEnter2D", Col(arrow));
        StandInHost.Step();
        Assert.False(arrow);
        Assert.Empty(StandInHost.Errors);
    }

    [Fact]
    public void CatRidesAPlatformBothWaysAndWalksAloneOffIt()
    {
        var cat = Cat(1);
        var body = cat.GetComponent<Rigidbody2D>();
        var feet = cat.GetComponent<PlayerCtrl>().feet.gameObject;

        var platform = Make("Platform", 4, -2);
        platform.AddComponent<Rigidbody2D>();
        var move = platform.AddComponent<PlatformMovement>();
        move.pos1 = move.startPos = Make("pos1", 0, -2).transform;
        move.pos2 = Make("pos2", 6, -2).transform;
        move.speed1 = 2;
        move.speed2 = 3;
        move.waitTime = 0.5f;
        StandInHost.Run(0.5f);
        Assert.Equal(3, platform.transform.position.x, 1);

        // Heading left to pos1: the ride slows the walk to the right.
        platform.SendMessage("OnTriggerStay2D", Col(feet));
        StandInHost.Step();
        Assert.Equal((200 - 2 * 60.6f) * Frame, body.velocity.x, 2);

        // At pos1 it waits, then heads right with speed2 and the ride speeds the walk up.
        StandInHost.Run(1.6f);
        Assert.Equal(0, platform.transform.position.x, 3);
        StandInHost.Run(0.8f);
        Assert.True(platform.transform.position.x > 0.5f);
        platform.SendMessage("OnTriggerStay2D", Col(feet));
        StandInHost.Step();
        Assert.Equal((200 + 3 * 60.6f) * Frame, body.velocity.x, 2);

        platform.SendMessage("OnTriggerExit2D", Col(feet));
        StandInHost.Step();
        Assert.Equal(Walk, body.velocity.x, 3);
        Assert.Null(cat.transform.parent);
    }

    [Fact]
    public void TrampolineLaunchesTheEnemiesItIsSetFor()
    {
        Play(Scenes.FirstLevel);
        Rigidbody2D Enemy(string name, string tag)
        {
            var e = Make(name, 0, 0, tag);
            return e.AddComponent<Rigidbody2D>();
        }
        Trampoline Spring(float x)
        {
            var go = Make("Trampoline", x, -2);
            go.AddComponent<Animator>();
            var t = go.AddComponent<Trampoline>();
            t.velocityForEnemy = new Vector2(0, 12);
            return t;
        }
        var chosen = Enemy("Chosen", "Enemy");
        var mine = Enemy("Mine", "EnemyExplosion");
        var spikes = Enemy("Spikes", "EnemySpikes");
        var forChosen = Spring(0);
        forChosen.enemiesWillInteract = true;
        forChosen.enemyIfNeeded = chosen.gameObject;
        var forAll = Spring(3);
        forAll.multipleEnemiesInteract = true;
        var playerOnly = Spring(6);
        playerOnly.neleistJudintTramplynoPriesam = true;
        StandInHost.Step();

        // Any enemy on the first launches the chosen one; the second launches whoever lands.
        forChosen.SendMessage("OnTriggerEnter2D", Col(mine.gameObject));
        Assert.Equal(12, chosen.velocity.y);
        Assert.Equal(0, mine.velocity.y);
        forAll.SendMessage("OnTriggerEnter2D", Col(spikes.gameObject));
        Assert.Equal(12, spikes.velocity.y);
        Assert.True(forAll.GetComponent<Animator>().GetBool("touched"));

        // The player-only one neither launches nor springs for an enemy.
        playerOnly.SendMessage("OnTriggerEnter2D", Col(mine.gameObject));
        Assert.Equal(0, mine.velocity.y);
        Assert.False(playerOnly.GetComponent<Animator>().GetBool("touched"));
        Assert.Empty(StandInHost.Errors);
    }

    [Theory]
    [InlineData(1, 0, 1.98f)]
    [InlineData(2, 0, -1.98f)]
    [InlineData(3, -2, 0)]
    [InlineData(4, 2, 0)]
    public void TopDownBlockSetsTheGridStepOfATap(int way, float dx, float dy)
    {
        var cat = Cat(16);
        var block = Make("Block", 0, 0).AddComponent<TopDownBlock>();
        block.up = way == 1;
        block.down = way == 2;
        block.left = way == 3;
        block.right = way == 4;
        StandInHost.Step();
        var from = cat.transform.position;

        block.SendMessage("OnTriggerStay2D", Col(cat));
        Tap();
        Assert.Equal(from.x + dx, cat.transform.position.x, 3);
        Assert.Equal(from.y + dy, cat.transform.position.y, 3);
    }

    [Fact]
    public void TrapTilesTurnHarmfulAndSafeInStep()
    {
        Play(Scenes.FirstLevel);
        TopDownEnemy Tile(string name)
        {
            var go = Make(name, 0, 0);
            var t = go.AddComponent<TopDownEnemy>();
            t.anim = go.AddComponent<Animator>();
            return t;
        }
        var hole = Tile("Hole");
        var spikes = Tile("Spikes");
        spikes.spikesFromGround = true;
        var adjustable = Tile("Adjustable");
        adjustable.allTheSame = false;
        StandInHost.Step();

        // The spikes' tag lags their state by 0.15 s up and 0.2 s down.
        Assert.Equal("Enemy", hole.tag);
        Assert.Equal("Untagged", spikes.tag);
        StandInHost.Run(0.25f);
        Assert.Equal("Enemy", spikes.tag);
        StandInHost.Run(0.35f);
        Assert.Equal("Untagged", hole.tag);
        Assert.Equal(1, spikes.anim.GetInteger("State"));
        Assert.Equal("Enemy", spikes.tag);
        StandInHost.Run(0.2f);
        Assert.Equal("Untagged", spikes.tag);

        // The adjustable tile flips only 0.75 s after its clip ends.
        Assert.Equal("Tile_Hole", adjustable.anim.playedState);
        StandInHost.Run(1);
        Assert.Equal("Untagged", adjustable.tag);
        adjustable.animEnded = true;
        StandInHost.Run(0.7f);
        Assert.Equal(0, adjustable.anim.GetInteger("State"));
        StandInHost.Run(0.1f);
        Assert.Equal(1, adjustable.anim.GetInteger("State"));
        Assert.False(adjustable.animEnded);
    }

    [Fact]
    public void FadingEnemiesMoveAfterADeathAndFadeOutFully()
    {
        Play(Scenes.FirstLevel);
        Transparency Ghost(float x)
        {
            var go = Make("Ghost", x, 0);
            go.AddComponent<SpriteRenderer>();
            var t = go.AddComponent<Transparency>();
            t.RandomFromData = true;
            t.transformLocation = Make("Elsewhere", 9, 9).transform;
            return t;
        }
        var data = DataCtrl.instance.data;
        data.DiedOnThisLevel = false;
        var stays = Ghost(1);
        StandInHost.Step();
        data.DiedOnThisLevel = data.FirstTimeDiedOnThisLevel = true;
        var moves = Ghost(2);
        moves.padarytMatomaPoTrigger = false;
        moves.padarytNematomaPoTrigger = true;
        moves.NereikTrigger = true;
        StandInHost.Step();
        Assert.Equal(1, stays.transform.position.x);
        Assert.Equal(new Vector3(9, 9, 0), moves.transform.position);

        var look = moves.GetComponent<SpriteRenderer>().material;
        Assert.Equal(1, look.color.a);
        StandInHost.Run(2);
        Assert.Equal(0, look.color.a);
    }

    [Fact]
    public void CatInTheBinLosesALife()
    {
        var cat = Cat(1);
        int lives = DataCtrl.instance.data.lives;
        var bin = Make("Bin", 20, -5);
        bin.AddComponent<GarbageCtrl>();
        StandInHost.Step();

        bin.SendMessage("OnTriggerEnter2D", Col(cat));
        Assert.Equal(lives - 1, DataCtrl.instance.data.lives);
        Assert.False(cat.activeSelf);
        Assert.Empty(StandInHost.Errors);
    }

    // The potato boss level: the boss, its bound, the cat's platform with the jump meter, the RunAway trigger.
    static void BuildPotatoLevel()
    {
        var meter = new GameObject("JumpMeter");
        meter.SetActive(false);
        var platform = new GameObject("PlatformaMove");
        platform.AddComponent<Rigidbody2D>();
        platform.AddComponent<CatCtrlBoss>().jumpMeter = meter;
        platform.AddComponent<BossFenas>().enabled = false;

        var potato = Make("Potato", 0, -1.5f, "Boss");
        potato.AddComponent<SpriteRenderer>();
        potato.AddComponent<Rigidbody2D>();
        potato.AddComponent<Animator>();
        potato.AddComponent<EnemyPatrol>();
        var throws = potato.AddComponent<Throw>();
        throws.projectile = StandInHost.Prefab("Bulve", p => p.AddComponent<Rigidbody2D>());
        throws.throwPos = potato.transform;
        var move = potato.AddComponent<PotatoeMove>();
        move.rightBound = Make("RightBound", 6, 0).transform;
        move.platformaMove = platform;
        Scenes.Wire(move);
        Make("RunAway", 8, 0).AddComponent<RunAway>().potato = potato;
    }

    [Fact]
    public void Job27_PotatoBossStartsTheFightThrowsAndRunsAway()
    {
        Play(364, BuildPotatoLevel);
        var potato = UnityEngine.Object.FindObjectOfType<PotatoeMove>();
        var look = potato.GetComponent<SpriteRenderer>();
        var body = potato.GetComponent<Rigidbody2D>();
        var walk = UnityEngine.Object.FindObjectOfType<CatCtrlBoss>();
        var cat = Tagged("Player");

        potato.StartSwitching();
        Assert.True(look.flipX);
        Carry(1.9f, body);
        Assert.Equal(0, body.velocity.x);
        Assert.True(walk.regularWalk);
        Carry(0.2f, body);
        Assert.Equal(7, body.velocity.x);

        Carry(1, body);
        Assert.True(potato.transform.position.x > potato.rightBound.position.x);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.True(look.flipX);
        Assert.False(walk.regularWalk);
        Assert.True(walk.fightStarted);
        Assert.True(walk.jumpMeter.activeSelf);
        Assert.True(walk.GetComponent<BossFenas>().enabled);
        Assert.True(potato.Anim6.enabled);
        var thrown = GameObject.Find("Bulve(Clone)");
        var aim = ((Vector2)(cat.transform.position - potato.transform.position)).normalized * 8;
        Assert.Equal(aim.x, thrown.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(aim.y, thrown.GetComponent<Rigidbody2D>().velocity.y, 3);

        // Another throw follows every 2 s until the boss runs away.
        UnityEngine.Object.Destroy(thrown);
        Carry(2.1f, body);
        thrown = GameObject.Find("Bulve(Clone)");
        Assert.NotNull(thrown);
        UnityEngine.Object.Destroy(thrown);
        Carry(1.5f, body);
        Enter(cat, GameObject.Find("RunAway"));
        Assert.True(DataCtrl.instance.data.didYouDefeatTheBoss);
        Assert.Equal(7, body.velocity.x);
        Carry(0.8f, body);
        Assert.Null(GameObject.Find("Bulve(Clone)"));
        Assert.False(GameCtrl.instance.panele_levelComplete.activeSelf);
        Carry(0.3f, body);
        Assert.True(GameCtrl.instance.panele_levelComplete.activeSelf);
        Assert.False(cat.activeSelf);
        Assert.Empty(StandInHost.Errors);
    }

    static void BuildCannonLevel()
    {
        GameObject Wheel(string name)
        {
            var w = new GameObject(name);
            var r = w.AddComponent<Rotate>();
            r.requiresTarget = false;
            r.speed = 5;
            return w;
        }
        var cannon = Make("Cannon", 0, -1, "Boss");
        cannon.AddComponent<Rigidbody2D>();
        var boss = cannon.AddComponent<SimpleMovementBoss>();
        boss.speed = -4;
        boss.cannonBallSpeed = 600;
        boss.cannonBall = StandInHost.Prefab("CannonBall", p => p.AddComponent<Rigidbody2D>());
        boss.shootPOS = cannon.transform;
        boss.ratas1 = Wheel("Ratas1");
        boss.ratas2 = Wheel("Ratas2");
        boss.aktyvuotMinas = Make("MinesOn", 0, 0).GetComponent<BoxCollider2D>();
        boss.aktyvuotSpyglius = Make("SpikesOn", 0, 0).GetComponent<BoxCollider2D>();
        boss.aktyvuotMinas.enabled = boss.aktyvuotSpyglius.enabled = false;
        Scenes.Wire(boss);
        Make("Bounce", -5, -1, "GroundBounce");
    }

    [Fact]
    public void Job27_CannonBossShootsSpeedsUpWhenHitAndFallsToThreeBullets()
    {
        Play(365, BuildCannonLevel);
        var boss = UnityEngine.Object.FindObjectOfType<SimpleMovementBoss>();
        var body = boss.GetComponent<Rigidbody2D>();
        var cat = Tagged("Player");
        var bullet = cat.GetComponent<PlayerCtrl>().boomerang; // the cat's boomerang is its Bullet
        Assert.Equal(270, cat.GetComponent<PlayerCtrl>().playerSpeed);
        Assert.Equal(new Vector2(-4, 0), body.velocity);

        StandInHost.Run(1.6f);
        var ball = GameObject.Find("CannonBall(Clone)").GetComponent<Rigidbody2D>();
        var aim = ((Vector2)(cat.transform.position - boss.transform.position)).normalized * 10;
        Assert.Equal(aim.x, ball.velocity.x, 3);
        Assert.Equal(aim.y, ball.velocity.y, 3);

        // A bounce turns the boss and its wheels; hits speed it up, never turning it.
        boss.SendMessage("OnTriggerEnter2D", Col(GameObject.Find("Bounce")));
        Assert.Equal(-5, boss.ratas1.GetComponent<Rotate>().speed);
        boss.SendMessage("OnTriggerEnter2D", Col(bullet));
        StandInHost.Step();
        Assert.Equal(5.5f, body.velocity.x);
        Assert.Equal(2 / 3f, boss.healthBar.fillAmount, 3);
        Assert.True(boss.aktyvuotSpyglius.enabled);
        boss.SendMessage("OnTriggerEnter2D", Col(GameObject.Find("Bounce")));
        boss.SendMessage("OnTriggerEnter2D", Col(bullet));
        StandInHost.Step();
        Assert.Equal(-7, body.velocity.x);
        Assert.True(boss.aktyvuotMinas.enabled);

        boss.SendMessage("OnTriggerEnter2D", Col(bullet));
        StandInHost.Step();
        Assert.False(boss);
        Assert.True(DataCtrl.instance.data.didYouDefeatTheBoss);
        Assert.False(GameCtrl.instance.panele_levelComplete.activeSelf);
        StandInHost.Run(1.1f);
        Assert.True(GameCtrl.instance.panele_levelComplete.activeSelf);
        Assert.Empty(StandInHost.Errors);
    }

    [Fact]
    public void Job27_BoomerangFliesOutAndBackOnceAndAtTheBoss()
    {
        var cat = Cat(0);
        var ctrl = cat.GetComponent<PlayerCtrl>();
        var boomerang = ctrl.boomerang;
        Assert.True(boomerang.activeSelf);
        StandInHost.Run(1);
        var home = cat.transform.position;
        Assert.Equal(home, boomerang.transform.position);

        Tap();
        StandInHost.Run(0.4f);
        Assert.True(boomerang.transform.position.x > home.x + 4);
        StandInHost.Run(0.8f);
        Assert.Equal(home, boomerang.transform.position);
        Tap();
        StandInHost.Run(0.3f);
        Assert.Equal(home, boomerang.transform.position);

        // In a boss fight it is thrown at the boss 0.3 s later; the level end puts it back and hides it.
        var boss = new GameObject("Boss").transform;
        boss.tag = "Boss";
        boss.position = new Vector3(5, 3, 1);
        ctrl.bossFightBoomernag();
        StandInHost.Run(0.25f);
        Assert.Equal(home, boomerang.transform.position);
        StandInHost.Run(0.5f);
        Assert.True((boss.position - boomerang.transform.position).magnitude < (boss.position - home).magnitude - 4);
        Enter(cat, Tagged("EndScene"));
        Assert.Equal(home, boomerang.transform.position);
        Assert.False(boomerang.activeSelf);
        Assert.Empty(StandInHost.Errors);
    }
}
