/*
 * On start, runs the rocket scene's visual timeline and, in parallel, three back-to-back audio
 * clips. The timeline hands the launch itself to ChineseModelsRocketContent2.RocketClick.
 */
using UnityEngine;
using System.Collections;

public class ChineseScienceModels : MonoBehaviour {

	public GameObject ChineseShadow;
	public GameObject road;
	public Transform roadScale;
	public GameObject chinaMap;
	public GameObject launchTower;
	public GameObject rocket;
	public GameObject truck;
	public ChineseModelsRocketContent2 chineseModelsRocketContent;
	public Animator animatorLaunchTower;
	public AudioClip AudioClip1;
	public AudioClip AudioClip2;
	public AudioClip AudioClip3;
	public AudioSource audioSource;
	// Use this for initialization
	IEnumerator Start () {
		StartCoroutine ("PlayRocketLaunchAnimator");

		audioSource.PlayOneShot (AudioClip1);
		yield return new WaitForSeconds (AudioClip1.length);
		audioSource.PlayOneShot (AudioClip2);
		yield return new WaitForSeconds (AudioClip2.length);
		audioSource.PlayOneShot (AudioClip3);
	}
	
	/// <summary>
	/// 火箭发射运动
	/// </summary>
	/// <returns>The rocket launch animator.</returns>
	IEnumerator PlayRocketLaunchAnimator (){
		// Cumulative times: the map appears at 1 s, the road at 6 s, the truck and tower at 7 s
		// and the rocket at 12 s. The tower parameter is set at 13 s, the truck leaves at 15 s and
		// the launch starts at 17 s.
		yield return new WaitForSeconds (1);

		Destroy(ChineseShadow);
		//先加载地图
		chinaMap.SetActive (true);

		yield return new WaitForSeconds (5);
		//加载道路
		road.SetActive (true);
		BTool.Scale (roadScale, Vector3.one, 1);

		yield return new WaitForSeconds (1);
		//从路上运过来卡车
		truck.SetActive (true);
		BTool.Move (truck.transform, new Vector3(0.18f,0.1328935f,-1.05f), 2.5f);

		//发射塔从上方下来
		launchTower.SetActive (true);

		yield return new WaitForSeconds (5);
		//火箭从发射塔上方下来
		rocket.SetActive (true);
		BTool.Move (rocket.transform, Vector3.zero, 2);

		yield return new WaitForSeconds (1);
		//火箭发射特效
		animatorLaunchTower.SetBool ("launch", true);

		yield return new WaitForSeconds (2);
		//卡车离开
		BTool.Move (truck.transform,new Vector3( -1.73f,0.1328935f,-1.03f), 1.5f);

		yield return new WaitForSeconds (2);
		//火箭运动
		chineseModelsRocketContent.RocketClick ();

		Destroy (truck);
	}
}
