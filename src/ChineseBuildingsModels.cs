/*
 * Runs a timed scene sequence once, when the object starts. A single coroutine reveals the map,
 * building, trees and effects, then places a hoist-flag prefab and steps it through its stages,
 * then places a parade prefab and sends groups across it one after another. Both prefabs are
 * loaded by name from Resources and parented under this transform. Their parts are reached through
 * the ChineseBuildingsModelsHoistFlag and ChineseBuildingsModelsParade holder components. Moving
 * pieces are handed to BTool with a target and a duration, and two helper coroutines add delayed
 * vertical steps and a move-then-destroy. All waits are fixed, so the whole show ends at about
 * 57.9 seconds.
 */
using UnityEngine;
using System.Collections;

public class ChineseBuildingsModels : MonoBehaviour {

	/// <summary>
	/// These objects are set in the Inspector. ChineseShadow, ComeTianAnMenBuilding, ComeBirds and
	/// ComeYanhuo are destroyed partway through, so no later code may touch them.
	/// </summary>
	public GameObject ChineseShadow;
	public GameObject ComeLandMap;
	public GameObject ComeTianAnMenBuilding;
	public GameObject ComeTrees;
	public GameObject ComeBirds;
	public GameObject ComeYanhuo;

	private GameObject ModelsHoistFlag;
	private ChineseBuildingsModelsHoistFlag myChineseBuildingsModelsHoistFlag;

	private GameObject ModelsParade;
	private ChineseBuildingsModelsParade myChineseBuildingsModelsParade;
	/// <summary>
	/// BGM1 plays until the parade starts at 19.7 s, when it is stopped and the parade prefab's
	/// BGM2 is started.
	/// </summary>
	public AudioSource myAudioSourceBGM1;
	/// <summary>
	/// This source plays the three entrance one-shots at 1, 4 and 7 seconds.
	/// </summary>
	public AudioSource myAudioSource;
	
	public AudioClip AudioClip1;
	public AudioClip AudioClip2;
	public AudioClip AudioClip3;

