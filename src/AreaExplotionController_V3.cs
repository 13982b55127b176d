/*
 * Places an explosion at a random point within ±6.56 by ±3.1 and gives it a random scale. It then
 * repeats that placement forever on a random period of 1 to 2.5 seconds, so one object keeps
 * reappearing elsewhere.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AreaExplotionController_V3 : MonoBehaviour {

	private float resetTime = 2.0f;

	private const float maxScale = 0.02f;
	private const float minScale = 0.01f;
	
	private const float maxResetTime = 2.5f;
	private const float minResetTime = 1.0f;
	
	private const float maxPosX    =  6.56f;
	private const float maxPosY    =   3.1f;

	void Start () {
		init ();
		StartCoroutine (reset());
	}

	private void init()
	{
		// The cast drops z, so the position is always set on the z = 0 plane.
		Vector2 rand = (Vector2)getRandomPosition();
	
		transform.localPosition = rand;
		
		if(rand.x < 0) {
			
			float rate = UnityEngine.Random.Range(0, 2) == 1 ? 1 : -1;
			
			transform.localScale = new Vector3(rate , 1 , 1);
		}

		float scalerate = getRandomScale();
		
		// The x and y scales get the same value, between 0.01 and 0.02.
		transform.localScale = new Vector3(scalerate, scalerate , 1);

		// resetTime is redrawn on every init, so each wait in reset has a different length.
		resetTime = getRandomDestroyTime ();
	}
	
	private Vector3 getRandomPosition()
	{
		float rateX = UnityEngine.Random.Range(-maxPosX , maxPosX);
		float rateY = UnityEngine.Random.Range(-maxPosY , maxPosY);
		
		return new Vector3 (rateX , rateY , 0);
	}
	
	private float getRandomScale()
	{
		return UnityEngine.Random.Range(minScale , maxScale);
	}
	
	
	private float getRandomDestroyTime()
	{
		return UnityEngine.Random.Range(minResetTime , maxResetTime);
	}
	
	private IEnumerator reset()
	{
		while (true) {
			// The first wait already uses the resetTime set by Start's init, not the field's
			// initial 2.0.
			yield return new WaitForSeconds(resetTime);
			init();
		}
	}
}
