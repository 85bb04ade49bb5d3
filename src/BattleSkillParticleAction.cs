/*
 * Destroys its GameObject after about maxSec seconds by counting one-second ticks in a coroutine
 * started from Start.
 */
using UnityEngine;
using System.Collections;

public class BattleSkillParticleAction : MonoBehaviour {

	public float maxSec;
	
	private BattleManageController bmcS;
	
	private float nowSec;
	
	void Start () {
		//開始時に１秒ずらしをして開始する
		StartCoroutine("CoroutineMoritoringParticleAction",1.0F);
		
		nowSec = 0;
	}
	
	IEnumerator CoroutineMoritoringParticleAction(float t)
	{
        float rhythm = t;
        while (true)
        {
            yield return new WaitForSeconds(rhythm);
            
            nowSec++;
            
            // Example: with maxSec 3, the third tick, about 3 s after Start, destroys the object.
            if(maxSec <= nowSec)
            {
            	Destroy(this.gameObject);
                StopCoroutine("CoroutineMoritoringParticleAction");
            }
	    }
 	}
}
