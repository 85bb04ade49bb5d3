/*
 * Destroys its own GameObject on a DestroyThisObject call or an OnClick message.
 */
using UnityEngine;

public class DestroyThis : MonoBehaviour {

	public void DestroyThisObject () {
		 Destroy(gameObject);	
	}
	
	void OnClick () {
		Destroy(gameObject);		
	}
}
