/*
 * Shakes the object with a chain of short NGUI position tweens. StartShake adds a TweenPosition
 * that moves to a random x and y offset from -30 to 29 over 0.1 seconds. When that tween finishes,
 * FinishShake removes it, snaps the object back to the local origin and starts the next shake.
 * totalCount carries the count through the chain; after the tenth shake it is reset to zero and
 * the chain stops, so a later StartShake runs ten more.
 */
using UnityEngine;

public class CameraScript2 : MonoBehaviour
{
    private int totalCount;

	// Use this for initialization
	void Start ()
    {
        totalCount = 0;

        gameObject.transform.localPosition = new Vector3( 0, 0, 0 );
	}
	
	// Update is called once per frame
	void Update ()
    {

	}

    public void StartShake( )
    {
        TweenPosition posAnim = gameObject.AddComponent("TweenPosition") as TweenPosition;

        float rx =  Common.getRandomValue( -30, 30 );
        float ry =  Common.getRandomValue( -30, 30 );

        posAnim.to = new Vector3( rx , ry  , 0 );
        posAnim.duration = 0.1f;
        posAnim.style = UITweener.Style.Once;


        EventDelegate.Set(posAnim.onFinished, FinishShake );

        totalCount++;
    }

    public void FinishShake()
    {
        Destroy( gameObject.GetComponent<TweenPosition>()  );
            
        gameObject.transform.localPosition = new Vector3( 0, 0, 0 );

        // The count is checked after the tween is removed and the position reset, so every shake,
        // including the last, ends at the origin.
        if( 10 == totalCount )
        {
            for( int i = 0; i < totalCount; i++ )
            {
                if( null != gameObject.GetComponent<TweenPosition>() )
                {
                    Destroy( gameObject.GetComponent<TweenPosition>()  );
                }
            }

            totalCount = 0;
        }
        else
        {
            StartShake();
        }

    }



}
