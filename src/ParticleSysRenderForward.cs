/*
 * Puts this particle system's renderer on the Foreground sorting layer when it starts.
 */
using UnityEngine;

public class ParticleSysRenderForward : UnityEngine.MonoBehaviour {
    public void Start() {
        GetComponent<ParticleSystem>().GetComponent<UnityEngine.Renderer>().sortingLayerName = "Foreground";
    }

    public void Main() {
    }
}
