/*
 * Moves a unit sideways every frame and destroys it once it drifts past the horizontal bounds plus
 * a margin. SetLeftOrRight picks the start edge, a random height and a random speed factor, and
 * Complete removes the unit on demand.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AreaAnimUnitController : MonoBehaviour {

	private float minX = -10.0f;
	private float maxX =  10.0f;
	private float minY = -4.0f;
	private float maxY =  2.5f;

	private float offset   = 2.0f;
	private float myZ      =  90f;
	private float time     = 2.5f;
	private float moveSpeed= 0.05f;


	// Use this for initialization
	void Start () {
	}

	void Update () 
	{
		// Translate moves along the object's own x axis by moveSpeed each frame, without
		// deltaTime.
		transform.Translate( moveSpeed , 0 , 0);

		// With minX -10, maxX 10 and offset 2, the unit is destroyed once local x leaves the range
		// -12 to 12.
		if(transform.localPosition.x < minX - offset || transform.localPosition.x > maxX + offset)
		{
			Destroy(this.gameObject);
		}
	}

	public void SetLeftOrRight(bool isLeft)
	{
		Vector3 target = Vector3.zero;
		float   randomY = GetRandomY();

		if(isLeft){
			transform.localPosition = new Vector3 (maxX, randomY, myZ);
			target = new Vector3(minX, randomY , myZ);
			// Negating before the random factor keeps the sign: 0.05 becomes -0.05, and with a
			// factor of 2 it becomes -0.1, moving left from maxX.
			moveSpeed *= -1;
			
		}else{
			transform.localPosition = new Vector3 (minX, randomY, myZ);
			target = new Vector3(maxX, randomY,myZ);
		}
		// Each call multiplies moveSpeed again, so a second call compounds the factor.
		moveSpeed *= GetRandomRate ();

	}

	public void Complete()
	{
		Destroy(this.gameObject);
	}

	private float GetRandomY()
	{
		return UnityEngine.Random.Range (minY, maxY);
	}

	private float GetRandomRate()
	{
		return UnityEngine.Random.Range (0.5f, 3.0f);
	}

}
