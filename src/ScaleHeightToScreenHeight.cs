using UnityEngine;

/// <summary>
/// Scales the sprite uniformly so its height fills the orthographic camera's view height; width
/// follows the sprite's aspect ratio.
/// </summary>
public class ScaleHeightToScreenHeight : MonoBehaviour {

	private SpriteRenderer sr;

	// Use this for initialization
	void Start () {
		Resize();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.R))
		{
			// Resize window content when 'R' is typed.
			Resize();
		}
	}
	
	private void Resize()
	{
		// Get the sprite renderer.
		sr = GetComponent<SpriteRenderer>();
		if (sr == null)
		return;
		
		// Scale the window content to the size of the screen.
		transform.localScale = new Vector3(1, 1, 1);
		
		// Get the height of the sprite (not scaled).
		float spriteHeight = sr.sprite.bounds.size.y;
		// Get the height of the screen (world units).
		float screenHeight = Camera.main.orthographicSize * 2.0f;
		// Compute the width of the screen.
		float screenWidth = screenHeight / Screen.height * Screen.width;
		
		Vector3 ls = transform.localScale;
		// Example: orthographicSize 5 gives a view height of 10 units; a sprite 4 units tall gets
		// scale 2.5.
		ls.y = screenHeight / spriteHeight;
		transform.localScale = ls;

		transform.localScale = new Vector3 (ls.y, ls.y, 0f);
		
		
	}
}
