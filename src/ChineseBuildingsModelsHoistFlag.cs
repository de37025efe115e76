/*
 * Holds references inside the hoist-flag prefab, which ChineseBuildingsModels reads and drives
 * stage by stage.
 */
using UnityEngine;

public class ChineseBuildingsModelsHoistFlag : MonoBehaviour {

	public GameObject ComeTianAnMenBuildingCopy;

	public GameObject HoistFlagStep1;
	public GameObject HoistFlagFlags;
	public GameObject HoistFlagFlag1;
	public GameObject HoistFlagFlag2;
	public Animator HoistFlagFlag2Animator;
	/// <summary>
	/// All six walkers are moved and destroyed together.
	/// </summary>
	public Transform HoistFlagSoldierWalk1;
	public Transform HoistFlagSoldierWalk2;
	public Transform HoistFlagSoldierWalk3;
	public Transform HoistFlagSoldierWalk4;
	public Transform HoistFlagSoldierWalk5;
	public Transform HoistFlagSoldierWalk6;
	
	/// <summary>
	/// There are only five step transforms, so the sixth walker has none.
	/// </summary>
	public Transform HoistFlagSoldierWalk1OffsetY;
	public Transform HoistFlagSoldierWalk2OffsetY;
	public Transform HoistFlagSoldierWalk3OffsetY;
	public Transform HoistFlagSoldierWalk4OffsetY;
	public Transform HoistFlagSoldierWalk5OffsetY;
	
	public GameObject HoistFlagStep2;
	public GameObject HoistFlagStep2TwoSoldierHoistFlag;
	public GameObject HoistFlagStep2FourSoldierHoistFlag;
	
	public GameObject HoistFlagStep2Peoples1;
	public GameObject HoistFlagStep2Peoples2;
	public GameObject HoistFlagStep2Peoples3;
	
	public Animator HoistFlagStep2SoldierHoistAnimator;
}
