/*
 * Walks the cupcake scene through eight steps, D1 to D8. Each test first calls Scene, which turns
 * sound effects on, stores the sound controller in a field that later asserts read, and wires a
 * manager. Each test then adds and links only the components its step needs, hides objects that
 * must start hidden, and drives pointer input and engine time before checking positions, textures,
 * states and sounds. Near compares vectors within 1e-3. Hidden, Over, Bag and Drag build
 * placeholders, aim the pointer, set up the pastry bag and make vertical drags.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class CupCakeTests : GameTest
{
	/// <summary>
	/// Set by Scene; every sound assert depends on Scene having run earlier in the same test.
	/// </summary>
	SoundController sound;

	/// <summary>The manager of the cupcake scene with its objects, sound effects on.</summary>
	CupCake_Manager Scene()
	{
		MyUtils.SetBool(MyConstants.SFX_KEY_SOUND, true);
		sound = Sound();
		MainCamera();
		return Wire(Add<CupCake_Manager>("CupCake_Manager"));
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// The length of the difference must be under 1e-3, and the failure message prints both
		// vectors.
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	static GameObject[] Hidden(int n)
	{
		// Makes n distinct inactive objects named item0, item1 and so on, so a test can tell which
		// one was switched on.
		return Enumerable.Range(0, n).Select(i => { GameObject g = new GameObject("item" + i); g.SetActive(false); return g; }).ToArray();
	}

	static void Over(GameObject go)
	{
		// Projects the object's world position to the screen and moves the pointer there.
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		MoveTo(p.x, p.y);
	}

	[Fact]
	public void D1_SugarIsPouredThenTheCameraGoesToThePan()
	{
		CupCake_Manager m = Scene();
		// Each camera marker gets a distinct position or rotation, so each camera check shows
		// which marker was copied.
		m.camSugarBox.localPosition = new Vector3(1, 2, 3);
		m.camFryingPan.localPosition = new Vector3(4, 5, 6);
		m.camFryingPan.localRotation = Quaternion.Euler(30, 45, 0);
		m.posBowlForButter.localPosition = new Vector3(7, 8, 9);
		// The sugar component is added to the manager's own sugar box object, so the manager's
		// hiding and showing acts on the box under test.
		CupCake_SugarPowder box = Wire(m.sugarBox.AddComponent<CupCake_SugarPowder>());
		box._cupCakeManager = m;
		Box(box.gameObject, Vector3.zero);
		foreach (GameObject g in new[] { m.sugarBox, m.egg1, m.egg2 }) g.SetActive(false);
		// The box must still be hidden at 0.9 s and shown by 1.1 s, with the camera at the sugar
		// box marker.
		Engine.Run(0.9f);
		Assert.False(m.sugarBox.activeSelf);
		Engine.Run(0.2f);
		Assert.True(m.sugarBox.activeSelf);
		Near(new Vector3(1, 2, 3), m.cameraGO.transform.localPosition);

		// A short pour, then the box is set upright.
		Press(box.gameObject);
		// Held for 0.6 s, the box tilts to 310 degrees about z, with particles and the sugar sound
		// running.
		Engine.Run(0.6f);
		Near(new Vector3(0, 180, 310), box.transform.localEulerAngles);
		Assert.True(box._particle.isPlaying && sound._sugarDrop.isPlaying);
		Release();
		Engine.Run(0.5f);
		Near(new Vector3(0, 180, 0), box.transform.localEulerAngles);
		Assert.False(box._particle.isPlaying || sound._sugarDrop.isPlaying);
		// The short pour leaves between 10 and 20 ticks counted.
		Assert.InRange(box.count, 10, 20);

		// The ticks add up: past 100 the box leaves and the camera turns to the pan's marker.
		Press(box.gameObject);
		// 2.5 s more of pouring pushes the count past 100; after 3 s the box and the scale are
		// gone, the sugar has grown, and the camera, the bowl and the eggs have moved on.
		Engine.Run(2.5f);
		Release();
		Engine.Run(3f);
		Assert.False(m.sugarBox.activeSelf || m.weightMachine.activeSelf);
		Assert.True(box.sugarPowderBowl.transform.localScale.y > 1.1f);
		Near(new Vector3(4, 5, 6), m.cameraGO.transform.localPosition);
		Near(new Vector3(30, 45, 0), m.cameraGO.transform.localEulerAngles);
		Near(new Vector3(7, 8, 9), m.bowlGO.transform.localPosition);
		Assert.True(m.egg1.activeSelf && m.egg2.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void D2_TheWhiskBeatsTheBatterThenTheBagComes()
	{
		Scene();
		CupCake_Bowl bowl = Add<CupCake_Bowl>("Bowl");
		bowl._boxCollider = Box(bowl.gameObject, new Vector3(5, 0, 0));
		// The bowl's collider starts disabled and must be enabled once the whisking ends.
		bowl._boxCollider.enabled = false;
		Wire(bowl).pastryBag.SetActive(false);
		CupCake_BowlManualMixer w = Add<CupCake_BowlManualMixer>("Whisk");
		w.bowl = bowl.gameObject;
		w.texForEggBeat = new[] { new Texture2D(), new Texture2D(), new Texture2D(), new Texture2D() };
		w.actualPos = new Vector3(0, 3, 0);
		Box(w.gameObject, w.actualPos);
		Wire(w).cakeMixtureForTransfer.SetActive(false);
		w.eggBeatPlane.SetActive(false);
		Engine.Frame();

		// The first press shows the first stage; a still pointer or a released one counts nothing.
		Press(w.gameObject);
		Assert.True(w.eggBeatPlane.activeSelf && !w.bowlPowder.activeSelf && !w.egg1.activeSelf);
		Assert.Same(w.texForEggBeat[0], w.matEggBeatPlane.mainTexture);
		Engine.Run(0.2f);
		// The pointer alternates between x 600 and x 620, so every move is real; 60 moves bring
		// texture 1.
		for (int i = 0; i < 60; i++) MoveTo(600 + i % 2 * 20, 300);
		Assert.Same(w.texForEggBeat[1], w.matEggBeatPlane.mainTexture);
		Release();
		// A move after the release adds nothing, and the count is expected to be 61.
		MoveTo(100, 100);
		Assert.Equal(61, w.mixCount);
		Press(w.gameObject);
		// Pressing again keeps the current stage and does not restart it.
		Assert.Same(w.texForEggBeat[1], w.matEggBeatPlane.mainTexture);
		// A hundred more moves reach texture 3, and forty more pass the 200 needed to finish.
		for (int i = 0; i < 100; i++) MoveTo(600 + i % 2 * 20, 300);
		Assert.Same(w.texForEggBeat[3], w.matEggBeatPlane.mainTexture);
		for (int i = 0; i < 40; i++) MoveTo(600 + i % 2 * 20, 300);
		Release();

		// After 200 the whisk leaves and the bowl may be poured: the bag comes.
		Engine.Run(3.2f);
		Assert.True(bowl.canTransferMixture && bowl._boxCollider.enabled && w.cakeMixtureForTransfer.activeSelf);
		Assert.False(w.gameObject.activeSelf || w.eggBeatPlane.activeSelf || sound._manualMixerSound.isPlaying);
		Assert.True(bowl.pastryBag.activeSelf);
		Near(new Vector3(7.761f, 0, 8.824f), bowl.pastryBag.transform.localPosition);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void D3_TheBatterFillsTheBagThenTheCupChoiceOpens()
	{
		CupCake_Manager m = Scene();
		m.camCupSelection.localPosition = new Vector3(1, 2, 3);
		m.camCupSelection.localRotation = Quaternion.Euler(20, 60, 0);
		CupCake_PastryBag bag = Wire(Add<CupCake_PastryBag>("PastryBag"));
		bag._cupCakeManager = m;
		// Box returns the collider, so this hides the bag's whole object at x 20.
		Box(bag.gameObject, new Vector3(20, 0, 8.824f)).gameObject.SetActive(false);
		CupCake_Bowl bowl = Add<CupCake_Bowl>("Bowl");
		bowl.returningPos = new Vector3(5, 0, 8.824f);
		bowl._boxCollider = Box(bowl.gameObject, bowl.returningPos);
		bowl.pastryBag = bag.gameObject;
		Wire(bowl).liquidDropping.SetActive(false);
		m.bakingTray.SetActive(false);
		m.cupSelectSideBar.SetActive(false);
		Engine.Frame();
		// The handover the whisk would make is called directly, with 1.2 s for the bowl to become
		// ready.
		bowl.CanTransferMixture();
		Engine.Run(1.2f);

		// Not below y -0.335; let go beside the bag, it comes back; dragged onto the bag, it pours.
		Press(bowl.gameObject);
		// A move to (900, 300) would go below the floor, so the bowl stays at returningPos.
		MoveTo(900, 300);
		Near(bowl.returningPos, bowl.transform.localPosition);
		// Let go at (900, 400), away from the bag, the bowl is expected back within 0.6 s.
		MoveTo(900, 400);
		Release();
		Engine.Run(0.6f);
		Near(bowl.returningPos, bowl.transform.localPosition);
		Press(bowl.gameObject);
		Over(bag.gameObject);
		Release();
		// On release over the bag, the bowl's world position is set to the bag's right away.
		Near(bag.transform.position, bowl.transform.position);
		// Pouring shows after 4 s; by 11.2 s it has stopped, the mixture is scaled to zero and the
		// bowl is back and has played its clip.
		Engine.Run(4f);
		Assert.True(bowl.liquidDropping.activeSelf && sound._mixtureTransferSound.isPlaying);
		Engine.Run(7.2f);
		Assert.False(bowl.liquidDropping.activeSelf || sound._mixtureTransferSound.isPlaying);
		Near(Vector3.zero, bowl.cakeMixtureForTransfer.transform.localScale);
		Near(bowl.returningPos, bowl.transform.localPosition);
		Assert.Equal("Take 0010", bowl._animations.playing);
		Assert.Equal("", bag._animation.playing);

		// 2 s after the fold: the tray and the cup sidebar, the camera at its marker.
		Assert.False(m.bakingTray.activeSelf);
		// The tray and the sidebar appear only after 3.1 s more, with the camera on the cup
		// selection marker.
		Engine.Run(3.1f);
		Assert.True(m.bakingTray.activeSelf && m.cupSelectSideBar.activeSelf);
		Near(new Vector3(1, 2, 3), m.cameraGO.transform.localPosition);
		Near(new Vector3(20, 60, 0), m.cameraGO.transform.localEulerAngles);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>The bag over its four cups, at heights apart, and the tray that takes over after.</summary>
	static CupCake_PastryBag Bag()
	{
		CupCake_PastryBag bag = Add<CupCake_PastryBag>("PastryBag");
		// Four plain cake objects, one per cup, so each fill can be checked by its own scale.
		bag.cake = Enumerable.Range(0, 4).Select(i => new GameObject("cake" + i)).ToArray();
		Box(Wire(bag).gameObject, new Vector3(0, 3, 0));
		Transform[] pos = { bag.cupPos1, bag.cupPos2, bag.cupPos3, bag.cupPos4 };
		// The cups sit at x -3, -1, 1 and 3, with y -0.2, -0.1, -0.2 and -0.1, so consecutive cups
		// differ in height.
		for (int i = 0; i < 4; i++) pos[i].localPosition = new Vector3(i * 2 - 3, -0.2f + i % 2 * 0.1f, 0);
		bag.cupTop.localPosition = new Vector3(0, 1, 0);
		return bag;
	}

	[Fact]
	public void D4_EachCupIsChosenThenTheBagGoesOverCupOne()
	{
		CupCake_Manager m = Scene();
		CupCake_PastryBag bag = Bag();
		m.pastryBag = bag.gameObject;
		m.camPastryBagToCup.localPosition = new Vector3(1, 2, 3);
		m.camPastryBagToCup.localRotation = Quaternion.Euler(40, 20, 0);
		CupCake_CupSelection item = Add<CupCake_CupSelection>("CupStyle");
		item.gameObject.AddComponent<Image>();
		// The key this item checks is stored true before Wire.
		item.keyToCheck = "CupCakeSelectCup2";
		MyUtils.SetBool(item.keyToCheck, true);
		CupCake_CupCakeMoveable mov = Add<CupCake_CupCakeMoveable>("Moveable");
		mov.maskBrush = Hidden(2);
		// The raycaster sits on the moving brush object and aims through the main camera.
		item._cupCakeRayCast = mov.gameObject.AddComponent<CupCake_RayCast>();
		item._cupCakeRayCast.camera = Camera.main;
		item._cupCake_CupCakeMoveable = mov;
		item.moveableMaskBrush = mov.gameObject;
		Wire(item);
		mov.gameObject.SetActive(false);
		GameObject tray = new GameObject("Tray");
		// The tray collider gives a release spot that is not a cup.
		Box(tray, new Vector3(0, 4, 5));
		CupCake_CupCakeSelect[] cups = Enumerable.Range(0, 4).Select(i => Add<CupCake_CupCakeSelect>("Cup" + i)).ToArray();
		for (int i = 0; i < 4; i++)
		{
			// The cups sit at x -3, -1, 1 and 3, each tagged CupCake, each with two hidden styles.
			Box(cups[i].gameObject, new Vector3(i * 2 - 3, -2, 5)).tag = "CupCake";
			cups[i].cups = Hidden(2);
			cups[i]._cupCakeManager = m;
		}
		Engine.Frame();
		// Picks a style, moves the pointer over the target, lets go, and waits 1.1 s.
		void Choose(int style, GameObject over)
		{
			item.ObjectPointerDown(style);
			Over(over);
			item.ObjectPointerUp();
			Engine.Run(1.1f);
		}

		// Let go beside the cups: the brush hides and no cup changes.
		Choose(1, tray);
		// Released over the tray, the brush hides and no style on any cup turns on.
		Assert.False(mov.gameObject.activeSelf || cups.Any(c => c.cups.Any(g => g.activeSelf)));
		// Moved off a cup and let go over nothing: that cup does not change.
		item.ObjectPointerDown(1);
		// The pointer passes over cup 0 but is released at (10, 10), away from every collider.
		Over(cups[0].gameObject);
		MoveTo(10, 10);
		item.ObjectPointerUp();
		Assert.False(mov.gameObject.activeSelf || cups[0].cups[1].activeSelf);
		// Choosing style 1 and then style 0 on cup 0 leaves only style 0 shown, so a later choice
		// replaces an earlier one.
		Choose(1, cups[0].gameObject);
		Choose(0, cups[0].gameObject);
		Assert.True(cups[0].cups[0].activeSelf && !cups[0].cups[1].activeSelf);
		Choose(1, cups[1].gameObject);
		Choose(1, cups[2].gameObject);
		// After three of the four cups, the sidebar is still at rest and the bag cannot fill.
		Engine.Run(1f);
		Near(Vector3.zero, m.cupSelectSideBar.transform.localPosition);
		Assert.False(bag.canFill);

		// The fourth cup: the sidebar slides out, the camera turns to its marker, the bag lowers over cup 1.
		Choose(1, cups[3].gameObject);
		// Choosing for the fourth cup ends the selection; within 2 s the sidebar is at x 300, the
		// camera is at its marker and the bag is over cup 1, ready to fill.
		Assert.True(cups[3].cups[1].activeSelf);
		Engine.Run(2f);
		Near(new Vector3(300, 0, 0), m.cupSelectSideBar.transform.localPosition);
		Near(new Vector3(1, 2, 3), m.cameraGO.transform.localPosition);
		Near(new Vector3(40, 20, 0), m.cameraGO.transform.localEulerAngles);
		Near(bag.cupPos1.localPosition, bag.transform.localPosition);
		Assert.True(bag.canFill);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void D5_TheBagFillsTheFourCupsThenTheTrayTakesOver()
	{
		Scene();
		CupCake_PastryBag bag = Bag();
		CupCake_BakingPan pan = Add<CupCake_BakingPan>("BakingTray");
		pan._boxCollider = Box(pan.gameObject, new Vector3(0, -5, 0));
		pan._boxCollider.enabled = false;
		pan._cakeOvenDoor = Add<CupCake_OvenDoor>("OvenDoor");
		bag.bakingTray = Wire(pan).gameObject;
		Engine.Frame();
		// The handover is sent by name as a message, and after 1.9 s the bag must be over cup 1.
		bag.SendMessage("GetControlByPastryBag");
		Engine.Run(1.9f);
		Near(bag.cupPos1.localPosition, bag.transform.localPosition);

		// A release stops the filling; the cup stays current until the bag passes y -0.016.
		Press(bag.gameObject);
		// A 0.3 s press followed by a release leaves the bag below y -0.016 with the count still
		// 0, and cake 0 has grown past 1.4.
		Engine.Run(0.3f);
		Release();
		Engine.Run(0.3f);
		Assert.True(bag.transform.localPosition.y < -0.016f && bag.count == 0 && bag.cake[0].transform.localScale.x > 1.4f);
		Transform[] pos = { bag.cupPos1, bag.cupPos2, bag.cupPos3, bag.cupPos4 };
		// Each cup: the bag must already be over it, a 1.2 s press fills it to 1.8, 1.5, 1.8, and
		// 1.9 s lets the bag move on.
		for (int i = 0; i < 4; i++)
		{
			if (i > 0) Near(pos[i].localPosition, bag.transform.localPosition);
			Press(bag.gameObject);
			Engine.Run(1.2f);
			Release();
			Near(new Vector3(1.8f, 1.5f, 1.8f), bag.cake[i].transform.localScale);
			Engine.Run(1.9f);
		}
		Assert.Equal(4, bag.count);
		// 1.6 s after the fourth cup, the tray's collider and the door are on and the bag is
		// hidden.
		Engine.Run(1.6f);
		Assert.True(pan._boxCollider.enabled && pan._cakeOvenDoor.canOperate && !bag.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	static void Drag(GameObject go, float dy)
	{
		Press(go);
		// Moves the pointer dy pixels vertically from where it is; a dy of 0 makes the drag a tap.
		MoveTo(Input.mousePosition.x, Input.mousePosition.y + dy);
		Release();
	}

	[Fact]
	public void D6_TheCupcakesAreBakedThenPlacedForTopping()
	{
		CupCake_Manager m = Scene();
		CupCake_BakingPan pan = Add<CupCake_BakingPan>("BakingTray");
		CupCake_OvenDoor door = Add<CupCake_OvenDoor>("OvenDoor");
		CupCake_OvenButton button = Wire(Add<CupCake_OvenButton>("OvenButton"));
		m.bakingTray = pan.gameObject;
		pan._boxCollider = Box(pan.gameObject, new Vector3(7.6f, -0.337f, 8.99f));
		pan._boxCollider.enabled = false;
		// One door serves both the tray and the button through a chained assignment.
		pan._cakeOvenDoor = button._cupCakeOvenDoor = door;
		pan._cupCakeManager = m;
		Wire(pan).bakingTray.SetActive(false);
		door._cakeBakingPan = pan;
		door._cakeOvenButton = button;
		// Two hidden placeholders stand for the baked cupcakes, so the check can require all of
		// them shown.
		door.cakeBakedOfBakingPan = Hidden(2);
		Wire(door);
		Box(door.gameObject, new Vector3(1.8f, 1.5f, 9.5f), 2f);
		Box(button.gameObject, new Vector3(4f, 2f, 9.5f));
		foreach (GameObject g in new[] { m.creamSidebar, m.previousStateBtn, m.forwardStateBtn }) g.SetActive(false);
		Engine.Frame();

		// Open the door, push the tray in, close the door, switch the oven on.
		pan.SendMessage("GetControl");
		// Opening the door shows the tray; by 2.2 s the door is at 85 degrees and the tray has
		// come out.
		Drag(door.gameObject, -30);
		Engine.Run(2.2f);
		Assert.True(pan.bakingTray.activeSelf);
		Assert.Equal(85f, door.transform.localEulerAngles.x, 2);
		Near(new Vector3(1.835f, -2.551f, 7.832f), pan.transform.localPosition);
		Drag(pan.gameObject, 30);
		Engine.Run(1.2f);
		Drag(door.gameObject, 0);
		Engine.Run(1.2f);
		// The button texture changes on release. After 3.3 s the light, the fan, the baked
		// cupcakes and the baking sound are on, and 11 s later the button is off again.
		Drag(button.gameObject, 0);
		Assert.Same(button.texButtonOn, button.mat.mainTexture);
		Engine.Run(3.3f);
		Assert.True(door.ovenLight.enabled && door.tweenRotFan.enabled && door.cakeBakedOfBakingPan.All(g => g.activeSelf) && sound._bakingSound.isPlaying);
		Engine.Run(11f);
		Assert.Same(button.texButtonOff, button.mat.mainTexture);

		// Open again, pull the tray out: it is placed in front and the cream step begins.
		Drag(door.gameObject, -30);
		Engine.Run(1.2f);
		Drag(pan.gameObject, -30);
		// Six seconds cover the pull-out, the door closing and the tray being placed at the front.
		// After that the state is CreamTopping and the tray component is removed from the object.
		Engine.Run(6f);
		Assert.Equal(0f, door.transform.localEulerAngles.x, 2);
		Assert.Equal(CupCake_Manager.CakeGameState.CreamTopping, m._cakeGameState);
		Assert.True(m.creamSidebar.activeSelf && m.previousStateBtn.activeSelf && m.forwardStateBtn.activeSelf);
		Near(new Vector3(9.17f, -0.351f, 0.02f), pan.transform.localPosition);
		Assert.Null(m.bakingTray.GetComponent<CupCake_BakingPan>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void D7_AToppingGoesOnACupcakeAndTheStepsFollow()
	{
		CupCake_Manager m = Scene();
		CupCake_ToppingSelection item = Add<CupCake_ToppingSelection>("Cream");
		item.gameObject.AddComponent<Image>();
		item.keyToCheck = "CupCakeToppingCream2";
		MyUtils.SetBool(item.keyToCheck, true);
		CupCake_CupCakeMoveable mov = Add<CupCake_CupCakeMoveable>("Moveable");
		mov.maskBrush = Hidden(3);
		item._cupCakeRayCast = mov.gameObject.AddComponent<CupCake_RayCastTopping>();
		item._cupCakeRayCast.camera = Camera.main;
		// Index 1 matches the hierarchy below: under AfterBaking, Base is child 0 and Top is child
		// 1.
		item._cupCakeRayCast.childIndex = 1;
		item._cupCake_CupCakeMoveable = mov;
		item.moveableMaskBrush = mov.gameObject;
		Wire(item);
		// The cupcake object needs the CupCake tag and a collider so that a release over it hits.
		GameObject cake = new GameObject("CupCake1") { tag = "CupCake" };
		Box(cake, new Vector3(2, -1, 5));
		Transform after = new GameObject("AfterBaking").transform;
		after.parent = cake.transform;
		new GameObject("Base").transform.parent = after;
		CupCake_Topping top = Add<CupCake_Topping>("Top");
		top.transform.parent = after;
		top.items = Hidden(3);
		foreach (GameObject g in new[] { m.fruitToppingSideBar, m.topDecorationSideBar, m.doneButton }) g.SetActive(false);
		Engine.Frame();
		// Moved off the cupcake and released over nothing: no topping, the brush hides.
		item.ObjectPointerDown(1);
		// The pointer passes over the cake and is released at (10, 10), away from every collider.
		Over(cake);
		MoveTo(10, 10);
		item.ObjectPointerUp();
		Assert.False(top.items[1].activeSelf || mov.gameObject.activeSelf);

		// Style 2 released over the cake shows only item 2 of the three.
		item.ObjectPointerDown(2);
		Over(cake);
		item.ObjectPointerUp();
		Assert.True(top.items[2].activeSelf && !top.items[0].activeSelf && !top.items[1].activeSelf);

		// Nothing moves while baking; then Cream, Fruit, TopDecoration (done button), and back.
		m.NextState();
		// NextState while baking must leave the state unchanged.
		Assert.Equal(CupCake_Manager.CakeGameState.Baking, m._cakeGameState);
		// After CakeBaked and 1.6 s, NextState is expected to move from cream to fruit; 1.1 s
		// later only the fruit sidebar is shown and at rest.
		m.CakeBaked();
		Engine.Run(1.6f);
		m.NextState();
		Engine.Run(1.1f);
		Assert.True(m.fruitToppingSideBar.activeSelf && !m.creamSidebar.activeSelf && !m.doneButton.activeSelf);
		Near(Vector3.zero, m.fruitToppingSideBar.transform.localPosition);
		m.NextState();
		Engine.Run(1.1f);
		// The second NextState follows the 1.1 s wait, reaches TopDecoration and shows the done
		// button.
		m.NextState();
		Assert.Equal(CupCake_Manager.CakeGameState.TopDecoration, m._cakeGameState);
		Assert.True(m.topDecorationSideBar.activeSelf && !m.fruitToppingSideBar.activeSelf && m.doneButton.activeSelf);
		// Going back re-shows the fruit sidebar within 1.1 s and plays the sidebar sound.
		m.PreviousState();
		Engine.Run(1.1f);
		Assert.True(m.fruitToppingSideBar.activeSelf && !m.topDecorationSideBar.activeSelf && sound._sideBarSound.isPlaying);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void D8_TheEndUnlocksThePancakeThenAnAdAndThePopup()
	{
		CupCake_Manager m = Scene();
		Add<AdsController>("AdsController");
		// The camera rotation starts off, so its later enabled check shows that the ending turned
		// it on.
		m._tweenRotOfCamera.enabled = false;
		foreach (GameObject g in new[] { m.character, m.firework, m.donePopup }) g.SetActive(false);
		Engine.Frame();
		// The ad is made ready with a finished result before the ending starts.
		Advertisement.MakeReady(ShowResult.Finished);
		// At once the good-job sound plays and the three buttons hide.
		m.GamePlayEnd();
		Assert.True(sound._goodJob.isPlaying);
		Assert.False(m.doneButton.activeSelf || m.previousStateBtn.activeSelf || m.forwardStateBtn.activeSelf);
		// At 1.1 s the character and the firework show, but the pancake flag is still false; by
		// 3.1 s it is true and the camera rotation is on.
		Engine.Run(1.1f);
		Assert.True(m.character.activeSelf && m.firework.activeSelf && !MyUtils.GetBool(MyConstants.PAN_CAKE));
		Engine.Run(2f);
		Assert.True(m._tweenRotOfCamera.enabled && MyUtils.GetBool(MyConstants.PAN_CAKE));
		Near(new Vector3(9.25f, 2.53f, -0.08f), m.anchorCamera.transform.localPosition);
		Assert.False(m.donePopup.activeSelf);
		// At 12.1 s exactly one ad has been shown, the popup is up and one session end has been
		// counted.
		Engine.Run(9f);
		Assert.Equal(new[] { "" }, Advertisement.shown);
		Assert.True(m.donePopup.activeSelf && FlurryAgent.Instance.sessionsEnded == 1);
		Assert.Empty(Engine.Errors);
	}
}
