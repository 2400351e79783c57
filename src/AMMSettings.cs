/*
 * Exposes a single version string as a compile-time constant.
 */
using UnityEngine;


public  class AMMSettings  {

	public const string VERSION_NUMBER = "1.7";
	
}
