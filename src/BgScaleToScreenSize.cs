/*
 * Stretches this sprite so it exactly fills the main orthographic camera's view, at Start and
 * again whenever R is pressed. Each axis is scaled on its own, so the sprite's aspect ratio is not
 * kept.
 */
using UnityEngine;

public class BgScaleToScreenSize : MonoBehaviour {

	SpriteRenderer sr;

	void Start () {
		Resize ();
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.R)) {
			Resize ();
		}
	}

	void Resize () {
		sr = GetComponent<SpriteRenderer>();

		if (sr == null)  {
			return;     //Error: There is no Sprite attached to this Game Object.
		}

		transform.localScale = new Vector3(1, 1, 1);

		float width = sr.sprite.bounds.size.x;
		float height = sr.sprite.bounds.size.y;

		float worldScreenHeight = Camera.main.orthographicSize * 2f;
		// Example: orthographicSize 5 gives a height of 10 units, and on a 1920x1080 screen the
		// width is 10 / 1080 * 1920 ≈ 17.78 units. A sprite 5 units wide then gets scale.x ≈ 3.56.
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

		// Resize
		Vector3 scaled = transform.localScale;
		scaled.x = worldScreenWidth / width;
		transform.localScale = scaled;

		Vector3 s = transform.localScale;
		s.y = worldScreenHeight / height;
		transform.localScale = s;
	}

}
