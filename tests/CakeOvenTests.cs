/*
 * Walks the cake scene through its steps, one test per step. Each test adds only the components
 * that step needs, links their fields by hand and hides the objects that start hidden. It then
 * feeds pointer presses, moves and releases, and advances the engine by set numbers of seconds
 * before it checks positions, textures, active flags and playing sounds. The waits in Engine.Run
 * are what the later asserts depend on, so shortening one can make a check run before its movement
 * or delay has ended. Every test ends by requiring that the engine logged no errors.
 */
using UnityEngine;
using Xunit;

public class CakeOvenTests : GameTest
{
	[Fact]
	public void TheChocolateMeltsAndIsPouredIntoTheBowl()
	{
		// Sfx turns the effects setting on before the controller is fetched, and the isPlaying
		// checks further down read this controller's sources.
		SoundController sound = Sfx();
		MainCamera();
		Cake_FryingPan pan = Add<Cake_FryingPan>("FryingPan");
		Cake_WoodenSpoon spoon = Wire(Add<Cake_WoodenSpoon>("WoodenSpoon"));
		Cake_SpoonManualMixer mixer = Add<Cake_SpoonManualMixer>("SpoonMixer");
		Cake_StoveIgnitor knob = Add<Cake_StoveIgnitor>("StoveKnob");
		Cake_Bowl bowl = Wire(Add<Cake_Bowl>("Bowl"));
		// These links run from the pan to the spoon and the bowl, and the last stage checks the
		// full chocolate's scale and the bowl's position through them.
		pan.fullChocolate = spoon.fullChocolateGO;
		pan.cameraGO = bowl.cameraGO;
		pan.cakeBowlGO = bowl.gameObject;
		// Wire returns its argument, so the pan is wired and placed in one statement; it starts at
		// y 3, and lighting the stove is expected to bring it to y -0.273 with x and z unchanged.
		Wire(pan).transform.position = new Vector3(1.254f, 3f, 9.055f);
		spoon._cakeStoveIgnitor = knob;
		spoon.cakeSpoonManualMixture = mixer;
		// The assignment chain gives the mixer and the knob the spoon's own anchor object, so all
		// three share one transform.
		mixer.bowlItemAnchor = knob.spoonRefrence = spoon.spoonRefrence;
		knob.woodenSpoon = spoon.gameObject;
		knob.chocolateCube = spoon.chocolateCube;
		knob.fryingPanGO = pan.gameObject;
		knob._cakeFryingPan = pan;
		Wire(knob);
		// The colliders give Press something to hit; the knob's box is 0.5 wide, and the mixer
		// keeps the helper's default size.
		Box(knob.gameObject, new Vector3(3f, -2f, 9f), 0.5f);
		Box(mixer.gameObject, new Vector3(-4f, -3f, 9f));
		// The mixer starts disabled, and the test expects tapping the spoon to turn it on within
		// the 1.1 s wait after the tap.
		mixer.enabled = false;
		In(spoon.spoonRefrence, pan.gameObject, new Vector3(0f, 0.5f, 0f));
		// The spoon sits 0.07871 above the anchor, and the anchor sits 0.5 above the pan. The
		// small collider is what the spoon tap hits.
		In(spoon.gameObject, spoon.spoonRefrence, new Vector3(0f, 0.07871f, 0f), 0.002f);
		In(spoon.fullChocolateGO, pan.gameObject, Vector3.zero);
		// The cube starts at scale 0.3, and after stirring its x scale is expected to be 0 to
		// three decimals.
		spoon.chocolateCube.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		spoon.meltedChocolate = new GameObject[15];
		// Fifteen pieces at 24 degrees apart make one full ring (15 × 24 = 360) of radius 0.0105
		// in the pan. Piece 0 lands at (0, 0, -0.0105), the local spot the spoon is expected to
		// reach after the tap.
		for (int i = 0; i < 15; i++)
		{
			Cake_MeltingChoclate piece = Wire(Add<Cake_MeltingChoclate>("ChocolatePiece"));
			piece._cakeWoodenSpoon = spoon;
			(spoon.meltedChocolate[i] = piece.meltedChoclate).SetActive(false);
			// Each piece gets a 0.002 collider and becomes a child of the pan, so it moves with
			// the pan.
			In(piece.gameObject, pan.gameObject, Quaternion.AngleAxis(24 * i, Vector3.down) * new Vector3(0f, 0f, -0.0105f), 0.002f);
		}
		// Each of these is expected to become visible at some stage, or, for the pan, to be hidden
		// again at the end, so all start inactive.
		foreach (GameObject hidden in new[] { pan.gameObject, spoon.spoonRefrence, spoon.fullChocolateGO, knob.fireFlameGO, pan.bowlChocolate })
			hidden.SetActive(false);
		// One frame lets the components start before any input arrives.
		Engine.Frame();

		// Light the stove: the pan comes, the spoon appears and the cube sits on it.
		Press(knob.gameObject);
		Release();
		// The flame, the stove sound and the button texture change as soon as the pointer is
		// released, with no wait.
		Assert.True(knob.fireFlameGO.activeSelf && sound._stoveOn.isPlaying);
		Assert.Same(knob.texButtonOn, knob.mat.GetTexture("_MainTex"));
		// Four seconds cover the pan's move down to the stove and the cube being set on the spoon.
		Engine.Run(4f);
		Assert.Equal(new Vector3(1.254f, -0.273f, 9.055f), pan.transform.localPosition);
		Assert.Equal(Vector3.zero, spoon.spoonRefrence.transform.localPosition);
		Assert.Equal(spoon.transform.position, spoon.chocolateCube.transform.position);
		Assert.Same(spoon.transform, spoon.chocolateCube.transform.parent);

		// The knob stays on until all has melted.
		Press(knob.gameObject);
		Release();
		// A second tap while the chocolate is unmelted must leave the stove sound playing.
		Assert.True(sound._stoveOn.isPlaying);

		// Tap the spoon, then stir: every piece melts after 11-15 entries of the spoon.
		Press(spoon.gameObject);
		Release();
		// Within 1.1 s of the tap the spoon is expected to stand on piece 0's spot, with the mixer
		// enabled.
		Engine.Run(1.1f);
		Assert.True(mixer.enabled);
		Assert.Equal(new Vector3(0f, 0f, -0.0105f), spoon.transform.localPosition);
		// The stir circles are centred on the anchor's screen point with a radius of 100 pixels.
		Vector3 centre = Camera.main.WorldToScreenPoint(spoon.spoonRefrence.transform.position);
		Press(mixer.gameObject);
		// Steps 1 to 150 at 24 degrees make 3600 degrees, ten full turns of 15 steps, and the full
		// chocolate must still be hidden. Steps 151 to 226 bring the total to 15 turns plus one
		// step, after which it shows and the mixer is off again.
		Stir(centre, 1, 150, 24f);
		Assert.False(spoon.fullChocolateGO.activeSelf);
		Stir(centre, 151, 226, 24f);
		Release();
		Assert.True(spoon.fullChocolateGO.activeSelf && !mixer.enabled);
		Assert.All(spoon.meltedChocolate, m => Assert.False(m.activeSelf));
		Assert.Equal(0f, spoon.chocolateCube.transform.localScale.x, 3);
		// The anchor is expected to hide within 1.1 s of the last piece melting.
		Engine.Run(1.1f);
		Assert.False(spoon.spoonRefrence.activeSelf);

		// Switch the stove off: the chocolate is poured into the bowl, which gets control.
		Press(knob.gameObject);
		Release();
		// Switching off acts at once on release: the flame hides, the stove sound stops and the
		// off texture is set.
		Assert.True(!knob.fireFlameGO.activeSelf && !sound._stoveOn.isPlaying);
		Assert.Same(knob.texButtonOff, knob.mat.GetTexture("_MainTex"));
		// Thirteen seconds cover the whole pour. Afterwards the pan is hidden, the chocolate shows
		// in the bowl, the full chocolate is scaled to zero and the bowl has reached its place.
		Engine.Run(13f);
		Assert.True(pan.bowlChocolate.activeSelf && !pan.gameObject.activeSelf);
		Assert.Equal(Vector3.zero, spoon.fullChocolateGO.transform.localScale);
		Assert.Equal("Take 0010", pan._animations.playing);
		Assert.Equal(new Vector3(8.24f, -0.335f, 9.029f), bowl.transform.localPosition);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheEggsAreCrackedInTurn()
	{
		SoundController sound = Sfx();
		MainCamera();
		// The sieve is only a hidden placeholder here; the last egg is expected to switch it on.
		GameObject sieve = new GameObject("Collander");
		sieve.SetActive(false);
		// The eggs are built last-first so that the first egg's next object can be the second egg.
		Cake_Egg second = Egg(new Vector3(7.8f, -0.4f, 9f), new Vector3(8.1f, 0.2f, 9f), sieve);
		Cake_Egg first = Egg(new Vector3(7.4f, -0.4f, 9f), new Vector3(8.5f, 0.2f, 9f), second.gameObject);
		second.isLastEgg = true;
		// Only the first egg is made usable; the test expects the first egg to enable the second.
		first.canUse = true;
		Engine.Frame();

		// The second egg is not usable yet: dragging it does nothing.
		Press(second.gameObject);
		// The press is held for a second and then released, with 2 s more for any movement, yet
		// the second egg must stay where it was.
		Engine.Run(1f);
		Release();
		Engine.Run(2f);
		Assert.Equal(new Vector3(7.8f, -0.4f, 9f), second.transform.localPosition);

		// For each egg: a tap moves it to animPlayPos within 1.7 s with the break sound, and a
		// second tap is followed by the drop sound within 2.1 s and the yolk at its fixed local
		// spot.
		foreach (Cake_Egg egg in new[] { first, second })
		{
			Press(egg.gameObject);
			Engine.Frame();
			Release();
			Engine.Run(1.7f);
			Assert.Equal(egg.animPlayPos, egg.transform.localPosition);
			Assert.True(sound._eggBreakSound.isPlaying);
			Press(egg.gameObject);
			Release();
			Assert.Equal("", egg._animation.playing);
			Engine.Run(2.1f);
			Assert.True(sound._eggDropSound.isPlaying);
			Assert.Equal(new Vector3(0.05999f, 0.856f, -0.048f), egg.egg.transform.localPosition);
		}
		// canUse on the second egg was never set by the test, so this checks that the first egg
		// handed it on and that the last egg showed the sieve.
		Assert.True(second.canUse && sieve.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheFlourIsSievedIntoTheBowl()
	{
		SoundController sound = Sfx();
		MainCamera();
		Cake_Collander sieve = Wire(Add<Cake_Collander>("Collander"));
		// The collider starts the sieve at y 4, and within 1.6 s it is expected to come down to
		// actualPos and show the bowl powder.
		sieve.actualPos = new Vector3(8.2f, 1f, 9f);
		Box(sieve.gameObject, new Vector3(8.2f, 4f, 9f));
		Transform bowlPowder = sieve.bowlPowder.transform, sievePowder = sieve.collanderPowder.transform;
		// The powders start at 0.05 in the bowl and 0.2 in the sieve. Both totals below are
		// checked against their sum of 0.25, so powder only moves and none is lost.
		bowlPowder.localScale = new Vector3(1f, 0.05f, 1f);
		sievePowder.localScale = new Vector3(1f, 0.2f, 1f);
		sieve.bowlPowder.SetActive(false);
		sieve.manualMixture.SetActive(false);
		Engine.Run(1.6f);
		Assert.True(sieve.bowlPowder.activeSelf);
		Assert.Equal(sieve.actualPos, sieve.transform.localPosition);

		// Shaking right steps the sieve up to x 9; only the steps inside 7.9-8.45 pour.
		Press(sieve.gameObject);
		float x = Input.mousePosition.x;
		// Twenty-five one-pixel moves to the right take the sieve from x 8.2 to about 9. The bowl
		// gains only 0.005 to 0.008 over its 0.05.
		for (int i = 0; i < 25; i++) MoveTo(++x, 400);
		Assert.InRange(sieve.transform.localPosition.x, 8.99f, 9.06f);
		Assert.InRange(bowlPowder.localScale.y, 0.055f, 0.058f);
		Assert.Equal(0.25f, bowlPowder.localScale.y + sievePowder.localScale.y, 4);
		Assert.True(sound._collanderSound.isPlaying && sieve._particle.emitted > 0);

		// Released too soon, it goes back and stops following the pointer.
		Release();
		// After 0.4 s the sieve is back at actualPos, and moving the pointer 50 pixels left no
		// longer moves it.
		Engine.Run(0.4f);
		MoveTo(x - 50, 400);
		Assert.Equal(sieve.actualPos, sieve.transform.localPosition);
		Assert.False(sound._collanderSound.isPlaying);

		// Shaken to and fro until the bowl holds more than 0.14: the sieve lifts away and the whisk comes.
		Press(sieve.gameObject);
		// i / 5 % 2 flips the direction every five moves: moves 0–4 go left and moves 5–9 go
		// right, so the pointer shakes in short swings. The loop stops at 200 moves or once
		// fullyTransfered is set.
		for (int i = 0; i < 200 && !sieve.fullyTransfered; i++) MoveTo(x += i / 5 % 2 == 0 ? -1 : 1, 400);
		Release();
		// With the total held at 0.25, more than 0.14 in the bowl leaves less than 0.11 in the
		// sieve.
		Assert.True(bowlPowder.localScale.y > 0.14f);
		Assert.Equal(0.25f, bowlPowder.localScale.y + sievePowder.localScale.y, 4);
		// Within 1.4 s the whisk object shows and the done effect plays; the sieve is hidden by
		// 2.4 s.
		Engine.Run(1.4f);
		Assert.True(sieve.manualMixture.activeSelf && sound._doneEffect.isPlaying);
		Engine.Run(1f);
		Assert.False(sieve.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheWhiskBeatsTheBatterAndTheBowlMayBePoured()
	{
		SoundController sound = Sfx();
		MainCamera();
		Cake_Bowl bowl = Wire(Add<Cake_Bowl>("Bowl"));
		Cake_BowlManualMixer whisk = Add<Cake_BowlManualMixer>("Whisk");
		whisk._cakeBowl = bowl;
		whisk.cakeMixtureForTransfer = bowl.cakeMixtureForTransfer;
		// Four stage textures; the asserts below expect stage 1 after 60 counts, stage 2 after 110
		// and stage 3 at the end.
		whisk.texForEggBeat = new[] { new Texture2D(), new Texture2D(), new Texture2D(), new Texture2D() };
		whisk.actualPos = new Vector3(8.6f, 0.5f, 9f);
		Box(Wire(whisk).gameObject, new Vector3(8.6f, 3f, 9f));
		bowl.returningPos = new Vector3(8.24f, -0.335f, 9.029f);
		// The bowl's collider starts off so the bowl cannot be dragged; finishing the whisking is
		// expected to enable it.
		bowl._boxCollider.enabled = false;
		foreach (GameObject hidden in new[] { bowl.bakingPan, bowl.cakeMixtureForTransfer, whisk.eggBeatPlane })
			hidden.SetActive(false);
		// The whisk starts at y 3 and must reach actualPos within 1.1 s.
		Engine.Run(1.1f);
		Assert.Equal(whisk.actualPos, whisk.transform.localPosition);

		// The first press shows the beaten eggs instead of the ingredients.
		Press(whisk.gameObject);
		Assert.True(whisk.eggBeatPlane.activeSelf);
		Assert.All(new[] { whisk.bowlChocolate, whisk.bowlPowder, whisk.egg1, whisk.egg2 }, go => Assert.False(go.activeSelf));

		// Each frame the held pointer moves counts one; still frames and a released pointer count none.
		Vector3 centre = Camera.main.WorldToScreenPoint(whisk.bowlItemAnchor.transform.position);
		// Steps 1 to 59 at 10 degrees turn the pointer through 590 degrees. The mixer sound plays
		// while the pointer moves and stops on the next still frame.
		Stir(centre, 1, 59, 10f);
		Assert.True(sound._manualMixerSound.isPlaying);
		Engine.Frame();
		Assert.False(sound._manualMixerSound.isPlaying);
		Release();
		// These 11 steps come after the release, so mixCount must stay at 60.
		Stir(centre, 60, 70, 10f);
		Assert.Equal(60, whisk.mixCount);
		Assert.Same(whisk.texForEggBeat[1], whisk.matEggBeatPlane.GetTexture("_MainTex"));

		Press(whisk.gameObject);
		// Fifty held steps bring the count to 110, which is expected to show texture 2.
		Stir(centre, 71, 120, 10f);
		Assert.Same(whisk.texForEggBeat[2], whisk.matEggBeatPlane.GetTexture("_MainTex"));
		// These 140 held steps would reach 250, but the count is expected to stop at 201 with the
		// last texture.
		Stir(centre, 121, 260, 10f);
		Release();
		Assert.Equal(201, whisk.mixCount);
		Assert.Same(whisk.texForEggBeat[3], whisk.matEggBeatPlane.GetTexture("_MainTex"));

		// Done: the batter is in the bowl, the bowl may be dragged, the baking pan comes and the whisk goes.
		Engine.Run(2.1f);
		Assert.True(bowl.canTransferMixture && bowl._boxCollider.enabled && bowl.bakingPan.activeSelf);
		Assert.True(bowl.cakeMixtureForTransfer.activeSelf && !whisk.eggBeatPlane.activeSelf);
		Engine.Run(1.1f);
		Assert.Equal(new Vector3(7.609f, -0.337f, 8.99f), bowl.bakingPan.transform.localPosition);
		Assert.False(whisk.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheBatterIsPouredIntoTheBakingPan()
	{
		SoundController sound = Sfx();
		MainCamera();
		Cake_Bowl bowl = Add<Cake_Bowl>("Bowl");
		Cake_BakingPan pan = Add<Cake_BakingPan>("bakingPan");
		Cake_OvenDoor door = Wire(Add<Cake_OvenDoor>("OvenDoor"));
		// home serves both as the bowl's return position and as the centre of its collider, so one
		// value is used for both.
		Vector3 home = bowl.returningPos = new Vector3(8.24f, -0.335f, 9.029f);
		(bowl._boxCollider = Box(bowl.gameObject, home, 0.5f)).enabled = false;
		bowl.bakingPan = pan.gameObject;
		Wire(bowl);
		// The pan's collider starts at y -3.
		pan._boxCollider = Box(pan.gameObject, new Vector3(7.609f, -3f, 8.99f), 0.5f);
		pan._cakeOvenDoor = door;
		Wire(pan);
		foreach (GameObject hidden in new[] { pan.gameObject, bowl.liquidDropping, bowl.cakeMixtureBakingPan })
			hidden.SetActive(false);
		Engine.Frame();
		// The handover the whisk would make is called directly, with 1.2 s for the bowl to become
		// ready.
		bowl.CanTransferMixture();
		Engine.Run(1.2f);

		// Dragged, the bowl follows the pointer but not below y -0.335; released elsewhere, it goes back.
		Vector3 at = Camera.main.WorldToScreenPoint(home);
		Press(bowl.gameObject);
		// A move 100 pixels down and 20 pixels left leaves the bowl exactly at home, so the whole
		// move below the floor is ignored, not just its y part.
		MoveTo(at.x - 20, at.y - 100);
		Assert.Equal(home, bowl.transform.position);
		MoveTo(at.x + 10, at.y + 72);
		// 72 pixels up and 10 right give 1 unit up and 10/72 of a unit right, so at this depth the
		// camera maps 72 pixels to one world unit.
		Assert.Equal(home + new Vector3(10 / 72f, 1f, 0f), bowl.transform.position);
		Release();
		// Released away from the pan, the bowl is expected back at home within 0.6 s.
		Engine.Run(0.6f);
		Assert.Equal(home, bowl.transform.position);

		// Onto the pan: it pours.
		Press(bowl.gameObject);
		at = Camera.main.WorldToScreenPoint(new Vector3(7.7f, -0.2f, 9f));
		MoveTo(at.x, at.y);
		Release();
		// Both flags drop at the moment of release, so the bowl cannot be picked up again during
		// the pour.
		Assert.False(bowl.canTransferMixture || bowl._boxCollider.enabled);
		// After 3.5 s the bowl is tilted 56 degrees and pouring, with the mixture shown in the pan
		// and the transfer sound playing.
		Engine.Run(3.5f);
		Assert.Equal(56f, bowl.transform.localEulerAngles.z, 2);
		Assert.True(bowl.liquidDropping.activeSelf && bowl.cakeMixtureBakingPan.activeSelf && sound._mixtureTransferSound.isPlaying);
		// By 10.6 s in total the bowl is empty, played its clip, returned home level and stopped
		// pouring.
		Engine.Run(7.1f);
		Assert.Equal(Vector3.zero, bowl.cakeMixtureForTransfer.transform.localScale);
		Assert.Equal("Take 0010", bowl._animations.playing);
		Assert.False(bowl.liquidDropping.activeSelf || sound._mixtureTransferSound.isPlaying);
		Assert.Equal(home, bowl.transform.localPosition);
		Assert.Equal(0f, bowl.transform.localEulerAngles.z, 2);

		// The pan has control and hands it to the oven door.
		Assert.True(pan._boxCollider.enabled && door.canOperate);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheBatterIsBakedAndDecoratingBegins()
	{
		// Sound is called without Sfx, so the effects setting is left as it is; this test checks
		// no sound.
		Sound();
		MainCamera();
		Cake_Manager manager = Wire(Add<Cake_Manager>("Cake_Manager"));
		Cake_OvenDoor door = Wire(Add<Cake_OvenDoor>("OvenDoor"));
		Cake_BakingPan pan = Wire(Add<Cake_BakingPan>("bakingPan"));
		Cake_OvenButton button = Wire(Add<Cake_OvenButton>("OvenButton"));
		manager.bakingPan = pan.gameObject;
		door._cakeBakingPan = pan;
		door._cakeOvenButton = button;
		pan._cakeOvenDoor = door;
		pan._cakeManager = manager;
		pan._boxCollider = Box(pan.gameObject, new Vector3(7.609f, -0.337f, 8.99f));
		pan._boxCollider.enabled = false;
		button._cakeOvenDoor = door;
		// The door's collider is 2 wide, much larger than the default given to the button.
		Box(door.gameObject, new Vector3(1.8f, 1.5f, 9.5f), 2f);
		Box(button.gameObject, new Vector3(4f, 2f, 9.5f));
		foreach (GameObject hidden in new[] { pan.bakingTray, door.cakeBakedOfBakingPan, manager.cakeParent, manager.maskingSidebar, manager.previousStateBtn, manager.forwardStateBtn })
			hidden.SetActive(false);
		Engine.Frame();

		// The batter is in: the bowl hands the pan control.
		pan.SendMessage("GetControl");
		// Dragging the door to the screen point (640, 300) opens it to 85 degrees within 1.2 s,
		// and the pan slides out during the next second.
		Press(door.gameObject);
		MoveTo(640, 300);
		Release();
		Engine.Run(1.2f);
		Assert.Equal(85f, door.transform.localEulerAngles.x, 2);
		Engine.Run(1f);
		Assert.Equal(new Vector3(1.835f, -2.551f, 7.832f), pan.transform.localPosition);

		// Push the pan in, close the door, start the oven.
		Press(pan.gameObject);
		// A 30-pixel drag up pushes the pan in to z 9.215.
		MoveTo(Input.mousePosition.x, Input.mousePosition.y + 30);
		Release();
		Engine.Run(1.2f);
		Assert.Equal(9.215f, pan.transform.localPosition.z, 3);
		// A tap on the door closes it to 0 degrees.
		Press(door.gameObject);
		Release();
		Engine.Run(1.2f);
		Assert.Equal(0f, door.transform.localEulerAngles.x, 2);
		Press(button.gameObject);
		Release();
		Assert.Same(button.texButtonOn, button.mat.GetTexture("_MainTex"));
		// After 3.3 s the light, the fan and the baked cake are on; 11 s later the light is off.
		Engine.Run(3.3f);
		Assert.True(door.ovenLight.enabled && door.tweenRotFan.enabled && door.cakeBakedOfBakingPan.activeSelf);
		Engine.Run(11f);
		Assert.False(door.ovenLight.enabled);

		// Open the door again and pull the pan out.
		Press(door.gameObject);
		// Dragging the door 30 pixels down opens it again, and dragging the pan 30 pixels down
		// pulls it out.
		MoveTo(Input.mousePosition.x, Input.mousePosition.y - 30);
		Release();
		Engine.Run(1.2f);
		Press(pan.gameObject);
		MoveTo(Input.mousePosition.x, Input.mousePosition.y - 30);
		Release();
		// Six seconds cover the pull-out and the closing of the door, after which the manager is
		// in Masking with its sidebar and forward button shown.
		Engine.Run(6f);
		Assert.Equal(0f, door.transform.localEulerAngles.x, 2);
		Assert.Equal(Cake_Manager.CakeGameState.Masking, manager._cakeGameState);
		Assert.True(manager.cakeParent.activeSelf && manager.maskingSidebar.activeSelf && manager.forwardStateBtn.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>The sound effects switched on, as the splash leaves them.</summary>
	static SoundController Sfx()
	{
		// The flag is stored before Sound runs, so the controller starts with effects on.
		MyUtils.SetBool(MyConstants.SFX_KEY_SOUND, true);
		return Sound();
	}

	/// <summary>Puts the object under the parent at that local position, with a box collider when a size is given.</summary>
	static void In(GameObject go, GameObject parent, Vector3 local, float size = 0f)
	{
		// The collider is added before the reparenting, and then the local position is set under
		// the new parent.
		if (size > 0) Box(go, Vector3.zero, size);
		go.transform.parent = parent.transform;
		go.transform.localPosition = local;
	}

	/// <summary>Moves the held pointer round the centre, one step of that many degrees a frame.</summary>
	static void Stir(Vector3 centre, int from, int to, float step)
	{
		// Step i sits at i × step degrees on a 100-pixel circle around centre; with a step of 24,
		// fifteen steps make one turn. from and to are both included.
		for (int i = from; i <= to; i++)
			MoveTo(centre.x + 100 * (float)System.Math.Cos(i * step * Mathf.Deg2Rad), centre.y + 100 * (float)System.Math.Sin(i * step * Mathf.Deg2Rad));
	}

	/// <summary>An egg on the table that cracks at animPlayPos and hands on to next.</summary>
	static Cake_Egg Egg(Vector3 position, Vector3 animPlayPos, GameObject next)
	{
		// Each egg gets a 0.3 collider at its table position so Press can hit it.
		Cake_Egg egg = Wire(Add<Cake_Egg>("Egg"));
		Box(egg.gameObject, position, 0.3f);
		egg.animPlayPos = animPlayPos;
		egg.nextGO = next;
		return egg;
	}
}
