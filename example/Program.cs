/*
 * Drives Exit and FreezePrefab by hand, calling their messages itself, such as Awake, Update,
 * OnCollisionEnter and OnTriggerEnter. Main first hovers over and then clicks Exit. In between it
 * sends a fresh projectile into each case (free flight, a Wall, a TurretZed, an Enemy trigger, a
 * MolotovFire trigger, no hit) and prints what follows. All of them share the static Time clock.
 * Run and Gone stop stepping a projectile once a scheduled Destroy has marked it gone.
 */
using System;
using UnityEngine;

/// <summary>Plays the engine's part: builds the objects, sends their messages, moves the clock 50 frames a second.</summary>
public static class Program {
    public static void Main() {
        var exit = new GameObject("Exit").AddComponent<Exit>();
        var shown = exit.gameObject.AddComponent<SpriteRenderer>();
        (exit.ONSprite, exit.OFFSprite) = (new Sprite { name = "ON" }, new Sprite { name = "OFF" });
        exit.OnMouseEnter();
        // The name is read before OnMouseExit, which sets the renderer's sprite again.
        var over = shown.sprite.name;
        exit.OnMouseExit();
        Console.WriteLine($"Exit shows {over} under the pointer, {shown.sprite.name} off it");
        var p = Projectile("Bolt");
        // (2, 3, 6) has length 7, so the printed forward should be (2/7, 3/7, 6/7) = (0.29, 0.43,
        // 0.86) after one Update.
        p.GetComponent<Rigidbody>().velocity = new Vector3(2, 3, 6);
        Run(0.02f, p);
        Console.WriteLine($"effects on layer {p.Trail.GetComponent<Renderer>().sortingLayerName}; flying at {p.GetComponent<Rigidbody>().velocity} faces {p.transform.forward}");
        foreach (var tag in new[] { "Wall", "TurretZed" }) {
            Collide(p = Projectile("Bolt"), tag);
            // Gone starts from 0 because the hit happens at the current clock, so it prints the
            // seconds from hit to destruction.
            Console.WriteLine($"hit {tag}: trail {Playing(p.Trail)}, blood {Playing(p.BloodOBJ)} at speed {p.BloodOBJ.GetComponent<ParticleSystem>().playbackSpeed}, blood hole {Playing(p.BloodHoleOBJ)}, hit sound {p.GetComponent<AudioSource>().isPlaying}, kinematic {p.GetComponent<Rigidbody>().isKinematic}, trigger {p.GetComponent<Collider>().isTrigger}, {Gone(p, 0)}");
        }
        (p = Projectile("Bolt")).OnTriggerEnter(Enemy("Zombie"));
        // This AudioSource was added disabled in Projectile, so enabled shows whether the trigger
        // hit turned it on.
        var sound = p.BloodOBJ.GetComponent<AudioSource>();
        Run(1, p);
        var volume = sound.volume;
        Run(1, p);
        Console.WriteLine($"inside Enemy: blood sound on {sound.enabled}, volume {volume:0.00} at 1 s, {sound.volume:0.00} at 2 s, {Gone(p, 2)}");
        (p = Projectile("MolotovFire")).OnTriggerEnter(Enemy("Zombie"));
        Run(3.9f, p);
        var burning = Playing(p.BloodOBJ);
        Run(0.2f, p);
        Console.WriteLine($"MolotovFire inside Enemy: burning {burning} at 3.9 s, {Playing(p.BloodOBJ)} at 4.1 s, {Gone(p, 4.1f)}");
        Console.WriteLine($"hit nothing: {Gone(Projectile("Bolt"), 0)}");
        Application.quitting += () => Console.WriteLine("click on Exit: the application quits");
        exit.OnMouseDown();
    }

    public static FreezePrefab Projectile(string name) {
        var go = new GameObject(name);
        // Flying straight along z, so forward stays (0, 0, 1) until the velocity is changed.
        go.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 9);
        go.AddComponent<Collider>();
        go.AddComponent<AudioSource>();
        // These five sprite children come before the three effects, so they take child indices 0
        // to 4 and the effects 5 to 7.
        for (int i = 0; i < 5; i++) {
            Child(go).AddComponent<SpriteRenderer>().sprite = new Sprite();
        }
        var p = go.AddComponent<FreezePrefab>();
        p.Trail = Effect(go);
        p.Trail.GetComponent<ParticleSystem>().Play();
        p.BloodOBJ = Effect(go);
        p.BloodOBJ.AddComponent<AudioSource>().enabled = false;
        p.BloodHoleOBJ = Effect(go);
        // Awake is called only after Trail, BloodOBJ and BloodHoleOBJ are assigned, so it can
        // already see them.
        p.Awake();
        return p;
    }

    public static void Run(float seconds, FreezePrefab p) {
        // The count is round(seconds × 50) frames: 0.02 gives 1, 1 gives 50 and 3.9 gives 195.
        for (int i = (int) Math.Round(seconds * 50); i > 0; i--) {
            // The clock moves first, so a Destroy or Invoke falling due this frame runs before
            // Update and can make p false.
            Time.Advance(0.02f);
            if (p) {
                p.Update();
            }
        }
    }

    /// <summary>
    /// The hit object is named after its tag, so a tag alone picks the case.
    /// </summary>
    public static void Collide(FreezePrefab p, string tag) => p.OnCollisionEnter(new Collision { gameObject = new GameObject(tag) { tag = tag } });

    public static Collider Enemy(string name) => new GameObject(name) { tag = "Enemy" }.AddComponent<Collider>();

    public static bool Playing(GameObject effect) => effect.GetComponent<ParticleSystem>().isPlaying;

    static GameObject Child(GameObject parent) {
        // The child copies the parent's name.
        var go = new GameObject(parent.name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    static GameObject Effect(GameObject parent) {
        var go = Child(parent);
        go.AddComponent<ParticleSystem>();
        go.AddComponent<Renderer>();
        // Start is sent here by hand; the effect's Renderer is then expected on the Foreground
        // sorting layer.
        go.AddComponent<ParticleSysRenderForward>().Start();
        return go;
    }

    static string Gone(FreezePrefab p, float seconds) {
        // The counter adds 0.02 per frame stepped. A destruction in the 150th frame after a hit
        // therefore prints 3.0 when the count starts from 0.
        for (; p; seconds += 0.02f) {
            Run(0.02f, p);
        }
        return $"gone {seconds:0.0} s after";
    }
}
