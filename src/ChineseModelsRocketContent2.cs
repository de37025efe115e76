/*
 * Plays a rocket launch each time RocketClick is called. Effects switch on, two animator
 * parameters are set, and renderers are turned off a second apart. At 11.5 s the launch animator's
 * object is destroyed and the satellite is shown.
 */
using UnityEngine;
using System.Collections;

public class ChineseModelsRocketContent2 : MonoBehaviour {
	public Animator rocketSatelliteAnimation;
	public Animator rocketLaunchAnimation;
	public GameObject Satellite;

	public Renderer RocketPart1;
	public Renderer RocketPart2;
	public Renderer RocketPart3;
	public Renderer RocketPart4;
	public Renderer RocketPart5;

	public GameObject RocketLaunchEffect1;
	public GameObject RocketLaunchEffect2;

	public void RocketClick () {
		// The coroutine is started by name, so a second call starts another run alongside the
		// first.
		StartCoroutine ("RocketAnimator");
	}

	IEnumerator RocketAnimator () {

		RocketLaunchEffect1.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		RocketLaunchEffect2.SetActive (true);
		rocketLaunchAnimation.SetBool ("pose", true);
		

		yield return new WaitForSeconds (1);
		rocketSatelliteAnimation.SetBool ("pose", true);

		yield return new WaitForSeconds (1);
		// Parts are hidden in the order 3, 1, then 4 and 5 together, then 2, at 2.5, 3.5, 4.5 and
		// 5.5 s.
		RocketPart3.enabled = false;
		
		yield return new WaitForSeconds (1);
		RocketPart1.enabled = false;
		
		yield return new WaitForSeconds (1);
		RocketPart4.enabled = false;
		RocketPart5.enabled = false;
		
		yield return new WaitForSeconds (1);
		RocketPart2.enabled = false;

		yield return new WaitForSeconds (6);
		Destroy(rocketLaunchAnimation.gameObject);
		Satellite.SetActive (true);
	}
}
