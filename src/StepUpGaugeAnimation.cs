/*
 * A component that only prints a log message when enabled or disabled.
 */
using UnityEngine;

public class StepUpGaugeAnimation : MonoBehaviour {


	public StepUpGaugeAnimation(){

	}
	
	void OnEnable(){
		print("script was enabled");
	}
	void OnDisable(){
		print("script was OnDisable");
	}
}
