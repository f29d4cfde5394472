using UnityEngine;
using Xunit;

public class CakeOvenTests : GameTest
{
	[Fact]
	public void TheBatterIsBakedAndDecoratingBegins()
	{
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
		Box(door.gameObject, new Vector3(1.8f, 1.5f, 9.5f), 2f);
		Box(button.gameObject, new Vector3(4f, 2f, 9.5f));
		foreach (GameObject hidden in new[] { pan.bakingTray, door.cakeBakedOfBakingPan, manager.cakeParent, manager.maskingSidebar, manager.previousStateBtn, manager.forwardStateBtn })
			hidden.SetActive(false);
		Engine.Frame();

		// The batter is in: the bowl hands the pan control.
		pan.SendMessage("GetControl");
		Press(door.gameObject);
		MoveTo(640, 300);
		Release();
		Engine.Run(1.2f);
		Assert.Equal(85f, door.transform.localEulerAngles.x, 2);
		Engine.Run(1f);
		Assert.Equal(new Vector3(1.835f, -2.551f, 7.832f), pan.transform.localPosition);

		// Push the pan in, close the door, start the oven.
		Press(pan.gameObject);
		MoveTo(Input.mousePosition.x, Input.mousePosition.y + 30);
		Release();
		Engine.Run(1.2f);
		Assert.Equal(9.215f, pan.transform.localPosition.z, 3);
		Press(door.gameObject);
		Release();
		Engine.Run(1.2f);
		Assert.Equal(0f, door.transform.localEulerAngles.x, 2);
		Press(button.gameObject);
		Release();
		Assert.Same(button.texButtonOn, button.mat.GetTexture("_MainTex"));
		Engine.Run(3.3f);
		Assert.True(door.ovenLight.enabled && door.tweenRotFan.enabled && door.cakeBakedOfBakingPan.activeSelf);
		Engine.Run(11f);
		Assert.False(door.ovenLight.enabled);

		// Open the door again and pull the pan out.
		Press(door.gameObject);
		MoveTo(Input.mousePosition.x, Input.mousePosition.y - 30);
		Release();
		Engine.Run(1.2f);
		Press(pan.gameObject);
		MoveTo(Input.mousePosition.x, Input.mousePosition.y - 30);
		Release();
		Engine.Run(6f);
		Assert.Equal(0f, door.transform.localEulerAngles.x, 2);
		Assert.Equal(Cake_Manager.CakeGameState.Masking, manager._cakeGameState);
		Assert.True(manager.cakeParent.activeSelf && manager.maskingSidebar.activeSelf && manager.forwardStateBtn.activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
