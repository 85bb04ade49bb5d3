/*
 * OnClick destroys the parent GameObject, children included; the object must have a parent.
 */
using UnityEngine;

public class DestroyThisParent: MonoBehaviour{

	void OnClick () {
		Destroy(gameObject.transform.parent.gameObject);		
	}
}
