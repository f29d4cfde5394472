/*
 * Casts a ray from the pointer through the given camera each frame. While it hits an object named
 * CakeParent, drawing and the cursor sprite are on and the cake-and-camera rotation is off; any
 * other hit reverses that.
 */
using UnityEngine;

public class RayCastToCake : MonoBehaviour {

	public Camera camera;
	private RaycastHit hit;
	public bool canDraw;
	public SpriteRenderer srOfCursor;

	public CakeAndCameraRotate _cakeAndCameraRotate;
	public Cake_Manager _cakeManager;
	public bool canChangeTex;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		Debug.DrawRay(ray.origin, ray.direction * 10, Color.yellow);
		if (Physics.Raycast(ray, out hit)) 
		{
			if(hit.transform.name == "CakeParent"){
				Debug.Log (hit.transform.name);
				canDraw = true;
				srOfCursor.enabled = true;
				_cakeAndCameraRotate.enabled = false;
				// canChangeTex is switched on only in the three topping stages. Over the cake in
				// any other stage it keeps its last value.
				if(_cakeManager._cakeGameState == Cake_Manager.CakeGameState.UpperTopping ||
					_cakeManager._cakeGameState == Cake_Manager.CakeGameState.SideTopping ||
					_cakeManager._cakeGameState == Cake_Manager.CakeGameState.TopDecoration){
					canChangeTex = true;
				}
			}else{
				canDraw = false;
				canChangeTex = false;
				srOfCursor.enabled = false;
				_cakeAndCameraRotate.enabled = true;

			}
			// Releasing the left button clears drawing and hides the cursor for that frame; the
			// next frame over the cake sets them again.
			if(Input.GetMouseButtonUp(0)){
				srOfCursor.enabled = false;
				canDraw = false;
			}

		}else{
			// Nothing under the pointer: nothing is drawn and a release changes no texture.
			canDraw = false;
			// The cursor sprite and the rotation component keep whatever state the last hit left
			// them in.
			canChangeTex = false;
		}
	}
}