	// Use this for initialization
	void Start () {
		// The coroutine is started by its string name, so renaming the method must be matched
		// here.
		StartCoroutine("PlayTianAnMenAnimator");
	}
	/// <summary>
	/// 天安门互动
	/// </summary>
	/// <returns>The T ian an men animator.</returns>
	IEnumerator PlayTianAnMenAnimator () {
		// Times are cumulative from Start: the shadow is removed at 1 s, the building appears at 4
		// s and the trees at 7 s.
		yield return new WaitForSeconds(1);

		Destroy(ChineseShadow);
		myAudioSource.PlayOneShot(AudioClip1);
		ComeLandMap.SetActive(true);

		yield return new WaitForSeconds(3);
		
		myAudioSource.PlayOneShot(AudioClip2);
		ComeTianAnMenBuilding.SetActive(true);
		
		yield return new WaitForSeconds(3);
		
		myAudioSource.PlayOneShot(AudioClip3);
		ComeTrees.SetActive(true);
		
		// At 8 s the birds move 1.7 along local x over 5 s and are destroyed at 13 s.
		yield return new WaitForSeconds(1);
		ComeBirds.SetActive(true);
		StartCoroutine(ParadeSoldiersWalk(ComeBirds.transform,new Vector3(1.7f,0,0),5));
		ComeYanhuo.SetActive(true);


		// A prefab named BuildingsChineseHoistFlag must exist under Resources and carry
		// ChineseBuildingsModelsHoistFlag, or the lines below fail on a null reference.
		ModelsHoistFlag = Instantiate(Resources.Load<GameObject> ("BuildingsChineseHoistFlag"));
		// SetParent keeps the world position by default, so local position, rotation and scale are
		// reset afterwards to seat the prefab exactly in this object's frame.
		ModelsHoistFlag.transform.SetParent (transform);
		ModelsHoistFlag.transform.localPosition = Vector3.zero;
		ModelsHoistFlag.transform.localEulerAngles = Vector3.zero;
		ModelsHoistFlag.transform.localScale = Vector3.one;
		myChineseBuildingsModelsHoistFlag = ModelsHoistFlag.GetComponent <ChineseBuildingsModelsHoistFlag> ();
		
		Destroy (ComeTianAnMenBuilding);
		
		myChineseBuildingsModelsHoistFlag.HoistFlagStep1.SetActive (true);
		
		// The flags are dropped 0.15 below their authored spot and then moved back over 1 s. For
		// example, a local y of 0.5 starts at 0.35 and rises to 0.5.
		Vector3 flagPoint = myChineseBuildingsModelsHoistFlag.HoistFlagFlags.transform.localPosition;
		myChineseBuildingsModelsHoistFlag.HoistFlagFlags.transform.localPosition = flagPoint - new Vector3(0,0.15f,0);

		BTool.Move (myChineseBuildingsModelsHoistFlag.HoistFlagFlags.transform, flagPoint,1);
		
		// Each of the six walkers advances 0.17 along local z over 3 s, finishing at 11 s, well
		// before they are destroyed at 11.7 s.
		Vector3 SoldierWalkValue = new Vector3 (0, 0, 0.17f);
		BTool.Move (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk1, myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk1.localPosition + SoldierWalkValue, 3);
		BTool.Move (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk2, myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk2.localPosition + SoldierWalkValue, 3);
		BTool.Move (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk3, myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk3.localPosition + SoldierWalkValue, 3);
		BTool.Move (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk4, myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk4.localPosition + SoldierWalkValue, 3);
		BTool.Move (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk5, myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk5.localPosition + SoldierWalkValue, 3);
		BTool.Move (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk6, myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk6.localPosition + SoldierWalkValue, 3);
		
		// Step starts are staggered 0.3 s apart, from 8.0 s to 9.2 s. The first three walkers step
		// back down, walkers 4 and 5 stay raised, and walker 6 gets no step.
		StartCoroutine (HoistFlagOffsetY (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk1OffsetY, true));
		yield return new WaitForSeconds (0.3f);
		StartCoroutine (HoistFlagOffsetY (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk2OffsetY, true));
		yield return new WaitForSeconds (0.3f);
		StartCoroutine (HoistFlagOffsetY (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk3OffsetY, true));
		yield return new WaitForSeconds (0.3f);
		StartCoroutine (HoistFlagOffsetY (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk4OffsetY, false));
		yield return new WaitForSeconds (0.3f);
		StartCoroutine (HoistFlagOffsetY (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk5OffsetY, false));
		
		// This wait ends at 11.7 s, after every step coroutine has finished (the last one ends at
		// 9.2 + 1.2 + 0.5 = 10.9 s), so the walkers can be removed.
		yield return new WaitForSeconds (2.5f);
		
		Destroy (ComeYanhuo);
		Destroy (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk1.gameObject);
		Destroy (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk2.gameObject);
		Destroy (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk3.gameObject);
		Destroy (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk4.gameObject);
		Destroy (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk5.gameObject);
		Destroy (myChineseBuildingsModelsHoistFlag.HoistFlagSoldierWalk6.gameObject);
		
		// The step-2 parts appear one second apart from 11.7 s, and the animator parameter is set
		// at 18.7 s.
		myChineseBuildingsModelsHoistFlag.HoistFlagStep2.SetActive (true);
		myChineseBuildingsModelsHoistFlag.HoistFlagStep2TwoSoldierHoistFlag.SetActive (true);
		Destroy (myChineseBuildingsModelsHoistFlag.HoistFlagFlag1);
		myChineseBuildingsModelsHoistFlag.HoistFlagFlag2.SetActive (true);
		yield return new WaitForSeconds (1);
		myChineseBuildingsModelsHoistFlag.HoistFlagStep2FourSoldierHoistFlag.SetActive (true);
		yield return new WaitForSeconds (1);
		myChineseBuildingsModelsHoistFlag.HoistFlagStep2Peoples1.SetActive (true);
		yield return new WaitForSeconds (1);
		myChineseBuildingsModelsHoistFlag.HoistFlagStep2Peoples2.SetActive (true);
		yield return new WaitForSeconds (1);
		myChineseBuildingsModelsHoistFlag.HoistFlagStep2Peoples3.SetActive (true);
		yield return new WaitForSeconds (3);
		myChineseBuildingsModelsHoistFlag.HoistFlagStep2SoldierHoistAnimator.SetBool ("jl", true);
		
		yield return new WaitForSeconds (1);
		
		// Both step containers are removed at 19.7 s, one second after the animator parameter is
		// set. The hoist-flag prefab instance itself stays under this transform.
		Destroy (myChineseBuildingsModelsHoistFlag.HoistFlagStep1);
		Destroy (myChineseBuildingsModelsHoistFlag.HoistFlagStep2);

		
		// 阅兵
		ModelsParade = Instantiate(Resources.Load<GameObject> ("BuildingsChineseParade"));
		// The parade prefab gets the same load-and-reset treatment: BuildingsChineseParade must be
		// under Resources and carry ChineseBuildingsModelsParade.
		ModelsParade.transform.SetParent (transform);
		ModelsParade.transform.localPosition = Vector3.zero;
		ModelsParade.transform.localEulerAngles = Vector3.zero;
		ModelsParade.transform.localScale = Vector3.one;
		
		myChineseBuildingsModelsParade = ModelsParade.GetComponent<ChineseBuildingsModelsParade> ();

		myAudioSourceBGM1.Stop ();
		myChineseBuildingsModelsParade.myAudioSourceBGM2.Play ();
		
		myChineseBuildingsModelsParade.ParadeRoadRed.SetActive (true);
		myChineseBuildingsModelsParade.ParadeRoadAnimation.SetActive (true);
		
		// The red road rises 0.003 back to its authored spot over 1 s while the road animation
		// grows from zero x scale to full size, so both unfold together.
		Vector3 ParadeRoadPoint = myChineseBuildingsModelsParade.ParadeRoadRed.transform.localPosition;
		myChineseBuildingsModelsParade.ParadeRoadRed.transform.localPosition = ParadeRoadPoint - new Vector3(0,0.003f,0);
		BTool.Move (myChineseBuildingsModelsParade.ParadeRoadRed.transform, ParadeRoadPoint,1);
		
		myChineseBuildingsModelsParade.ParadeRoadAnimation.transform.localScale = new Vector3(0,1,1);
		BTool.Scale(myChineseBuildingsModelsParade.ParadeRoadAnimation.transform, Vector3.one,1);
		
		// Ground waves start at 21.2, 25.0, 28.8, 33.6 and 39.4 s. Each moves 0.7 along local z
		// over 15 s and is then destroyed, so up to four waves are on the road at once.
		yield return new WaitForSeconds(1.5f);
		myChineseBuildingsModelsParade.ParadeSoldiers1.SetActive (true);
		StartCoroutine(ParadeSoldiersWalk(myChineseBuildingsModelsParade.ParadeSoldiers1.transform,new Vector3(0,0,0.7f),15));
		// The footstep source runs from the first ground wave until the helicopters enter at 44.4
		// s.
		myChineseBuildingsModelsParade.myAudioSourceFoot.Play ();

		yield return new WaitForSeconds(3.8f);
		myChineseBuildingsModelsParade.ParadeSoldiers2.SetActive (true);
		StartCoroutine(ParadeSoldiersWalk(myChineseBuildingsModelsParade.ParadeSoldiers2.transform,new Vector3(0,0,0.7f),15));
		
		yield return new WaitForSeconds(3.8f);
		myChineseBuildingsModelsParade.ParadeSoldiers3.SetActive (true);
		StartCoroutine(ParadeSoldiersWalk(myChineseBuildingsModelsParade.ParadeSoldiers3.transform,new Vector3(0,0,0.7f),15));
		
		yield return new WaitForSeconds(4.8f);
		myChineseBuildingsModelsParade.ParadeTanks1.SetActive (true);
		StartCoroutine(ParadeSoldiersWalk(myChineseBuildingsModelsParade.ParadeTanks1.transform,new Vector3(0,0,0.7f),15));
		
		yield return new WaitForSeconds(5.8f);
		myChineseBuildingsModelsParade.ParadeMissileCar2.SetActive (true);
		StartCoroutine(ParadeSoldiersWalk(myChineseBuildingsModelsParade.ParadeMissileCar2.transform,new Vector3(0,0,0.7f),15));
		
		yield return new WaitForSeconds(5f);
		myChineseBuildingsModelsParade.helicopters.SetActive (true);
		myChineseBuildingsModelsParade.myAudioSourceFoot.Stop ();
		// The air groups cross along local x instead: helicopters move 1.7 over 6 s from 44.4 s,
		// and fighters move 2.3 over 5 s from 49.9 s.
		StartCoroutine(ParadeSoldiersWalk(myChineseBuildingsModelsParade.helicopters.transform,new Vector3(1.7f,0,0),6));
		
		yield return new WaitForSeconds(5.5f);
		myChineseBuildingsModelsParade.fighters.SetActive (true);
		StartCoroutine(ParadeSoldiersWalk(myChineseBuildingsModelsParade.fighters.transform,new Vector3(2.3f,0,0),5));
		
		yield return new WaitForSeconds(4);
		myChineseBuildingsModelsParade.ParadeYanhuo2.SetActive (true);
		
		yield return new WaitForSeconds(4);
		
		// The sequence ends at 57.9 s, when the last effect is removed and BGM2 is stopped,
		// leaving no music.
		Destroy (myChineseBuildingsModelsParade.ParadeYanhuo2);
		myChineseBuildingsModelsParade.myAudioSourceBGM2.Stop ();
	}
	/// <summary>
	/// 旗子运动
	/// </summary>
	/// <returns>The flag offset y.</returns>
	/// <param name="trans">Trans.</param>
	/// <param name="moveBack">If set to <c>true</c>, moves back down after the lift.</param>
	private IEnumerator HoistFlagOffsetY(Transform trans,bool moveBack){
		yield return new WaitForSeconds (1.2f);
		Vector3 offset = new Vector3 (0, 0.02f, 0);
		BTool.Move (trans, trans.localPosition + offset, 0.5f);
		yield return new WaitForSeconds (0.5f);
		if (moveBack == true) {
			BTool.Move (trans, trans.localPosition - offset, 0.5f);
		}
	}
	/// <summary>
	/// Starts a move by the offset and destroys the object once the same time has passed, so the
	/// destroy lines up with the move's end. The object must not be destroyed elsewhere first, or
	/// trans.gameObject throws.
	/// </summary>
	private IEnumerator ParadeSoldiersWalk(Transform trans,Vector3 offset,float time){
		BTool.Move (trans, trans.localPosition + offset, time);
		yield return new WaitForSeconds (time);
		Destroy (trans.gameObject);
	}
}
