/*
 * Destroys the GameObject carrying this component when Delete_own is invoked.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
	private void Delete_own()
	{
		Destroy(gameObject);
	}
}
