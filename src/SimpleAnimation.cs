/*
 * Pops a UI element in or out by scale: Maximize and Minimize start coroutines that switch the
 * flags in timed phases, and Update eases localScale toward each set flag's target. Maximize
 * overshoots the start size by 0.1 for 0.2 seconds, then settles back; Minimize grows slightly,
 * then shrinks toward zero, and that last flag stays set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic; 

public class SimpleAnimation : MonoBehaviour
{

	private bool scaleUp;       //bool pentru setarea scalarii
	private bool scaleDown;     //bool pentru setarea scalarii
	private bool scaleUpMaxim;  //bool pentru setarea maximala a scalarii
	private bool scaleDownMaxim;//bool pentru setarea maximala a scalarii
	private Vector3 startSize;
	public bool killOnStart = false;

	void Start () 
	{
		// Recorded before zeroing, so an element hidden by killOnStart can still be maximized back
		// to its original size.
		startSize = transform.localScale;
		
		if(killOnStart)
			transform.localScale = new Vector3(0f,0f,0f);
	}

	void Update () 
	{
		if(scaleUpMaxim)
		{
			// At 60 fps, 15*deltaTime is 0.25, so each frame closes a quarter of the remaining
			// gap.
			transform.localScale = Vector3.Lerp(transform.localScale, 
			                                    startSize + new Vector3(0.1f, 0.1f, 0.1f), 
			                                    15 * Time.deltaTime);
		}

		if(scaleDownMaxim)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, 
			                                    startSize, 
			                                    5 * Time.deltaTime);
		}

		if(scaleDown)
		{
			transform.localScale = Vector3.Lerp(transform.localScale, 
			                                    new Vector3(0f, 0f, 0f), 
			                                    15 * Time.deltaTime);
		}

		if(scaleUp)
		{
			// Target moves with the current scale, so each frame adds 0.5*deltaTime per axis,
			// about 0.1 over the 0.2-second phase.
			transform.localScale = Vector3.Lerp(transform.localScale, 
			                                    transform.localScale+new Vector3(0.1f, 0.1f, 0.1f), 
			                                    5 * Time.deltaTime);
		}
	}

	public void Minimize()
	{
		StopAllCoroutines(); // a stale minimize or maximize would still flip the flags of this call
		StartCoroutine("minimize");
	}

	public void Maximize()
	{
		StopAllCoroutines();
		StartCoroutine("maximize");
	}

	IEnumerator maximize()
	{
		scaleUp = false;
		scaleDown = false;
		scaleUpMaxim = true;
		scaleDownMaxim = false;

		yield return new WaitForSeconds(0.2f);

		scaleUpMaxim = false;
		scaleDownMaxim = true;
	}

	IEnumerator minimize()
	{
		scaleDownMaxim = false;
		scaleUpMaxim = false;
		scaleUp = true;
		scaleDown = false;

		yield return new WaitForSeconds(0.2f);

		scaleUp = false;
		scaleDown = true;

		yield return new WaitForSeconds(0.2f);

	}
}
