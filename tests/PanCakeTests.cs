/*
 * Builds the pan cake scene one step at a time, wires fields to marker objects and drives each
 * step by pressing, dragging and timed runs of the engine. At each step it checks positions,
 * active objects, sounds and game state. Every test calls Manager first, so the sound controller
 * with effects on, the main camera and a wired manager exist before the step's own objects. Near
 * compares vectors within 0.001 because tweened positions and rotations are not exact. Hidden
 * makes inactive objects that a step is expected to switch on.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanCakeTests : GameTest
{
	/// <summary>
	/// Set by Manager so the tests can check the effect sources.
	/// </summary>
	SoundController sound;

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Fails when the difference vector's length is 0.001 or more, naming both vectors in the
		// message.
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " expected, not " + actual);
	}

	static GameObject Hidden(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>The scene's sound (effects on), camera and manager.</summary>
	PanCake_Manager Manager()
	{
		sound = Sound();
		// No splash manager runs here, so the effects flag is set by hand.
		MyUtils.SetBool(MyConstants.SFX_KEY_SOUND, true);
		MainCamera();
		return Wire(Add<PanCake_Manager>("PanCake_Manager"));
	}

	[Fact]
	public void TheSugarIsPouredAndTheMilkBoxShows()
	{
		PanCake_Manager manager = Manager();
		PanCake_SugarPowder sugar = Wire(Add<PanCake_SugarPowder>("SugarBox"));
		// The manager's sugar box is this object, and its camera marker sits at (1, 2, 3).
		manager.sugarBox = sugar.gameObject;
		manager.camSugarBox.localPosition = new Vector3(1, 2, 3);
		// Box puts the box at (2, 0, 0). The 180 degree y turn is the base that the pour tilt is
		// measured against.
		Box(sugar.gameObject, new Vector3(2, 0, 0)).transform.localEulerAngles = new Vector3(0, 180, 0);
		sugar.milkboxGO.SetActive(false);
		// The box starts hidden and appears between 0.5 s and 1.1 s, by which time the camera has
		// reached the marker.
		sugar.gameObject.SetActive(false);
		Engine.Run(0.5f);
		Assert.False(sugar.gameObject.activeSelf);
		Engine.Run(0.6f);
		Assert.True(sugar.gameObject.activeSelf);
		Near(new Vector3(1, 2, 3), manager.cameraGO.transform.localPosition);

		// Holding tilts the box and pours; release rights it.
		Press(sugar.gameObject);
		Engine.Run(0.5f);
		// Up vectors are compared rather than angles: the pour tilts the box -50 degrees about z
		// on top of the 180 turn.
		Near(Quaternion.Euler(0, 180, -50) * Vector3.up, sugar.transform.rotation * Vector3.up);
		Assert.True(sugar._particle.isPlaying && sound._sugarDrop.isPlaying);
		Release();
		Engine.Run(0.5f);
		Near(Vector3.up, sugar.transform.rotation * Vector3.up);
		Assert.False(sugar._particle.isPlaying || sound._sugarDrop.isPlaying);

		// Past 100 pour ticks the box leaves and the milk box shows.
		Press(sugar.gameObject);
		// Holding for 3.5 s reaches 101 ticks. A new object's scale starts at 1, so y 1.101 is
		// 0.101 more, or one thousandth per tick.
		Engine.Run(3.5f);
		Release();
		Assert.Equal(101, sugar.count);
		Assert.Equal(1.101f, sugar.sugarPowderBowl.transform.localScale.y, 4);
		// Then the box moves off to that position, hides and stops its particles.
		Near(new Vector3(8.77f, 1.83f, 8.97f), sugar.transform.localPosition);
		Assert.False(sugar.gameObject.activeSelf || sugar._particle.isPlaying);
		Assert.True(sugar.milkboxGO.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheMilkIsPouredAndTheCameraTurnsToTheFryingPan()
	{
		PanCake_Manager manager = Manager();
		// Each marker gets a distinct value, so each tween's target can be told apart.
		manager.camFryingPan.localPosition = new Vector3(4, 5, 6);
		manager.camFryingPan.localRotation = Quaternion.Euler(30, 45, 0);
		manager.posBowlForButter.localPosition = new Vector3(0, -1, 0);
		// The eggs start hidden, so the frying pan step can be seen to show them.
		manager.egg1.SetActive(false);
		manager.egg2.SetActive(false);
		// Once started, the box tweens in from (5, 0, 0) to (3, 0, 0) in 0.5 s.
		PanCake_Milkbox box = Add<PanCake_Milkbox>("Milkbox");
		Box(box.gameObject, new Vector3(5, 0, 0));
		box.myTweenPos = box.gameObject.AddComponent<TweenPosition>();
		box.myTweenPos.from = new Vector3(5, 0, 0);
		box.myTweenPos.to = new Vector3(3, 0, 0);
		box.myTweenPos.duration = 0.5f;
		box.myTweenPos.enabled = false;
		box.capMilkbox = new GameObject("Cap");
		box.capMilkbox.transform.parent = box.transform;
		box.tweenOfCap = box.capMilkbox.AddComponent<TweenPosition>();
		box.tweenOfCap.enabled = false;
		// A tagged collider at the origin, hidden at first, is where the dragged box must land.
		// After the drop it is inactive.
		box.milkBoxCollider = Hidden("BowlMilkBoxCollider");
		box.milkBoxCollider.tag = "BowlMilkBox";
		Box(box.milkBoxCollider, Vector3.zero);
		box.cameraGO = manager.cameraGO;
		box.bowlGO = manager.bowlGO;
		box.panCakeManager = manager.gameObject;
		box.bowlMilk = Hidden("BowlMilk");
		box.liquidDrop = Hidden("LiquidDrop");
		// Wire runs after the fields set by hand, so only the still empty engine fields, the
		// markers, get new objects.
		Wire(box);
		box.camForMilkbox.localPosition = new Vector3(1, 1, 1);
		box.measuringToolReturnPos.localPosition = new Vector3(2, 2, 2);
		box.bowlForMilk.localPosition = new Vector3(0, -2, 0);
		box.milkAnim.localPosition = new Vector3(0, 1, 0);
		box.milkAnim.localEulerAngles = new Vector3(0, 0, 90);
		// Within 2.5 s the camera, measuring tool, bowl and box reach their markers.
		Engine.Run(2.5f);
		Near(new Vector3(1, 1, 1), manager.cameraGO.transform.localPosition);
		Near(new Vector3(2, 2, 2), box.measuringTool.transform.localPosition);
		Near(new Vector3(0, -2, 0), manager.bowlGO.transform.localPosition);
		Near(new Vector3(3, 0, 0), box.transform.localPosition);

		// The first tap opens the cap.
		Press(box.gameObject);
		// The tap starts the cap tween, and the cap object is destroyed within 1.6 s.
		Release();
		Assert.True(box.tweenOfCap.enabled);
		Engine.Run(1.6f);
		Assert.True(box.capMilkbox == null);

		// Drag the box onto the bowl: it pours.
		Press(box.gameObject);
		// The drag ends at (640, 360), the point this test uses to land the box over the collider
		// at the origin.
		MoveTo(640, 360);
		Release();
		Assert.False(box.milkBoxCollider.activeSelf);
		Engine.Run(3.3f);
		// By 3.3 s the box has turned to the milk animation angle and is pouring.
		Near(new Vector3(0, 0, 90), box.transform.localEulerAngles);
		Assert.True(box.liquidDrop.activeSelf && box.bowlMilk.activeSelf && sound._liquidTransferSound.isPlaying);
		Engine.Run(5.6f);
		// 5.6 s later the pour has stopped, the box animation is playing and the box is back at
		// (3, 0, 0).
		Assert.Equal("Take 0010", box._animations.playing);
		Assert.False(box.liquidDrop.activeSelf || sound._liquidTransferSound.isPlaying);
		Near(new Vector3(3, 0, 0), box.transform.localPosition);

		// The manager's CamFryingPan: the camera turns to the marker, the eggs show.
		Engine.Run(2.2f);
		Near(new Vector3(4, 5, 6), manager.cameraGO.transform.localPosition);
		Near(new Vector3(30, 45, 0), manager.cameraGO.transform.localEulerAngles);
		Near(new Vector3(0, -1, 0), manager.bowlGO.transform.localPosition);
		Assert.False(manager.weightMachine.activeSelf);
		Assert.True(manager.egg1.activeSelf && manager.egg2.activeSelf);
		// A second later the milk box is hidden.
		Engine.Run(1f);
		Assert.False(box.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheBatterIsPouredIntoThePanAndTheKnobWorks()
	{
		PanCake_Manager manager = Manager();
		PanCake_Bowl bowl = Add<PanCake_Bowl>("Bowl");
		// The bowl's collider starts disabled, so the bowl cannot be dragged until the mixer step
		// hands on.
		bowl._boxCollider = Box(bowl.gameObject, new Vector3(3, 0, 0));
		bowl._boxCollider.enabled = false;
		bowl.returningPos = new Vector3(3, 0, 0);
		PanCakeFryingPan pan = Add<PanCakeFryingPan>("FryingPan");
		// The pan's tagged collider at the origin is the drop target for the bowl.
		pan.tag = "PanCakeBowl";
		Box(pan.gameObject, Vector3.zero);
		// The pan is hidden until CanTransferMixture shows it.
		pan.gameObject.SetActive(false);
		pan._panCakeStoveIgnitor = Add<PanCake_StoveIgnitor>("Knob");
		pan.cameraGO = manager.cameraGO;
		// Wire returns its argument, so the stove marker can be set in the same statement.
		Wire(pan).stovePos.localPosition = new Vector3(1, 2, 3);
		pan.stovePos.localEulerAngles = new Vector3(20, 60, 0);
		bowl.panCakePan = pan.gameObject;
		bowl.cameraGO = pan.cameraGO;
		bowl.liquidDropping = Hidden("LiquidDropping");
		bowl.cakeMixtureBakingPan = Hidden("MixtureInPan");
		Wire(bowl).camPosForTransferToPastryBag.localPosition = new Vector3(7, 7, 7);
		Engine.Frame();

		// The mixer hands on: the bowl may be poured and the pan shows.
		bowl.SendMessage("CanTransferMixture");
		Assert.True(bowl._boxCollider.enabled && pan.gameObject.activeSelf);
		Engine.Run(0.6f);

		// Dragged not below y -0.335; a release away from the pan returns the bowl.
		Press(bowl.gameObject);
		// The assertion puts 216 px right of 640 at x 3, i.e. 72 px per unit. 504 gives y
		// (504-360)/72 = 2, and 288 gives y -1, below the limit, so that move is not taken and the
		// bowl stays at y 2.
		MoveTo(856, 504);
		MoveTo(856, 288);
		Near(new Vector3(3, 2, 0), bowl.transform.position);
		Release();
		Engine.Run(0.6f);
		Near(new Vector3(3, 0, 0), bowl.transform.position);

		// Onto the pan: it pours.
		Press(bowl.gameObject);
		MoveTo(640, 360);
		Release();
		// A drop over the pan disables the bowl's collider during the pour.
		Assert.False(bowl._boxCollider.enabled);
		// By 3.6 s the camera is at the transfer marker and the bowl is tilted 56 degrees. The
		// falling liquid and the pan mixture are both showing.
		Engine.Run(3.6f);
		Near(new Vector3(7, 7, 7), pan.cameraGO.transform.localPosition);
		Assert.Equal(56f, bowl.transform.localEulerAngles.z, 2);
		Assert.True(bowl.liquidDropping.activeSelf && bowl.cakeMixtureBakingPan.activeSelf && sound._mixtureTransferSound.isPlaying);
		// Five seconds later the pour has ended, the bowl's mixture has shrunk to zero and the pan
		// is not yet controllable.
		Engine.Run(5f);
		Assert.False(sound._mixtureTransferSound.isPlaying);
		Assert.Equal("Take 0010", bowl._animations.playing);
		Near(Vector3.zero, bowl.cakeMixtureForTransfer.transform.localScale);
		Assert.False(pan.canControl);

		// The bowl returns; the pan takes the camera to the stove and hands on to the knob.
		Engine.Run(3.6f);
		// Another 3.6 s brings the bowl back and hands control to the pan and the knob.
		Near(new Vector3(3, 0, 0), bowl.transform.localPosition);
		Assert.False(bowl.liquidDropping.activeSelf);
		Assert.True(pan.canControl && pan._panCakeStoveIgnitor.canControl);
		Near(new Vector3(1, 2, 3), pan.cameraGO.transform.localPosition);
		Near(new Vector3(20, 60, 0), pan.cameraGO.transform.localEulerAngles);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ThePancakeIsFriedAndPlated()
	{
		PanCake_Manager manager = Manager();
		// Everything the plating step must show starts hidden, and the pancake's rotation tween is
		// disabled.
		manager.fryingPanBaked.SetActive(false);
		manager.plateToEnable.SetActive(false);
		manager.panCake2.SetActive(false);
		manager.creamSidebar.SetActive(false);
		manager._tweenRotOfPanCake.enabled = false;
		manager.afterBakedFryingPan.localPosition = new Vector3(1, 1, 1);
		manager.afterBakedCam.localPosition = new Vector3(2, 2, 2);
		// These are the size and center the pan's collider must take after baking.
		manager.colliderValueAfterBaked.size = new Vector3(4, 1, 4);
		manager.colliderValueAfterBaked.center = new Vector3(0, 0.5f, 0);
		PanCake_StoveIgnitor knob = Add<PanCake_StoveIgnitor>("Knob");
		Box(knob.gameObject, new Vector3(2, 2, 0));
		// canControl is set by hand, standing for the hand-on from the batter step.
		knob.canControl = true;
		knob.fireFlameGO = Hidden("Flame");
		knob.manager = manager.gameObject;
		PanCakeFryingPan pan = Wire(Add<PanCakeFryingPan>("FryingPan"));
		pan.panCake.SetActive(false);
		knob.panCakePanGO = pan.gameObject;
		// The pan's stove marker is at (0, 3, 0), where the pan must land.
		Wire(knob).panPosOnStove.localPosition = new Vector3(0, 3, 0);
		Engine.Frame();

		// Tap: flame, knob on, the pan onto the stove, the pancake shows.
		Press(knob.gameObject);
		Release();
		// The tap lights the flame, plays the stove sound and switches the knob material to the on
		// texture.
		Assert.True(knob.fireFlameGO.activeSelf && sound._stoveOn.isPlaying);
		Assert.Same(knob.texButtonOn, knob.mat.GetTexture("_MainTex"));
		Engine.Run(3.5f);
		Near(new Vector3(0, 3, 0), pan.transform.localPosition);
		Assert.True(pan.panCake.activeSelf);

		// Too early, a second tap does nothing; 5 s after the pan lands it ends the frying.
		Press(knob.gameObject);
		Release();
		Assert.Same(knob.texButtonOn, knob.mat.GetTexture("_MainTex"));
		// After 4 s more, 7.5 s after the first tap, the same tap turns the knob off.
		Engine.Run(4f);
		Press(knob.gameObject);
		Release();
		Assert.Same(knob.texButtonOff, knob.mat.GetTexture("_MainTex"));
		Assert.False(knob.fireFlameGO.activeSelf || sound._stoveOn.isPlaying);

		// The manager plates the pancake.
		Assert.Equal(PanCake_Manager.CakeGameState.Baking, manager._cakeGameState);
		// Within 3.1 s the manager moves the baked pan and the camera, swaps the pan for the
		// plate, copies the collider's size and center, and moves the state to CreamTopping.
		Engine.Run(3.1f);
		Near(new Vector3(1, 1, 1), manager.fryingPanBaked.transform.localPosition);
		Near(new Vector3(2, 2, 2), manager.cameraGO.transform.localPosition);
		Assert.False(manager.fryingPanToDisable.activeSelf);
		Assert.True(manager.plateToEnable.activeSelf && manager.panCake2.activeSelf && manager._tweenRotOfPanCake.enabled);
		Near(new Vector3(4, 1, 4), manager.boxColliderOfPan.size);
		Near(new Vector3(0, 0.5f, 0), manager.boxColliderOfPan.center);
		Assert.True(manager.creamSidebar.activeSelf);
		Assert.Equal(PanCake_Manager.CakeGameState.CreamTopping, manager._cakeGameState);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASyrupIsPouredOverThePancake()
	{
		PanCake_Manager manager = Manager();
		manager.doneButton.SetActive(false);
		// The pancake carries the drop tag and a size 2 box at the origin.
		GameObject pancake = new GameObject("PanCake") { tag = "PanCakeBowl" };
		Box(pancake, Vector3.zero, 2f);
		PanCake_LiquidTopping liquid = Add<PanCake_LiquidTopping>("Toppings");
		liquid._panCakeManager = manager;
		// Three syrups, all hidden. The loop below checks that ObjectPointerDown(i) shows topping
		// i.
		liquid.toppings = new[] { Hidden("Syrup0"), Hidden("Syrup1"), Hidden("Syrup2") };
		GameObject brush = Hidden("MoveableBrush");
		CupCake_CupCakeMoveable moveable = brush.AddComponent<CupCake_CupCakeMoveable>();
		moveable.maskBrush = new[] { Hidden("Brush0"), Hidden("Brush1"), Hidden("Brush2") };
		PanCake_RayCastTopping ray = brush.AddComponent<PanCake_RayCastTopping>();
		ray.camera = Camera.main;
		ray._panCakeLiquidTopping = liquid;
		PanCake_ToppingCanvas item = Add<PanCake_ToppingCanvas>("SyrupItem");
		Image image = item.gameObject.AddComponent<Image>();
		item.keyToCheck = "PanCakeLiquid2";
		// The key is stored true, so the item starts unlocked with its video icon hidden.
		MyUtils.SetBool(item.keyToCheck, true);
		item.videoIcon = new GameObject("VideoIcon");
		item.moveableMaskBrush = brush;
		item._cupCake_CupCakeMoveable = moveable;
		item._panCakeRayCastTopping = ray;
		Engine.Frame();
		Assert.False(item.videoIcon.activeSelf);

		// Released away from the pancake: the brush hides, nothing is poured.
		Press(100, 100);
		item.ObjectPointerDown(1);
		Assert.True(brush.activeSelf && !image.enabled && sound._sideBarItemSelectSound.isPlaying);
		Engine.Run(0.6f);
		Assert.True(moveable.maskBrush[1].activeSelf);
		// A release at that same point hides the brush and its mask and plays the end sound.
		Release();
		item.ObjectPointerUp();
		Assert.False(brush.activeSelf || moveable.maskBrush[1].activeSelf || liquid.toppings[1].activeSelf);
		Assert.True(image.enabled && sound._toolEndSound.isPlaying);
		// Moved off the pancake and released over nothing: nothing is poured.
		item.ObjectPointerDown(1);
		// Passing over the pancake does not count; only the point of release does.
		MoveTo(640, 360);
		MoveTo(100, 100);
		item.ObjectPointerUp();
		Assert.False(brush.activeSelf || liquid.toppings[1].activeSelf);

		// Released over the pancake: only that syrup shows, and the first shows the done button.
		for (int i = 1; i <= 2; i++)
		{
			Press(100, 100);
			item.ObjectPointerDown(i);
			MoveTo(640, 360);
			Release();
			item.ObjectPointerUp();
			// Only topping i shows, so a later syrup replaces the earlier one.
			Assert.Equal(new[] { false, i == 1, i == 2 }, System.Array.ConvertAll(liquid.toppings, t => t.activeSelf));
			Assert.True(manager.doneButton.activeSelf && sound._doneEffect.isPlaying);
			// After a pour that lands, the brush hides within 1.1 s.
			Engine.Run(1.1f);
			Assert.False(brush.activeSelf);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheEndShowsAnAdAndThePopup()
	{
		InterstitialAd.FillNextLoad();
		// The ads controller is added, and a load filled, so the end has an interstitial to show.
		Add<AdsController>("AdsController");
		PanCake_Manager manager = Manager();
		manager._tweenRotOfCamera.enabled = false;
		manager.donePopup.SetActive(false);
		manager.character.SetActive(false);
		manager.firework.SetActive(false);
		Engine.Frame();

		// GamePlayEnd at once stops the pancake spin, hides the done and state buttons and plays
		// the good job sound.
		manager.GamePlayEnd();
		Assert.False(manager._tweenRotOfPanCake.enabled || manager.doneButton.activeSelf || manager.previousStateBtn.activeSelf || manager.forwardStateBtn.activeSelf);
		Assert.True(sound._goodJob.isPlaying);
		Engine.Run(1.1f);
		Assert.True(manager.character.activeSelf && manager.firework.activeSelf);
		// By 3.1 s the camera anchor, the camera and the cream sidebar have moved and the camera
		// rotation has started. The popup is still hidden.
		Engine.Run(2f);
		Near(new Vector3(9.25f, 2.53f, -0.08f), manager.anchorCamera.transform.localPosition);
		Near(new Vector3(60, 0, 0), manager.anchorCamera.transform.localEulerAngles);
		Near(new Vector3(0, -1.2f, 0.86f), manager.cameraGO.transform.localPosition);
		Near(new Vector3(300, 0, 0), manager.creamSidebar.transform.localPosition);
		Assert.True(manager._tweenRotOfCamera.enabled);
		Assert.False(manager.donePopup.activeSelf);
		// Between 3.1 s and 12.1 s the interstitial shows once, the Flurry session ends and the
		// popup appears.
		Engine.Run(9f);
		Assert.Equal(1, InterstitialAd.shows);
		Assert.Equal(1, FlurryAgent.Instance.sessionsEnded);
		Assert.True(manager.donePopup.activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
