/*
 * Drives a thrown projectile that faces along its rigidbody velocity while airborne, then freezes
 * in place and removes itself after hitting something. Awake queues DestroyMe after lifespan
 * seconds as a fallback. A wall or enemy collision, or an enemy trigger, makes the body kinematic
 * and schedules a shorter destroy. Enemy hits play the blood particle and audio effects, and once
 * FadeSound is set Update fades that audio through AudioFade. An object named MolotovFire burns
 * out through the BurnOut coroutine instead.
 */
using UnityEngine;

public class FreezePrefab : UnityEngine.MonoBehaviour {
    public bool FadeSound;

    public float lifespan;

    public object pos;

    public float audio1Volume;

    public bool InAir;

    public UnityEngine.GameObject BloodOBJ;

    public UnityEngine.GameObject BloodHoleOBJ;

    public UnityEngine.GameObject Trail;

    /// <summary>
    /// Serialized Inspector values replace these defaults, and the 10-second lifespan only matters
    /// if nothing is hit.
    /// </summary>
    public FreezePrefab() {
        lifespan = 10;
        audio1Volume = 0.6f;
        InAir = true;
    }

    public void Awake() {
        // Invoke finds DestroyMe by its name, and so do the CancelInvoke calls below.
        Invoke("DestroyMe", lifespan);
    }

    public void Update() {
        if (FadeSound) {
            AudioFade();
        }
        // SetLookRotation turns the forward axis toward the velocity. InAir is cleared on the
        // first hit, so a frozen projectile keeps its last facing.
        if (InAir) {
            UnityEngine.Quaternion rotation;
            rotation = transform.rotation;
            rotation.SetLookRotation(GetComponent<Rigidbody>().velocity);
            transform.rotation = rotation;
        }
    }

    public void OnCollisionEnter(UnityEngine.Collision hit) {
        // Any collision clears the sprites on the second and fifth child, whatever was hit.
        gameObject.transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().sprite = null;
        gameObject.transform.GetChild(4).GetComponent<UnityEngine.SpriteRenderer>().sprite = null;
        InAir = false;
        // The projectile sticks in a wall because its body becomes kinematic and its collider a
        // trigger, and it is removed 3 seconds later.
        if (hit.gameObject.tag == "Wall") {
            if (!(Trail == null)) {
                Trail.GetComponent<ParticleSystem>().Stop();
            }
            GetComponent<Rigidbody>().isKinematic = true;
            GetComponent<Collider>().isTrigger = true;
            UnityEngine.Object.Destroy(gameObject, (float) 3);
        } else {
            // Enemies and turrets get the blood effect at half playback speed plus the hit sound,
            // and the projectile stays for 5 seconds. Other tags only clear the sprites and InAir.
            if (hit.gameObject.tag == "Enemy" || hit.gameObject.tag == "TurretZed") {
                BloodOBJ.GetComponent<ParticleSystem>().playbackSpeed = 0.5f;
                BloodOBJ.GetComponent<ParticleSystem>().Play();
                if (!(Trail == null)) {
                    Trail.GetComponent<ParticleSystem>().Stop();
                }
                if (!(BloodHoleOBJ == null)) {
                    BloodHoleOBJ.GetComponent<ParticleSystem>().Play();
                }
                GetComponent<AudioSource>().Play();
                GetComponent<Rigidbody>().isKinematic = true;
                GetComponent<Collider>().isTrigger = true;
                UnityEngine.Object.Destroy(gameObject, (float) 5);
            }
        }
    }

    public void OnTriggerEnter(UnityEngine.Collider other) {
        gameObject.transform.GetChild(1).GetComponent<UnityEngine.SpriteRenderer>().sprite = null;
        gameObject.transform.GetChild(4).GetComponent<UnityEngine.SpriteRenderer>().sprite = null;
        if (other.gameObject.tag == "Enemy") {
            BloodOBJ.GetComponent<ParticleSystem>().playbackSpeed = 0.5f;
            BloodOBJ.GetComponent<ParticleSystem>().Play();
            if (!(Trail == null)) {
                Trail.GetComponent<ParticleSystem>().Stop();
            }
            if (!(BloodHoleOBJ == null)) {
                BloodHoleOBJ.GetComponent<ParticleSystem>().Play();
            }
            GetComponent<Rigidbody>().isKinematic = true;
            InAir = false;
            // The blood audio fade starts only when BloodOBJ has an AudioSource and the target is
            // not named BigBody.
            if (BloodOBJ.GetComponent(typeof(AudioSource)) && !(other.gameObject.name == "BigBody")) {
                BloodOBJ.GetComponent<AudioSource>().enabled = true;
                FadeSound = true;
            }
            // Both branches cancel the pending lifespan destroy. Ordinary projectiles vanish after
            // 3 seconds, and MolotovFire lingers through BurnOut.
            if (!(gameObject.name == "MolotovFire")) {
                CancelInvoke("DestroyMe");
                UnityEngine.Object.Destroy(gameObject, (float) 3);
            }
            if (gameObject.name == "MolotovFire") {
                CancelInvoke("DestroyMe");
                StartCoroutine(BurnOut());
            }
        }
    }

    public void DestroyMe() {
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// Emission stops at 4 seconds and destruction follows at 5, so the flames die down for about a
    /// second before removal.
    /// </summary>
    public virtual System.Collections.IEnumerator BurnOut() {
        UnityEngine.Object.Destroy(gameObject, (float) 5);
        yield return new WaitForSeconds((float) 4);
        BloodOBJ.GetComponent<ParticleSystem>().Stop();
    }

    public void AudioFade() {
        if (!(audio1Volume <= 0)) {
            // Lowering by 0.2 per second takes the default 0.6 to zero in about 3 seconds, and
            // updates stop once the volume is at or below zero.
            audio1Volume -= 0.2f * Time.deltaTime;
            BloodOBJ.GetComponent<AudioSource>().volume = audio1Volume;
        }
    }

    public void Main() {
    }
}
