/*
 * Checks Exit and FreezePrefab through Program's helpers. Each test builds fresh objects but
 * advances the same static clock. Lives brackets the moment of destruction, and Stuck captures the
 * frozen state after a hit. These two are combined with direct reads of particle, sound, sprite
 * and physics flags.
 */
using UnityEngine;
using Xunit;
using static Program;

// One class, as the stand-in's clock is static.
public class JobTests {
    /// <summary>
    /// Alive 0.1 s before the expected time and gone 0.1 s after. With seconds = 3 that is 145
    /// frames, then 10 more.
    /// </summary>
    static void Lives(FreezePrefab p, float seconds) {
        Run(seconds - 0.1f, p);
        Assert.True(p);
        Run(0.2f, p);
        Assert.False(p);
    }

    /// <summary>
    /// Stuck means the trail has stopped and the body is kinematic.
    /// </summary>
    static bool Stuck(FreezePrefab p) => !Playing(p.Trail) && p.GetComponent<Rigidbody>().isKinematic;

    [Fact]
    public void ExitShowsOnSpriteUnderThePointer() {
        var exit = new GameObject("Exit").AddComponent<Exit>();
        var shown = exit.gameObject.AddComponent<SpriteRenderer>();
        // OFFSprite is left unset, so after OnMouseExit the renderer is expected to hold null.
        exit.ONSprite = new Sprite();
        exit.OnMouseEnter();
        Assert.Same(exit.ONSprite, shown.sprite);
        exit.OnMouseExit();
        Assert.Null(shown.sprite);
    }

    [Fact]
    public void ClickOnExitQuits() {
        bool quit = false;
        // The handler stays on the static event after this test ends.
        Application.quitting += () => quit = true;
        new GameObject("Exit").AddComponent<Exit>().OnMouseDown();
        Assert.True(quit);
    }

    [Fact]
    public void EffectsDrawOnTheForeground() => Assert.Equal("Foreground", Projectile("Bolt").Trail.GetComponent<Renderer>().sortingLayerName);

    [Fact]
    public void FlyingFacesItsVelocity() {
        var p = Projectile("Bolt");
        p.GetComponent<Rigidbody>().velocity = new Vector3(2, 3, 6);
        Run(0.02f, p);
        // (2, 3, 6) has length 7, so the expected forward is (2/7, 3/7, 6/7) after one frame.
        Assert.Equal("(0.29, 0.43, 0.86)", p.transform.forward.ToString());
    }

    [Fact]
    public void WallHitSticksFor3Seconds() {
        var p = Projectile("Bolt");
        Collide(p, "Wall");
        Assert.True(Stuck(p) && p.GetComponent<Collider>().isTrigger);
        Lives(p, 3);
    }

    [Fact]
    public void EnemyHitBleedsFor5Seconds() {
        var p = Projectile("Bolt");
        Collide(p, "Enemy");
        // The blood effect is expected to play at half speed.
        Assert.Equal(0.5f, p.BloodOBJ.GetComponent<ParticleSystem>().playbackSpeed);
        Assert.True(Stuck(p) && Playing(p.BloodOBJ) && Playing(p.BloodHoleOBJ) && p.GetComponent<AudioSource>().isPlaying);
        Lives(p, 5);
    }

    [Fact]
    public void InsideEnemyTheBloodSoundFadesFor3Seconds() {
        var p = Projectile("Bolt");
        p.OnTriggerEnter(Enemy("Zombie"));
        Run(1, p);
        var sound = p.BloodOBJ.GetComponent<AudioSource>();
        Assert.True(sound.enabled && Stuck(p));
        // One second after the trigger the volume is expected at 0.4 ± 0.01. Lives then expects
        // destruction 2 s later, 3 s after the hit.
        Assert.Equal(0.4f, sound.volume, 0.01f);
        Lives(p, 2);
    }

    [Fact]
    public void MolotovFireBurnsOutAt4AndIsGoneAt5() {
        var p = Projectile("MolotovFire");
        p.OnTriggerEnter(Enemy("Zombie"));
        Run(3.9f, p);
        // Still burning at 3.9 s but stopped by 4.1 s after the trigger.
        Assert.True(Playing(p.BloodOBJ));
        Run(0.2f, p);
        Assert.False(Playing(p.BloodOBJ));
        // This is already 4.1 s after the trigger, so the projectile must be gone between 4.9 s
        // and 5.1 s.
        Lives(p, 0.9f);
    }

    [Fact]
    public void UnhitProjectileLivesItsLifespan() => Lives(Projectile("Bolt"), 10);

    [Fact]
    public void MissingTrailAndBloodHoleAreSkipped() {
        // All three kinds of hit run with both effects missing, and each must still make the body
        // kinematic.
        foreach (var hit in new System.Action<FreezePrefab>[] { p => Collide(p, "Wall"), p => Collide(p, "Enemy"), p => p.OnTriggerEnter(Enemy("Zombie")) }) {
            var p = Projectile("Bolt");
            p.Trail = p.BloodHoleOBJ = null;
            hit(p);
            Assert.True(p.GetComponent<Rigidbody>().isKinematic);
        }
    }

    [Fact]
    public void BigBodyLeavesTheBloodSoundOff() {
        var p = Projectile("Bolt");
        // An Enemy collider named BigBody still starts the blood particles but must leave the
        // blood sound disabled.
        p.OnTriggerEnter(Enemy("BigBody"));
        Assert.False(p.BloodOBJ.GetComponent<AudioSource>().enabled);
        Assert.True(Playing(p.BloodOBJ));
    }

    [Fact]
    public void UntaggedHitOnlyClearsTwoSpritesAndStopsTheTurning() {
        var p = Projectile("Bolt");
        Collide(p, "Untagged");
        p.OnTriggerEnter(new GameObject("Rock").AddComponent<Collider>());
        // After the untagged hits, a new velocity along x must no longer turn the projectile, so
        // forward stays (0, 0, 1).
        p.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
        Run(0.02f, p);
        Assert.Equal("(0.00, 0.00, 1.00)", p.transform.forward.ToString());
        Assert.True(Playing(p.Trail) && !p.GetComponent<Rigidbody>().isKinematic);
        for (int i = 0; i < 5; i++) {
            // Indices 0 to 4 are the five sprite children, so only children 1 and 4 should lose
            // their sprite. A null sprite converts to false.
            Assert.Equal(i != 1 && i != 4, (bool) p.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite);
        }
    }
}
