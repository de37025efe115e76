/*
 * Serializable, so an effect object and its live and wait times are editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public struct EffectInfo {
	public GameObject effectObj;
	public float liveTime;
	public float waitTime;
}
