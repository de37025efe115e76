/*
 * Holds the parade prefab's road, unit groups, effect and two audio sources, which
 * ChineseBuildingsModels activates and moves in turn.
 */
using UnityEngine;

public class ChineseBuildingsModelsParade : MonoBehaviour {

	public GameObject ParadeRoadRed;
	public GameObject ParadeRoadAnimation;
	public GameObject ParadeSoldiers1;
	
	public GameObject ParadeSoldiers2;
	
	public GameObject ParadeSoldiers3;
	
	public GameObject ParadeTanks1;
	
	public GameObject ParadeMissileCar2;
	public GameObject helicopters;
	public GameObject fighters;
	public GameObject ParadeYanhuo2;
	public AudioSource myAudioSourceBGM2;
	public AudioSource myAudioSourceFoot;
}
