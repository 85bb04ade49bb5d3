using UnityEngine;

/// <summary>
/// This script allows you to catch some events, such as OnClick,
/// and pass them on to MonoBehaviours attached to the this object.
/// To use it simply attach it to any game object with a collider,
/// and make sure that UICamera.fallThrough field points at it!
/// </summary>

public class NGUIFallThroughCatcher : MonoBehaviour
{
	void TouchScreenSomething (GameObject obj) {
		Debug.Log ("vavav");
	}


	/// <summary>
	/// Only one fall-through target exists, so disabling any catcher clears it for all.
	/// </summary>
	void OnEnable() {UICamera.fallThrough = gameObject;}
	void OnDisable() {UICamera.fallThrough = null;}

	void OnHover (bool isOver) { // Sent to the hovered object
	}

	void OnPress (bool pressed) { // Sent to the pressed object
		// The touch point is moved into Panel-Menu space so it can be used as the particle's local
		// position.
		Vector3 ClickPoint = gameObject.camera.ScreenToWorldPoint(UICamera.currentTouch.pos);
		Vector3 LocalPoint = GameObject.Find ("Panel-Menu").transform.InverseTransformPoint(ClickPoint);
		
		// Fires on release, and only when the touch is still over this object.
		if (!pressed && UICamera.currentTouch.current) {
			float hosei_x = LocalPoint.x;
			float hosei_y = LocalPoint.y;

			ParticleSetting.StartParticle ("DisplayTouch/DisplayTouch", new Vector3 (1.1f, 1.1f, 1.0f), new Vector3 (hosei_x, hosei_y, 0.0f), true);
			
		}	 
	}

	void OnClick(){}
	void OnDoubleClick(){}

	void OnSelect (bool selected) { // Sent out to the last object that was selected.
	}

	void OnDrag(Vector2 delta) {
	}
	
	void OnDrop (GameObject go) {} // Sent to the dragged object
	void OnInput(string text) {}
	void OnSubmit() {}
	void OnScroll(float delta) {}
}
