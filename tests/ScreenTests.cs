/*
 * Unity-style component tests run on a simulated engine that the test drives frame by frame or for
 * a span of seconds. Each test adds components, sets the screen, pointer, touches, keys, web
 * cameras or prefs file, then advances time and checks transforms, animator triggers, camera
 * values, image alpha, files and game state. Helpers inherited from GameTest create and wire
 * objects and press keys. Every test ends by asserting that the engine logged no errors.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
	/// <summary>
	/// Builds a camera 10 units above the origin looking straight down, so screen right maps to
	/// world +x and screen top to world +z; the pointer test needs it to turn screen positions into
	/// headings.
	/// </summary>
	static Camera TopDownCamera()
	{
		Camera cam = Add<Camera>("Main Camera");
		// The MainCamera tag is what Unity's Camera.main looks up.
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 10, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		return cam;
	}

	[Fact]
	public void MenuCharacterLoopsItsRoutineAndFiresASetFlagOnce()
	{
		CharacterAnimation character = Wire(Add<CharacterAnimation>("Character"));
		character.transform.localPosition = new Vector3(-1, 0, 0);
		Engine.Frame();
		Assert.Equal(new[] { "Idle" }, character._anim.triggers);

		// The menu routine is timed: the character starts at x = -1 and is expected to reach the
		// origin by 8.5 s, to be at x = 0.7 facing 270° after 6 s more, and to finish the asserted
		// trigger sequence 11 s later.
		Engine.Run(8.5f);
		Assert.Equal(Vector3.zero, character.transform.localPosition);
		Engine.Run(6f);
		Assert.Equal(new Vector3(0.7f, 0, 0), character.transform.localPosition);
		Assert.Equal(270f, character.transform.localEulerAngles.y, 2);
		Engine.Run(11f);
		Assert.Equal(new[] { "Idle", "Excited", "Walking", "Clap2", "Walking", "Excited", "Clap1", "Walking", "Clap2" }, character._anim.triggers);
		Assert.Equal(new Vector3(0, 0, 0.268f), character.transform.localPosition);
		Assert.Equal(0f, character.transform.localEulerAngles.y, 2);
		Engine.Run(1f);
		Assert.Equal("Excited", character._anim.triggers.Last());

		// clap1 is a one-shot request: the component clears the flag after playing it, so the
		// count is 2, the routine's Clap1 plus this one.
		character.clap1 = true;
		Engine.Run(0.1f);
		Assert.False(character.clap1);
		Assert.Equal(2, character._anim.triggers.Count(t => t == "Clap1"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GameplayCharacterWalksInTurnsForwardAndCelebrates()
	{
		CharacterGamePlay character = Wire(Add<CharacterGamePlay>("Character"));
		character.transform.localEulerAngles = new Vector3(0, 180, 0);
		Engine.Frame();
		// Starting at 180°, the character is expected to be partway through its turn at 2.5 s
		// (between 60° and 120°) and to face 0° by 10.5 s.
		Engine.Run(2.5f);
		Assert.InRange(character.transform.localEulerAngles.y, 60f, 120f);
		Engine.Run(8f);
		Assert.Equal(0f, character.transform.localEulerAngles.y, 2);
		Assert.Equal(new[] { "Walking", "Clap2", "Excited", "Clap2", "Excited" }, character._anim.triggers);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CharacterTurnsTowardThePointerOnlyWhilePressedOrTouched()
	{
		TopDownCamera();
		LookTowardsMouse look = Add<LookTowardsMouse>("Character");
		// On the 1280 x 720 screen, (1000, 360) is right of centre, which the top-down camera maps
		// to +x, a heading of 90°.
		Engine.SetMouse(1000, 360);
		Engine.Frame();
		Engine.SetMouseButton(true);
		Engine.Run(2f);
		Assert.Equal(90f, look.transform.rotation.eulerAngles.y, 1);

		// Released: moving the pointer to the left turns nothing.
		Release();
		MoveTo(280, 360);
		Engine.Run(1f);
		Assert.Equal(90f, look.transform.rotation.eulerAngles.y, 1);

		// A moving touch turns it too.
		Engine.SetMouse(640, 720);
		// (640, 720) is the top centre of the screen, which maps to +z, a heading of 0°.
		Engine.SetTouches(new Touch { position = new Vector2(640, 720), phase = TouchPhase.Moved });
		Engine.Run(2f);
		Assert.Equal(0f, look.transform.rotation.eulerAngles.y, 1);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Two touches 200 pixels apart, each having moved spread pixels outward, so the gap grew by 2
	/// * spread; a negative spread is a pinch inward.
	/// </summary>
	static void Pinch(float spread)
	{
		Engine.SetTouches(
			new Touch { position = new Vector2(100, 100), deltaPosition = new Vector2(-spread, 0), phase = TouchPhase.Moved },
			new Touch { position = new Vector2(300, 100), deltaPosition = new Vector2(spread, 0), phase = TouchPhase.Moved });
	}

	[Fact]
	public void PinchZoomsWithinItsLimits()
	{
		CameraZoomTouch zoom = Wire(Add<CameraZoomTouch>("CameraZoom"));
		Camera cam = zoom.myCamera;
		Engine.Frame();
		// A gap that grew by 20 pixels must give a field of view of 50 within one frame; holding
		// it for a second must stop at the lower limit of 20, and the reverse pinch at the upper
		// limit of 80.
		Pinch(10);
		Engine.Frame();
		Assert.Equal(50f, cam.fieldOfView, 3);
		Engine.Run(1f);
		Assert.Equal(20f, cam.fieldOfView);
		Pinch(-10);
		Engine.Run(1f);
		Assert.Equal(80f, cam.fieldOfView);

		// One finger does nothing.
		Engine.SetTouches(new Touch { position = new Vector2(100, 100), deltaPosition = new Vector2(-10, 0), phase = TouchPhase.Moved });
		Engine.Frame();
		Assert.Equal(80f, cam.fieldOfView);

		// In orthographic mode the pinch changes orthographicSize instead: a 2-pixel spread gives
		// 4 in one frame and the lower limit is 0.1, while the field of view stays at 80.
		cam.orthographic = true;
		Pinch(1);
		Engine.Frame();
		Assert.Equal(4f, cam.orthographicSize, 3);
		Engine.Run(1f);
		Assert.Equal(0.1f, cam.orthographicSize);
		Assert.Equal(80f, cam.fieldOfView);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>
	/// Adds a component of type T with a sprite whose bounds are 4 x 2 units, so the expected scale
	/// is the view size divided by the sprite size.
	/// </summary>
	static Transform Fitted<T>(string name) where T : MonoBehaviour, new()
	{
		T fit = Add<T>(name);
		fit.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(4, 2, 0)) };
		return fit.transform;
	}

	[Fact]
	public void SpritesFitTheViewAndFitAgainOnR()
	{
		Camera cam = MainCamera();
		Transform bg = Fitted<BgScaleToScreenSize>("Bg"), wide = Fitted<ScaleWidthToScreenWidth>("Wide"), tall = Fitted<ScaleHeightToScreenHeight>("Tall");
		Engine.Frame();
		// Orthographic size 5 on 1280 x 720: the view is 10 high and 160/9 wide.
		Assert.Equal(new Vector3(40f / 9, 5, 1), bg.localScale);
		Assert.Equal(new Vector3(40f / 9, 40f / 9, 0), wide.localScale);
		Assert.Equal(new Vector3(5, 5, 0), tall.localScale);

		Engine.SetScreen(720, 720);
		cam.orthographicSize = 4;
		Engine.Frame();
		// Changing the screen and size alone leaves the scale unchanged, which shows the fit is
		// not redone every frame; R triggers it again.
		Assert.Equal(new Vector3(5, 5, 0), tall.localScale);
		Key(KeyCode.R);
		// After R the view is 8 x 8: bg becomes 8/4 = 2 by 8/2 = 4, wide becomes 2, and tall
		// becomes 4.
		Assert.Equal(new Vector3(2, 4, 1), bg.localScale);
		Assert.Equal(new Vector3(2, 2, 0), wide.localScale);
		Assert.Equal(new Vector3(4, 4, 0), tall.localScale);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ScreenshotsAreNumberedAcrossRuns()
	{
		// The temporary folder becomes the working directory, so screenshots with relative names
		// land there, and the prefs file kept there carries the screenshot counter across
		// Engine.Reset.
		string dir = Directory.CreateTempSubdirectory().FullName, prefs = Path.Combine(dir, "prefs.txt"), was = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(dir);
		try
		{
			Engine.SetPrefsFile(prefs);
			Engine.SetScreen(64, 32);
			Add<CaptureScreen>("CaptureScreen");
			Engine.Frame();
			Key(KeyCode.K);
			Engine.Frame();
			Key(KeyCode.K);
			Assert.True(File.Exists("Screenshot1.png") && File.Exists("Screenshot2.png"));
			Assert.Equal(128, File.ReadAllBytes("Screenshot2.png")[19]);

			// The next run goes on from the stored number.
			Engine.Reset();
			Engine.SetPrefsFile(prefs);
			Add<CaptureScreen>("CaptureScreen");
			Engine.Frame();
			Key(KeyCode.K);
			Assert.True(File.Exists("Screenshot3.png"));
			Assert.Equal(new[] { "Screenshot1.png", "Screenshot2.png", "Screenshot3.png" }, Directory.GetFiles(dir, "*.png").Select(Path.GetFileName).OrderBy(f => f));
			Assert.Empty(Engine.Errors);
		}
		finally
		{
			// Restore the working directory and prefs file before deleting the folder, so it is no
			// longer in use and later tests do not write to it.
			Directory.SetCurrentDirectory(was);
			Engine.SetPrefsFile(null);
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void WebCameraUsesTheSecondDeviceAndStartsAndStops()
	{
		// With two devices named, the test expects the second one, "Front", to be chosen and shown
		// on the plane.
		Engine.SetWebCamDevices("Back", "Front");
		CameraTest test = Add<CameraTest>("CameraTest");
		test.plane = new GameObject("Plane");
		Renderer plane = test.plane.AddComponent<Renderer>();
		Engine.Frame();
		Assert.Equal("Front", test.mCamera.deviceName);
		Assert.Same(test.mCamera, plane.material.mainTexture);
		Key(KeyCode.A);
		Assert.True(test.mCamera.isPlaying);
		Key(KeyCode.S);
		Assert.False(test.mCamera.isPlaying);

		// With one device, that one is used.
		Engine.SetWebCamDevices("Only");
		CameraTest single = Add<CameraTest>("CameraTest");
		single.plane = test.plane;
		Engine.Frame();
		Assert.Equal("Only", single.mCamera.deviceName);

		// With no camera attached, the default one is shown on the plane.
		Engine.SetWebCamDevices();
		CameraTest none = Add<CameraTest>("CameraTest");
		none.plane = test.plane;
		Engine.Frame();
		Assert.Same(none.mCamera, plane.material.mainTexture);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FadeClearsAtStartAndFadesInAndOut()
	{
		Image image = Add<Image>("Fade");
		Fade fade = image.gameObject.AddComponent<Fade>();
		Image late = Add<Image>("LateFade");
		late.gameObject.AddComponent<Fade>().delayFadeInStart = true;
		Engine.Frame();
		// The start fade takes about two seconds: alpha is 1, then 0.5 after one second, and the
		// image is disabled by 2.1 s; the delayed one has not begun at 1 s and is disabled by 3.1
		// s.
		Assert.Equal(1f, image.canvasRenderer.GetAlpha(), 2);
		Engine.Run(1f);
		Assert.Equal(0.5f, image.canvasRenderer.GetAlpha(), 2);
		Assert.Equal(1f, late.canvasRenderer.GetAlpha(), 2);
		Engine.Run(1.1f);
		Assert.False(image.enabled);
		Assert.Equal(0f, image.canvasRenderer.GetAlpha());
		Assert.True(late.enabled);
		Engine.Run(1f);
		Assert.False(late.enabled);

		// FadeIn enables the image and drops alpha to 0 at once, then reaches 1 in about a second;
		// FadeOut is halfway after 0.5 s.
		fade.FadeIn();
		Assert.True(image.enabled);
		Assert.Equal(0f, image.canvasRenderer.GetAlpha());
		Engine.Run(1.1f);
		Assert.True(image.enabled);
		Assert.Equal(1f, image.canvasRenderer.GetAlpha());

		fade.FadeOut();
		Engine.Run(0.5f);
		Assert.Equal(0.5f, image.canvasRenderer.GetAlpha(), 2);
		Engine.Run(0.6f);
		Assert.False(image.enabled);

		// FadeInFadeOut runs both in turn: opaque by 1.1 s and disabled again by 2.3 s.
		fade.FadeInFadeOut();
		Engine.Run(1.1f);
		Assert.True(image.enabled);
		Assert.Equal(1f, image.canvasRenderer.GetAlpha());
		Engine.Run(1.2f);
		Assert.False(image.enabled);
		Assert.Equal(0f, image.canvasRenderer.GetAlpha());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ShortcutKeysBakePourAndTop()
	{
		SoundController sound = Sound();
		MyUtils.SetBool(MyConstants.SFX_KEY_SOUND, true);
		Cake_Manager cake = Wire(Add<Cake_Manager>("Cake_Manager"));
		CupCake_Manager cup = Wire(Add<CupCake_Manager>("CupCake_Manager"));
		PanCake_Manager pan = Wire(Add<PanCake_Manager>("PanCake_Manager"));
		// These objects start hidden, so activeSelf being true afterwards shows that the Z
		// shortcut turned them on.
		foreach (GameObject hidden in new[] { cake.cakeParent, cake.maskingSidebar, cake.forwardStateBtn, cup.creamSidebar, cup.forwardStateBtn, pan.fryingPanBaked, pan.plateToEnable, pan.creamSidebar })
			hidden.SetActive(false);
		// A size distinct from the pan's own collider, so the later equality shows the value was
		// copied across.
		pan.colliderValueAfterBaked.size = new Vector3(2, 0.1f, 2);
		Engine.Frame();

		// Z: each manager bakes at once.
		Key(KeyCode.Z);
		Engine.Run(3.5f);
		Assert.Equal(Cake_Manager.CakeGameState.Masking, cake._cakeGameState);
		Assert.True(cake.cakeParent.activeSelf && cake.maskingSidebar.activeSelf && cake.forwardStateBtn.activeSelf && !cake.bakingPan.activeSelf);
		Assert.Equal(CupCake_Manager.CakeGameState.CreamTopping, cup._cakeGameState);
		Assert.True(cup.creamSidebar.activeSelf && cup.forwardStateBtn.activeSelf);
		Assert.Equal(PanCake_Manager.CakeGameState.CreamTopping, pan._cakeGameState);
		Assert.True(pan.creamSidebar.activeSelf && pan.plateToEnable.activeSelf && !pan.fryingPanToDisable.activeSelf);
		Assert.Equal(pan.colliderValueAfterBaked.size, pan.boxColliderOfPan.size);

		// Q: the pan pours the chocolate into the bowl and hands the bowl control.
		Cake_FryingPan fryingPan = Wire(Add<Cake_FryingPan>("FryingPan"));
		Cake_Bowl bowl = Wire(Add<Cake_Bowl>("Bowl"));
		fryingPan.cakeBowlGO = bowl.gameObject;
		fryingPan.bowlChocolate.SetActive(false);
		Engine.Frame();
		Key(KeyCode.Q);
		Engine.Run(13.5f);
		Assert.True(fryingPan.bowlChocolate.activeSelf);
		Assert.Equal(Vector3.zero, fryingPan.fullChocolate.transform.localScale);
		Assert.Equal("Take 0010", fryingPan._animations.playing);
		Assert.False(fryingPan.gameObject.activeSelf);
		Assert.Equal(new Vector3(8.24f, -0.335f, 9.029f), bowl.transform.localPosition);

		// U: the chosen side topping is applied.
		Cake_SideToppingTextureChange side = Wire(Add<Cake_SideToppingTextureChange>("SideTopping"));
		side.tex = new[] { new Texture2D(), new Texture2D() };
		side.changeTex = 1;
		// The done sound is stopped first, so isPlaying afterwards shows that U started it.
		sound._doneEffect.Stop();
		Engine.Frame();
		Key(KeyCode.U);
		Assert.Same(side.tex[1], side.mat.GetTexture("_MainTex"));
		Assert.True(sound._doneEffect.isPlaying);
		Assert.Empty(Engine.Errors);
	}
}
