using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CakeDecorationTests : GameTest
{
	// The decorating scene: the cake "CakeParent" at the centre of the screen (640 ± 144 px) on a
	// table behind it, the manager, RayCastToCake and the turning rig; baked and stepped on.
	static Cake_Manager Cake(int steps)
	{
		// Sound effects are stored as on before anything is built; later asserts check isPlaying
		// on the SoundController's clips.
		Sound();
		MyUtils.SetBool(MyConstants.SFX_KEY_SOUND, true);
		Add<AdsController>("AdsController");
		Camera cam = MainCamera();
		Box(new GameObject("Table"), new Vector3(0, 0, 30), 40);
		Cake_Manager m = Wire(Add<Cake_Manager>("Cake_Manager"));
		m.cakeParent.name = "CakeParent";
		Box(m.cakeParent, Vector3.zero, 4);
		RayCastToCake ray = Wire(m.rayCastToCakeGO.AddComponent<RayCastToCake>());
		ray.camera = cam;
		ray._cakeManager = m;
		ray._cakeAndCameraRotate = m.cameraRotate.AddComponent<CakeAndCameraRotate>();
		ray._cakeAndCameraRotate.cameraParent = m.cameraParent;
		// Parenting through the property keeps the camera's world position and makes it move with
		// the cameraParent rig.
		m.cameraGO.transform.parent = m.cameraParent.transform;
		m._tweenRotOfCamera.enabled = false;
		// Everything that later states reveal starts hidden, so each activeSelf assert shows what
		// a step switched on.
		foreach (GameObject g in new[] { m.cakeParent, m.rayCastToCakeGO, m.doneBtn, m.character, m.fireWorkGO, m.finalPopup, m.previousStateBtn, m.forwardStateBtn }.Concat(Bars(m)))
			g.SetActive(false);
		Engine.Frame();
		// Cake(-1) stops here, before CakeBaked, leaving the scene in the Baking state.
		if (steps < 0) return m;
		m.CakeBaked();
		Engine.Run(2.6f);
		// Baking lands on Masking, and each step moves one state on: Cake(2) ends in the state of
		// value 3 with Bars(m)[2], the upper-topping bar, shown, which is what the upper-topping
		// test needs.
		for (int i = 0; i < steps; i++)
		{
			m.NextState();
			Engine.Run(1.1f);
		}
		return m;
	}

	static GameObject[] Bars(Cake_Manager m)
	{
		// Listed in state order from Masking to TopDecoration, so Bars(m)[i] is the bar of state
		// value i + 1.
		return new[] { m.maskingSidebar, m.fruitToppingSideBar, m.upperToppingSideBar, m.sideToppingSideBar, m.topDecorationSideBar };
	}

	static GameObject[] Objects(int n, bool active)
	{
		// Named Item0, Item1 and so on, so a clone of one is called, for example, Item1(Clone).
		GameObject[] list = Enumerable.Range(0, n).Select(i => new GameObject("Item" + i)).ToArray();
		foreach (GameObject g in list) g.SetActive(active);
		return list;
	}

	// The object that follows the pointer, a child of the camera 10 units in front of it, hidden.
	static T Follower<T>() where T : MonoBehaviour, new()
	{
		T t = Add<T>("Moveable");
		// Parented first, then placed, so it sits at (0, 0, 10) under the camera wherever it was
		// made.
		t.transform.parent = Camera.main.transform;
		t.transform.localPosition = new Vector3(0, 0, 10);
		t.gameObject.SetActive(false);
		return t;
	}

	// A sidebar item with its image and video icon, unlocked or not.
	static T Item<T>(string key, bool unlocked) where T : MonoBehaviour, new()
	{
		T t = Add<T>(key);
		t.gameObject.AddComponent<Image>();
		// The stored flag under the item's key is what marks it unlocked; the same key goes into
		// keyToCheck below.
		MyUtils.SetBool(key, unlocked);
		foreach (string f in new[] { "keyToCheck", "videoIcon" })
			typeof(T).GetField(f).SetValue(t, f == "keyToCheck" ? key : new GameObject("VideoIcon"));
		return t;
	}

	static void Hold(float x, float y)
	{
		// No frame runs here; the item's pointer-down call comes before the next Engine.Frame.
		Engine.SetMouse(x, y);
		Engine.SetMouseButton(true);
	}

	static Image Img(Component c) { return c.GetComponent<Image>(); }

	[Fact]
	public void TheArrowsStepThroughTheDecoratingStates()
	{
		Cake_Manager m = Cake(-1);
		SoundController sound = Object.FindObjectOfType<SoundController>();
		// Before baking, the arrows change nothing: the state stays Baking and no sidebar or its
		// sound comes up.
		m.NextState();
		m.PreviousState();
		Engine.Run(1.1f);
		Assert.Equal(Cake_Manager.CakeGameState.Baking, m._cakeGameState);
		Assert.False(sound._sideBarSound.isPlaying || Bars(m).Any(b => b.activeSelf));

		m.CakeBaked();
		Engine.Run(2.6f);
		// Masking is the first decorating state, so stepping back from it stays there.
		m.PreviousState();
		Assert.Equal(Cake_Manager.CakeGameState.Masking, m._cakeGameState);
		for (int i = 1; i <= 4; i++)
		{
			m.NextState();
			Engine.Run(1.1f);
			// For example, at i = 1 the state is value 2 and only Bars(m)[1], the fruit bar, is
			// shown; at i = 4 it is TopDecoration, and only then is the done button shown.
			Assert.Equal((Cake_Manager.CakeGameState)(i + 1), m._cakeGameState);
			Assert.Equal(Bars(m).Select((b, j) => j == i).ToArray(), Bars(m).Select(b => b.activeSelf).ToArray());
			Assert.Equal(Vector3.zero, Bars(m)[i].transform.localPosition);
			Assert.Equal(i == 4, m.doneBtn.activeSelf);
		}
		Assert.True(sound._sideBarSound.isPlaying);
		// There is no state past TopDecoration, so this step leaves it where it is.
		m.NextState();
		Assert.Equal(Cake_Manager.CakeGameState.TopDecoration, m._cakeGameState);

		m.PreviousState();
		Engine.Run(1.1f);
		Assert.Equal(Cake_Manager.CakeGameState.SideTopping, m._cakeGameState);
		Assert.True(m.sideToppingSideBar.activeSelf && !m.topDecorationSideBar.activeSelf && !m.doneBtn.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AHeldBrushStampsMasksOnlyOverTheCake()
	{
		Cake_Manager m = Cake(0);
		Cake_MoveableMaskBrush brush = Follower<Cake_MoveableMaskBrush>();
		brush.maskBrush = Objects(2, false);
		MaskCursor cursor = brush.gameObject.AddComponent<MaskCursor>();
		cursor.maskObject = Objects(3, true);
		cursor.containerOfMask = new GameObject("Masks").transform;
		cursor._rayCastToCake = m.rayCastToCakeGO.GetComponent<RayCastToCake>();
		cursor._cakeManager = m;
		Cake_SidebarMaskBrush item = Item<Cake_SidebarMaskBrush>("CakeMaskBrush0", true);
		item.moveableMaskBrush = brush.gameObject;
		item.cakeCameraRotate = m.cameraRotate;
		item._maskCursor = cursor;
		item._cakeMoveableMaskBrush = brush;
		Engine.Frame();

		// Pressed on the sidebar, held over the table: the brush follows, nothing is stamped.
		Hold(1200, 360);
		// Item index 1 picks mask brush 1, which the next asserts expect to show and to stamp.
		item.ObjectPointerDown(1);
		MoveTo(1100, 300);
		// (1100, 300) lies 460 px right of and 60 px below the centre (640, 360); the brush sits
		// at those offsets divided by 72, so 72 px make one unit at its depth of 10.
		Assert.Equal(new Vector3(460 / 72f, -60 / 72f, 10), brush.transform.localPosition);
		Assert.False(m.cameraRotate.activeSelf || Img(item).enabled);
		Assert.Equal(0, cursor.containerOfMask.childCount);

		// Over the cake each move stamps a copy of mask 1 where the cursor is; holding still does not.
		MoveTo(600, 380);
		MoveTo(660, 400);
		Engine.Run(0.5f);
		Assert.True(brush.maskBrush[1].activeSelf);
		Assert.Equal(2, cursor.containerOfMask.childCount);
		Transform stamp = cursor.containerOfMask.GetChild(1);
		Assert.Equal("Item1(Clone)", stamp.name);
		// The last move, (660, 400), is 20 px right of and 40 px above the centre, giving (20/72,
		// 40/72) in the container.
		Assert.Equal(new Vector3(20 / 72f, 40 / 72f, 0), stamp.localPosition);

		item.ObjectPointerUp();
		Release();
		Assert.False(brush.gameObject.activeSelf || brush.maskBrush[1].activeSelf || cursor.canMask);
		Assert.True(m.cameraRotate.activeSelf && Img(item).enabled);
		Assert.True(Object.FindObjectOfType<SoundController>()._toolEndSound.isPlaying);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AFruitIsAddedToTheCake()
	{
		Cake_Manager m = Cake(1);
		Cake_FruitToppingDecoration item = Item<Cake_FruitToppingDecoration>("CakeFruit0", true);
		item.cakeCameraRotate = m.cameraRotate;
		item.fruitGO = new GameObject("Cherry");
		item.instantiateParent = m.cakeParent;
		Engine.Frame();

		item.ObjectPointerDown(0);
		// Pointer-down alone clones fruitGO under instantiateParent, so the copy gets
		// Instantiate's name Cherry(Clone).
		Transform fruit = m.cakeParent.transform.FindChild("Cherry(Clone)");
		Assert.True(fruit.gameObject.activeInHierarchy && !m.cameraRotate.activeSelf && !Img(item).enabled);
		Assert.Equal(Vector3.one * 0.1f, fruit.localScale);
		item.ObjectPointerUp();
		Assert.True(m.cameraRotate.activeSelf && Img(item).enabled);
		Assert.Empty(Engine.Errors);
	}

	// Press item i of a topping sidebar on the sidebar, drag it to (x, y) and release it there.
	static void Drop(System.Action<int> down, System.Action up, int i, float x, float y)
	{
		Hold(1200, 360);
		down(i);
		Engine.Frame();
		MoveTo(x, y);
		Engine.Run(0.5f);
		up();
		Release();
	}

	[Fact]
	public void AnUpperToppingReleasedOverTheCakeTexturesItsTop()
	{
		Cake_Manager m = Cake(2);
		Cake_UpperTextureTopping brush = Follower<Cake_UpperTextureTopping>();
		brush.maskBrush = Objects(2, false);
		Cake_TopTextureChange change = Add<Cake_TopTextureChange>("TopTexture");
		change.tex = new[] { new Texture2D(), new Texture2D() };
		change.mat = new Material();
		Cake_SidebarUpperTopping item = Item<Cake_SidebarUpperTopping>("CakeUpper1", true);
		item.moveableMaskBrush = brush.gameObject;
		item.cakeCameraRotate = m.cameraRotate;
		item._cakeTopTextureChange = change;
		item._rayCastToCake = m.rayCastToCakeGO.GetComponent<RayCastToCake>();
		item.toppingGO = Objects(1, false)[0];
		item._cakeUpperTextureTopping = brush;
		Engine.Frame();

		// Released beside the cake: nothing changes.
		Drop(item.ObjectPointerDown, item.ObjectPointerUp, 1, 1000, 360);
		Assert.False(item.toppingGO.activeSelf || brush.gameObject.activeSelf);
		Assert.Null(change.mat.GetTexture("_MainTex"));

		// (650, 350) is 10 px from the centre, over the cake; index 1 picks tex[1].
		Drop(item.ObjectPointerDown, item.ObjectPointerUp, 1, 650, 350);
		Assert.Same(change.tex[1], change.mat.GetTexture("_MainTex"));
		Assert.True(item.toppingGO.activeSelf && m.cameraRotate.activeSelf && Img(item).enabled);
		Assert.False(brush.gameObject.activeSelf || brush.maskBrush[1].activeSelf);
		Assert.True(Object.FindObjectOfType<SoundController>()._doneEffect.isPlaying);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASideToppingReleasedOverTheCakeTexturesItsSideUnlessLocked()
	{
		Cake_Manager m = Cake(3);
		Cake_UpperTextureTopping brush = Follower<Cake_UpperTextureTopping>();
		brush.maskBrush = Objects(3, false);
		Cake_SideToppingTextureChange change = Add<Cake_SideToppingTextureChange>("SideTexture");
		change.tex = new[] { new Texture2D(), new Texture2D(), new Texture2D() };
		change.mat = new Material();
		GameObject topping = Objects(1, false)[0];
		Cake_SidebarSideTopping[] items = { Item<Cake_SidebarSideTopping>("CakeSide1", true), Item<Cake_SidebarSideTopping>("CakeSide2", false) };
		foreach (Cake_SidebarSideTopping item in items)
		{
			item.moveableMaskBrush = brush.gameObject;
			item.cakeCameraRotate = m.cameraRotate;
			item._cakeSideToppingTextureChange = change;
			item._rayCastToCake = m.rayCastToCakeGO.GetComponent<RayCastToCake>();
			item.toppingGO = topping;
			item._cakeUpperTextureTopping = brush;
		}
		Engine.Frame();

		// The locked one asks for a video (none is ready) and its release over the cake changes nothing.
		Drop(items[1].ObjectPointerDown, items[1].ObjectPointerUp, 2, 650, 350);
		Assert.True(m.rayCastToCakeGO.GetComponent<RayCastToCake>().canChangeTex);
		Assert.Equal("VideoFailed", AdsController.videoResult);
		Assert.False(topping.activeSelf);
		Assert.Null(change.mat.GetTexture("_MainTex"));

		Drop(items[0].ObjectPointerDown, items[0].ObjectPointerUp, 1, 650, 350);
		Assert.Same(change.tex[1], change.mat.GetTexture("_MainTex"));
		Assert.True(topping.activeSelf && m.cameraRotate.activeSelf && Img(items[0]).enabled);
		// A failed video leaves the locked item's flag unset.
		Assert.False(brush.gameObject.activeSelf || MyUtils.GetBool("CakeSide2"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ADecorationReleasedOverTheCakeIsTheOnlyOneShown()
	{
		Cake_Manager m = Cake(4);
		Cake_UpperTextureTopping brush = Follower<Cake_UpperTextureTopping>();
		brush.maskBrush = Objects(3, false);
		Cake_Decoration decoration = Add<Cake_Decoration>("Decoration");
		decoration.decoration = Objects(3, true);
		decoration._cakeManager = m;
		Cake_TopDecoration item = Item<Cake_TopDecoration>("CakeDecoration2", true);
		item.moveableMaskBrush = brush.gameObject;
		item.cakeCameraRotate = m.cameraRotate;
		item._rayCastToCake = m.rayCastToCakeGO.GetComponent<RayCastToCake>();
		item._cakeUpperTextureTopping = brush;
		item._cakeDecoration = decoration;
		Engine.Frame();

		// (600, 330) is over the cake, and index 2 is the decoration kept shown.
		Drop(item.ObjectPointerDown, item.ObjectPointerUp, 2, 600, 330);
		Assert.Equal(new[] { false, false, true }, decoration.decoration.Select(d => d.activeSelf).ToArray());
		Assert.True(m.cameraRotate.activeSelf && !brush.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DraggingBesideTheCakeTurnsTheCameraParentButNotOverIt()
	{
		Cake_Manager m = Cake(0);
		CakeAndCameraRotate rotate = m.cameraRotate.GetComponent<CakeAndCameraRotate>();
		Transform view = m.cameraParent.transform;
		Press(900, 360);
		MoveTo(1000, 360);
		// A 100 px move to the right gives a yaw of 310°; a later 100 px move beside the cake
		// takes 50° more.
		Assert.Equal(310f, view.localEulerAngles.y, 3);

		// Over the cake the tools draw and the view stays.
		MoveTo(700, 360);
		MoveTo(600, 400);
		Assert.False(rotate.enabled);
		Assert.True(m.rayCastToCakeGO.GetComponent<RayCastToCake>().canDraw);
		Assert.Equal(310f, view.localEulerAngles.y, 3);

		// Back beside it, the turn goes on from there.
		MoveTo(1100, 360);
		// Only the 1100 to 1200 move turns: the jump from over the cake to 1100 adds nothing, so
		// the yaw goes from 310 to 260, 50° for 100 px as before.
		MoveTo(1200, 360);
		Assert.True(rotate.enabled);
		Assert.Equal(260f, view.localEulerAngles.y, 3);
		Release();

		// Switched off, as a held tool does, a drag turns nothing and the cake stays shown.
		m.cameraRotate.SetActive(false);
		Press(900, 360);
		MoveTo(1000, 360);
		Assert.Equal(260f, view.localEulerAngles.y, 3);
		Assert.True(m.cakeParent.activeInHierarchy);
		Release();
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheDoneButtonFinishesTheCakeAndUnlocksCupcakes()
	{
		Cake_Manager m = Cake(4);
		m.GameplayEnd();
		Assert.True(m.character.activeSelf && m.fireWorkGO.activeSelf);
		Assert.False(m.doneBtn.activeSelf || m.previousStateBtn.activeSelf || m.forwardStateBtn.activeSelf);
		Assert.True(Object.FindObjectOfType<SoundController>()._goodJob.isPlaying);

		// After 2.5 s the closing steps have run: the rig is off, the last bar has slid out to x
		// 300 and the camera sits at its final pose.
		Engine.Run(2.5f);
		Assert.False(m.cameraRotate.activeSelf || m._tweenRotOfCake.enabled);
		Assert.Equal(new Vector3(300, 0, 0), m.topDecorationSideBar.transform.localPosition);
		Assert.Equal(new Vector3(10.13f, 2.53f, -0.08f), m.anchorCamera.transform.localPosition);
		Assert.Equal(60f, m.anchorCamera.transform.localEulerAngles.x, 3);
		Assert.Equal(new Vector3(0, -1.2f, 0.86f), m.cameraGO.transform.localPosition);
		Assert.True(m._tweenRotOfCamera.enabled && MyUtils.GetBool(MyConstants.CUP_CAKE));
		Assert.False(m.finalPopup.activeSelf);

		// Nine more seconds bring one ad cache and one ended session before the final popup shows.
		Engine.Run(9f);
		Assert.Equal(1, ChartboostSDK.Chartboost.caches);
		Assert.Equal(1, FlurryAgent.Instance.sessionsEnded);
		Assert.True(m.finalPopup.activeSelf);
		m.RestartLevel();
		// The level load asked for by RestartLevel takes effect only at the end of a frame, so one
		// frame runs before the level name is checked.
		Engine.Frame();
		Assert.Equal("Cake_SelectionScreen", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}
}
