/*
 * Plain class holding one private integer identifier and no other state.
 */
using UnityEngine;


public class GARRIREXBanner{
	private int id;
}
