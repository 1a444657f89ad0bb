/*
 * Tests build level objects by hand with StandInHost helpers such as Trigger, Cat, Prefab and At.
 * They push the cat or an enemy into the objects' triggers with Enter and Send, then check
 * velocities, positions, tags and Animator values after set spans of time. Two static builders lay
 * out the potato and cannon boss scenes for PlayLevel, wiring each boss to its bound, platform,
 * projectile prefab, wheels and hazard triggers. Carry advances frames of 1/60 s and moves the
 * given bodies by their velocity, for the checks where a boss's position must follow its velocity.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.StandInHost;

/// <summary>
/// Moving platforms and enemies, trampolines, fading enemies, bins and boss fights, played in the game scene with the level's objects as a scene would hold them.
/// </summary>
public class LevelObjectsBossTests : World
{
    /// <summary>
    /// Walk is the cat's expected plain walking x velocity: 200 times one frame, about 3.33.
    /// </summary>
    const float Frame = 1 / 60f, Walk = 200 * Frame;

    /// <summary>Frames in which the given bodies travel by their velocity, as the physics would carry them.</summary>
    static void Carry(float seconds, params Rigidbody2D[] bodies)
    {
        // The small margin keeps float rounding from adding a frame. After 114 additions of 1/60,
        // t can end a hair under 1.9, and without the margin Carry(1.9f) would run a 115th frame.
        for (float t = 0; t < seconds - 1e-6f; t += Frame)
        {
            Step(Frame);
            // Bodies are moved after their frame so that a velocity set during it applies. A
            // destroyed body tests false and is skipped.
            foreach (var b in bodies) if (b) b.transform.position += (Vector3)(b.velocity * Frame);
        }
    }

    [Fact]
    public void LevelObjectsMoveAndAnswerTheCat()
    {
        var cat = Cat(1);
        var body = cat.GetComponent<Rigidbody2D>();

        var trampoline = Trigger("Trampoline", 2, -2);
        var springs = trampoline.AddComponent<Animator>();
        trampoline.AddComponent<Trampoline>().velocity = new Vector2(2, 25);

        var mole = Trigger("Kurmis", 5, -3, "Enemy");
        mole.AddComponent<Rigidbody2D>();
        var moleMove = mole.AddComponent<MovingAtoB>();
        moleMove.pos1 = moleMove.startPos = At(5, -3);
        moleMove.pos2 = At(5, 0);
        moleMove.speed1 = moleMove.speed2 = 1;
        moleMove.waitTime = 10;
        var moleTrigger = Trigger("KurmisTrigger", 4, 0);
        var moleActivator = moleTrigger.AddComponent<Kurmis_Activator>();
        moleActivator.enemy = mole;
        moleActivator.boxCol = moleTrigger.GetComponent<BoxCollider2D>();

        var arrow = Trigger("Strele", 12, 0, "Enemy");
        var arrowBody = arrow.AddComponent<Rigidbody2D>();
        arrow.AddComponent<SimpleMovement>();
        var arrowTrigger = Trigger("StreleTrigger", 8, 0);
        var arrowActivator = arrowTrigger.AddComponent<StreleActivator>();
        arrowActivator.enemy = arrow;
        arrowActivator.boxCol = arrowTrigger.GetComponent<BoxCollider2D>();
        arrowActivator.newSpeed = -10;

        var ghost = Trigger("Ghost", 15, 0, "Enemy");
        var ghostLook = ghost.AddComponent<SpriteRenderer>();
        ghost.AddComponent<Transparency>();
        var ghostTrigger = Trigger("TranspTrigger", 10, 0);
        ghostTrigger.AddComponent<TranspTrigger>().enemy = ghost;

        var saw = Trigger("Saw", 3, 0, "Enemy");
        var spin = saw.AddComponent<Rotate>();
        spin.target = At(0, 0);
        spin.speed = 3;
        var bin = Trigger("Bin", 20, -5);
        bin.AddComponent<GarbageCtrl>();
        Step();
        // After one Step, the ghost's Transparency has made it fully transparent before its
        // trigger is reached.
        Assert.Equal(0, ghostLook.material.color.a);

        Enter(cat, trampoline);
        // Only the y of the trampoline's (2, 25) is checked. The touched flag set by the landing
        // is expected to clear again within 1.5.
        Assert.Equal(25, body.velocity.y);
        Assert.True(springs.GetBool("touched"));
        Assert.Contains(DataCtrl.instance.soundSource.played, c => c.name == "trampoline");

        Enter(cat, moleTrigger);
        Run(0.2f);
        // 0.2 after the trigger, the mole is expected about one unit above its start at -3, and
        // the trigger's box collider is gone.
        Assert.InRange(mole.transform.position.y, -2.1f, -1.9f);
        Assert.Null(moleTrigger.GetComponent<BoxCollider2D>());

        Enter(cat, arrowTrigger);
        Assert.Equal(-10, arrowBody.velocity.x, 3);

        Enter(cat, ghostTrigger);
        // The ghost's trigger deactivates itself, and within 1.5 the ghost has faded in above 0.9
        // alpha.
        Assert.False(ghostTrigger.activeSelf);
        Run(1.5f);
        Assert.False(springs.GetBool("touched"));
        Assert.True(ghostLook.material.color.a > 0.9f);
        // The saw circles its target at the origin: it keeps a distance of 3 from it but has moved
        // more than 1 away from its start at (3, 0).
        Assert.Equal(3, saw.transform.position.magnitude, 3);
        Assert.True((saw.transform.position - new Vector3(3, 0, 0)).magnitude > 1);

        // The bin's Destroy of the arrow shows only after a Step, when the destroyed object tests
        // false.
        Send(bin, arrow);
        Step();
        Assert.False(arrow);
        Assert.Empty(Errors);
    }

    [Fact]
    public void CatRidesAPlatformBothWaysAndWalksAloneOffIt()
    {
        var cat = Cat(1);
        var body = cat.GetComponent<Rigidbody2D>();
        var feet = cat.GetComponent<PlayerCtrl>().feet.gameObject;

        var platform = Trigger("Platform", 4, -2);
        platform.AddComponent<Rigidbody2D>();
        var move = platform.AddComponent<PlatformMovement>();
        move.pos1 = move.startPos = At(0, -2);
        move.pos2 = At(6, -2);
        move.speed1 = 2;
        move.speed2 = 3;
        move.waitTime = 0.5f;
        Run(0.5f);
        // The platform starts at x 4 heading for pos1 at speed1 2, so after 0.5 it is at 4 - 2 ×
        // 0.5 = 3.
        Assert.Equal(3, platform.transform.position.x, 1);

        // Heading left to pos1: the ride slows the walk to the right.
        Send(platform, feet, "OnTriggerStay2D");
        Step();
        // Riding against the walk gives (200 - 121.2) / 60, about 1.31. With the platform moving
        // at speed2 3 it gives (200 + 181.8) / 60, about 6.36.
        Assert.Equal((200 - 2 * 60.6f) * Frame, body.velocity.x, 2);

        // At pos1 it waits, then heads right with speed2 and the ride speeds the walk up.
        Run(1.6f);
        Assert.Equal(0, platform.transform.position.x, 3);
        Run(0.8f);
        Assert.True(platform.transform.position.x > 0.5f);
        Send(platform, feet, "OnTriggerStay2D");
        Step();
        Assert.Equal((200 + 3 * 60.6f) * Frame, body.velocity.x, 2);

        // Leaving the platform restores the plain walk velocity and leaves the cat with no parent.
        Send(platform, feet, "OnTriggerExit2D");
        Step();
        Assert.Equal(Walk, body.velocity.x, 3);
        Assert.Null(cat.transform.parent);
    }

    [Fact]
    public void TrampolineLaunchesTheEnemiesItIsSetFor()
    {
        PlayLevel();
        Rigidbody2D Enemy(string name, string tag)
        {
            var e = Trigger(name, 0, 0, tag);
            return e.AddComponent<Rigidbody2D>();
        }
        Trampoline Spring(float x)
        {
            var go = Trigger("Trampoline", x, -2);
            go.AddComponent<Animator>();
            var t = go.AddComponent<Trampoline>();
            t.velocityForEnemy = new Vector2(0, 12);
            return t;
        }
        // The tags differ: an EnemyExplosion landing on the first trampoline and an EnemySpikes
        // landing on the second both count as enemies.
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
        Step();

        // Any enemy on the first launches the chosen one; the second launches whoever lands.
        Send(forChosen.gameObject, mine.gameObject);
        Assert.Equal(12, chosen.velocity.y);
        Assert.Equal(0, mine.velocity.y);
        Send(forAll.gameObject, spikes.gameObject);
        Assert.Equal(12, spikes.velocity.y);
        Assert.True(forAll.GetComponent<Animator>().GetBool("touched"));

        // The player-only one neither launches nor springs for an enemy.
        Send(playerOnly.gameObject, mine.gameObject);
        Assert.Equal(0, mine.velocity.y);
        Assert.False(playerOnly.GetComponent<Animator>().GetBool("touched"));
        Assert.Empty(Errors);
    }

    [Theory]
    [InlineData(1, 0, 1.98f)]
    [InlineData(2, 0, -1.98f)]
    [InlineData(3, -2, 0)]
    [InlineData(4, 2, 0)]
    public void TopDownBlockSetsTheGridStepOfATap(int way, float dx, float dy)
    {
        var cat = Cat(16);
        var block = Trigger("Block", 0, 0).AddComponent<TopDownBlock>();
        block.up = way == 1;
        block.down = way == 2;
        block.left = way == 3;
        block.right = way == 4;
        Step();
        var from = cat.transform.position;

        // OnTriggerStay2D puts the cat on the block before the tap, so the step follows the one
        // direction flag set. Vertical steps are expected to be 1.98 and sideways steps 2.
        Send(block.gameObject, cat, "OnTriggerStay2D");
        Tap();
        Assert.Equal(from.x + dx, cat.transform.position.x, 3);
        Assert.Equal(from.y + dy, cat.transform.position.y, 3);
    }

    [Fact]
    public void TrapTilesTurnHarmfulAndSafeInStep()
    {
        PlayLevel();
        TopDownEnemy Tile(string name)
        {
            var go = Trigger(name, 0, 0);
            var t = go.AddComponent<TopDownEnemy>();
            t.anim = go.AddComponent<Animator>();
            return t;
        }
        var hole = Tile("Hole");
        var spikes = Tile("Spikes");
        // spikesFromGround starts the spikes Untagged while the hole starts as Enemy, and the two
        // swap later.
        spikes.spikesFromGround = true;
        var adjustable = Tile("Adjustable");
        // allTheSame false makes the tile play Tile_Hole and stay Untagged through the first
        // second.
        adjustable.allTheSame = false;
        Step();

        // The spikes' tag lags their state by 0.15 s up and 0.2 s down.
        Assert.Equal("Enemy", hole.tag);
        Assert.Equal("Untagged", spikes.tag);
        Run(0.25f);
        Assert.Equal("Enemy", spikes.tag);
        Run(0.35f);
        Assert.Equal("Untagged", hole.tag);
        Assert.Equal(1, spikes.anim.GetInteger("State"));
        Assert.Equal("Enemy", spikes.tag);
        Run(0.2f);
        Assert.Equal("Untagged", spikes.tag);

        // The adjustable tile flips only 0.75 s after its clip ends.
        Assert.Equal("Tile_Hole", adjustable.anim.playedState);
        Run(1);
        Assert.Equal("Untagged", adjustable.tag);
        // animEnded is set by hand. The checks 0.7 and 0.8 after it bracket the 0.75 delay, and
        // the flip clears animEnded again.
        adjustable.animEnded = true;
        Run(0.7f);
        Assert.Equal(0, adjustable.anim.GetInteger("State"));
        Run(0.1f);
        Assert.Equal(1, adjustable.anim.GetInteger("State"));
        Assert.False(adjustable.animEnded);
    }

    [Fact]
    public void FadingEnemiesMoveAfterADeathAndFadeOutFully()
    {
        PlayLevel();
        Transparency Ghost(float x)
        {
            var go = Trigger("Ghost", x, 0);
            go.AddComponent<SpriteRenderer>();
            var t = go.AddComponent<Transparency>();
            t.RandomFromData = true;
            t.transformLocation = At(9, 9);
            return t;
        }
        var data = Data;
        data.DiedOnThisLevel = false;
        var stays = Ghost(1);
        // This Step runs the first ghost's setup while DiedOnThisLevel is false. The second ghost
        // is made only after the death flags are set, so each ghost starts from a different state.
        Step();
        data.DiedOnThisLevel = data.FirstTimeDiedOnThisLevel = true;
        var moves = Ghost(2);
        moves.padarytMatomaPoTrigger = false;
        moves.padarytNematomaPoTrigger = true;
        moves.NereikTrigger = true;
        Step();
        Assert.Equal(1, stays.transform.position.x);
        // With a death recorded and RandomFromData set, the second ghost is moved to
        // transformLocation at once. It starts at alpha 1 and fades to 0 within 2 with no trigger,
        // while MakeTransparent leaves the first ghost at alpha 1.
        Assert.Equal(new Vector3(9, 9, 0), moves.transform.position);

        var look = moves.GetComponent<SpriteRenderer>().material;
        Assert.Equal(1, look.color.a);
        stays.MakeTransparent();
        Run(2);
        Assert.Equal((0f, 1f), (look.color.a, stays.GetComponent<SpriteRenderer>().material.color.a));
    }

    [Fact]
    public void CatInTheBinLosesALife()
    {
        var cat = Cat(1);
        int lives = Data.lives;
        var bin = Trigger("Bin", 20, -5);
        bin.AddComponent<GarbageCtrl>();
        Step();

        // The bin is expected to take exactly one life and deactivate the cat.
        Send(bin, cat);
        Assert.Equal(lives - 1, Data.lives);
        Assert.False(cat.activeSelf);
        Assert.Empty(Errors);
    }

    // The potato boss level: the boss, its bound, the cat's platform with the jump meter, the RunAway trigger.
    static void BuildPotatoLevel()
    {
        // The jump meter starts inactive and the platform's BossFenas disabled; the potato test
        // expects both to be switched on when the fight starts.
        var meter = new GameObject("JumpMeter");
        meter.SetActive(false);
        var platform = new GameObject("PlatformaMove");
        platform.AddComponent<Rigidbody2D>();
        platform.AddComponent<CatCtrlBoss>().jumpMeter = meter;
        platform.AddComponent<BossFenas>().enabled = false;

        var potato = Trigger("Potato", 0, -1.5f, "Boss");
        potato.AddComponent<SpriteRenderer>();
        potato.AddComponent<Rigidbody2D>();
        potato.AddComponent<Animator>();
        potato.AddComponent<EnemyPatrol>();
        var throws = potato.AddComponent<Throw>();
        throws.projectile = Prefab("Bulve", p => p.AddComponent<Rigidbody2D>());
        throws.throwPos = potato.transform;
        var move = potato.AddComponent<PotatoeMove>();
        // The boss stops past rightBound at x 6 and the fight begins. RunAway at x 8 is the
        // trigger the cat enters to make the boss flee.
        move.rightBound = At(6, 0);
        move.platformaMove = platform;
        Scenes.Wire(move);
        Trigger("RunAway", 8, 0).AddComponent<RunAway>().potato = potato;
    }

    [Fact]
    public void PotatoBossStartsTheFightThrowsAndRunsAway()
    {
        PlayLevel(364, BuildPotatoLevel);
        var potato = Find<PotatoeMove>();
        var look = potato.GetComponent<SpriteRenderer>();
        var body = potato.GetComponent<Rigidbody2D>();
        var walk = Find<CatCtrlBoss>();
        var cat = Tagged("Player");

        // StartSwitching flips the sprite. The potato stands still until some point between 1.9
        // and 2.1, then runs right at 7.
        potato.StartSwitching();
        Assert.True(look.flipX);
        Carry(1.9f, body);
        Assert.Equal(0, body.velocity.x);
        Assert.True(walk.regularWalk);
        Carry(0.2f, body);
        Assert.Equal(7, body.velocity.x);

        // From x 0 at 7 per second, the potato passes rightBound at x 6 after about 0.86, inside
        // the carried second, and stops with the fight begun.
        Carry(1, body);
        Assert.True(potato.transform.position.x > potato.rightBound.position.x);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.True(look.flipX);
        Assert.False(walk.regularWalk);
        Assert.True(walk.fightStarted);
        Assert.True(walk.jumpMeter.activeSelf);
        Assert.True(walk.GetComponent<BossFenas>().enabled);
        Assert.True(potato.Anim6.enabled);
        // Instantiate adds a (Clone) suffix to copies, so Find picks out the thrown potato. It
        // flies at speed 8 toward the cat.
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
        // Entering RunAway marks the boss defeated and sends it right at 7 again. No new throw
        // appears in the 2.3 that follow the destroy, and the level-complete panel appears 0.8 to
        // 1.1 later with the cat hidden.
        Assert.True(Data.didYouDefeatTheBoss);
        Assert.Equal(7, body.velocity.x);
        Carry(0.8f, body);
        Assert.Null(GameObject.Find("Bulve(Clone)"));
        Assert.False(GameCtrl.instance.panele_levelComplete.activeSelf);
        Carry(0.3f, body);
        Assert.True(GameCtrl.instance.panele_levelComplete.activeSelf);
        Assert.False(cat.activeSelf);
        Assert.Empty(Errors);
    }

    static void BuildCannonLevel()
    {
        GameObject Wheel(string name)
        {
            var w = new GameObject(name);
            var r = w.AddComponent<Rotate>();
            // The wheels spin on their own without a target, and a bounce flips the sign of their
            // speed.
            r.requiresTarget = false;
            r.speed = 5;
            return w;
        }
        var cannon = Trigger("Cannon", 0, -1, "Boss");
        cannon.AddComponent<Rigidbody2D>();
        var boss = cannon.AddComponent<SimpleMovementBoss>();
        boss.speed = -4;
        boss.cannonBallSpeed = 600;
        boss.cannonBall = Prefab("CannonBall", p => p.AddComponent<Rigidbody2D>());
        boss.shootPOS = cannon.transform;
        boss.ratas1 = Wheel("Ratas1");
        boss.ratas2 = Wheel("Ratas2");
        // Both hazard triggers start disabled. The first hit enables the spikes trigger and the
        // second the mines trigger.
        boss.aktyvuotMinas = Trigger("MinesOn", 0, 0).GetComponent<BoxCollider2D>();
        boss.aktyvuotSpyglius = Trigger("SpikesOn", 0, 0).GetComponent<BoxCollider2D>();
        boss.aktyvuotMinas.enabled = boss.aktyvuotSpyglius.enabled = false;
        Scenes.Wire(boss);
        Trigger("Bounce", -5, -1, "GroundBounce");
    }

    [Fact]
    public void CannonBossShootsSpeedsUpWhenHitAndFallsToThreeBullets()
    {
        PlayLevel(365, BuildCannonLevel);
        var boss = Find<SimpleMovementBoss>();
        var body = boss.GetComponent<Rigidbody2D>();
        var cat = Tagged("Player");
        var bullet = cat.GetComponent<PlayerCtrl>().boomerang; // the cat's boomerang is its Bullet
        // In this boss level the cat's playerSpeed is expected at 270, and the cannon moves left
        // at -4 from the start.
        Assert.Equal(270, cat.GetComponent<PlayerCtrl>().playerSpeed);
        Assert.Equal(new Vector2(-4, 0), body.velocity);

        // The first ball is out by 1.6 and flies at magnitude 10 toward the cat. Each ball seen is
        // renamed so that the next Find returns the new one. Sixty frames of 1/30 make 2, so the
        // next shot is expected by elapsed time, not by frame count.
        Run(1.6f);
        for (int shot = 0; shot < 2; shot++)
        {
            var ball = GameObject.Find("CannonBall(Clone)").GetComponent<Rigidbody2D>();
            var aim = ((Vector2)(cat.transform.position - boss.transform.position)).normalized * 10;
            Assert.Equal(aim.x, ball.velocity.x, 3);
            Assert.Equal(aim.y, ball.velocity.y, 3);
            ball.name = "seen";
            for (int frame = 0; frame < 60; frame++) Step(1 / 30f); // the next shot at 30 FPS
        }

        // A bounce turns the boss and its wheels; hits speed it up, never turning it.
        Send(boss.gameObject, GameObject.Find("Bounce"));
        Assert.Equal(-5, boss.ratas1.GetComponent<Rotate>().speed);
        Send(boss.gameObject, bullet);
        Step();
        // The bounce turns the boss from -4 to +4, and the hit raises its speed by 1.5, to 5.5;
        // the second bounce and hit give -7. Each hit takes a third of the health bar, leaving 2/3
        // after the first.
        Assert.Equal(5.5f, body.velocity.x);
        Assert.Equal(2 / 3f, boss.healthBar.fillAmount, 3);
        Assert.True(boss.aktyvuotSpyglius.enabled);
        Send(boss.gameObject, GameObject.Find("Bounce"));
        Send(boss.gameObject, bullet);
        Step();
        Assert.Equal(-7, body.velocity.x);
        Assert.True(boss.aktyvuotMinas.enabled);

        Send(boss.gameObject, bullet);
        Step();
        // The third hit destroys the boss, which tests false after a Step. The level-complete
        // panel follows within 1.1.
        Assert.False(boss);
        Assert.True(Data.didYouDefeatTheBoss);
        Assert.False(GameCtrl.instance.panele_levelComplete.activeSelf);
        Run(1.1f);
        Assert.True(GameCtrl.instance.panele_levelComplete.activeSelf);
        Assert.Empty(Errors);
    }

    [Fact]
    public void BoomerangFliesOutAndBackOnceAndAtTheBoss()
    {
        var cat = Cat(0);
        var ctrl = cat.GetComponent<PlayerCtrl>();
        var boomerang = ctrl.boomerang;
        // Cat(0) gives the cat an active boomerang, which rests at the cat's position.
        Assert.True(boomerang.activeSelf);
        Run(1);
        var home = cat.transform.position;
        Assert.Equal(home, boomerang.transform.position);

        // A tap throws the boomerang more than 4 units right within 0.4, and it is back home by
        // 1.2. A second tap after the return does not throw it again.
        Tap();
        Run(0.4f);
        Assert.True(boomerang.transform.position.x > home.x + 4);
        Run(0.8f);
        Assert.Equal(home, boomerang.transform.position);
        Tap();
        Run(0.3f);
        Assert.Equal(home, boomerang.transform.position);

        // In a boss fight it is thrown at the boss 0.3 s later; the level end puts it back and hides it.
        var boss = new GameObject("Boss").transform;
        boss.tag = "Boss";
        boss.position = new Vector3(5, 3, 1);
        ctrl.bossFightBoomernag();
        Run(0.25f);
        Assert.Equal(home, boomerang.transform.position);
        Run(0.5f);
        Assert.True((boss.position - boomerang.transform.position).magnitude < (boss.position - home).magnitude - 4);
        // The level's EndScene trigger puts the boomerang back and deactivates it.
        Enter(cat, Tagged("EndScene"));
        Assert.Equal(home, boomerang.transform.position);
        Assert.False(boomerang.activeSelf);
        Assert.Empty(Errors);
    }
}
