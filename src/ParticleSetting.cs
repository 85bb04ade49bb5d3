/*
 * Static helper that loads a particle prefab from Resources under Effect/Particle and parents it
 * to the Particle-Camera object. InitParticleSetting must run before StartParticle.
 */
using UnityEngine;

public class ParticleSetting : MonoBehaviour {

	//パーティクル関係
	public static GameObject parCamera;
	public static GameObject parPrefab;

	public static void InitParticleSetting () {
		parCamera = GameObject.Find ("Particle-Camera");
	}

	//パーティクル生成
	public static GameObject StartParticle  ( string path , Vector3 scale , Vector3 position , bool localFlg ) {
		
		parPrefab = null;
		
		//パーティクル生成
		parPrefab = Instantiate (Resources.Load ("Effect/Particle/" + path), 
		                         new Vector3 (1, 1, 1), Quaternion.identity) as GameObject;
		parPrefab.transform.parent = parCamera.transform;
		
		parPrefab.transform.localScale = scale;
		// With localFlg the position is relative to the camera object; otherwise it is a world
		// position.
		if (localFlg) {
			parPrefab.transform.localPosition = position;
		}
		else {
			parPrefab.transform.position = position;
		}
		
		return parPrefab;
	}


}
