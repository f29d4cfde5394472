using UnityEngine;

/// <summary>
/// Scales the sprite uniformly so its width fills the camera's view width; height follows the
/// sprite's aspect ratio.
/// </summary>
public class ScaleWidthToScreenWidth : MonoBehaviour {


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
		
		// Get the width of the sprite (not scaled).
		float spriteWidth = sr.sprite.bounds.size.x;
		// Get the height of the screen (world units).
		float screenHeight = Camera.main.orthographicSize * 2.0f;
		// Compute the width of the screen.
		float screenWidth = screenHeight / Screen.height * Screen.width;
		
		Vector3 ls = transform.localScale;
		// Example: view height 10 on a 1920x1080 screen is about 17.8 units wide; a sprite 8.9
		// units wide gets scale 2.
		ls.x = screenWidth / spriteWidth;
		
		transform.localScale = new Vector3 (ls.x, ls.x, 0f);
		
	}
}
