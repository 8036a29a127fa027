/// <summary>
/// Shows ONSprite on the sprite renderer while the pointer hovers over this object, restores
/// OFFSprite when the pointer leaves, and quits the application on click.
/// </summary>
public class Exit : UnityEngine.MonoBehaviour {
    public UnityEngine.Sprite ONSprite;

    public UnityEngine.Sprite OFFSprite;

    public void Start() {
    }

    public void Update() {
    }

    public void OnMouseEnter() {
        gameObject.GetComponent<UnityEngine.SpriteRenderer>().sprite = ONSprite;
    }

    public void OnMouseExit() {
        gameObject.GetComponent<UnityEngine.SpriteRenderer>().sprite = OFFSprite;
    }

    public void OnMouseDown() {
        UnityEngine.Application.Quit();
    }

    public void Main() {
    }
}
