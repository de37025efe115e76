/*
 * Each frame, scrolls the material's texture offset along x by 0.1 per second and holds y at 0.
 */
using UnityEngine;

public class ChineseBuildingsModelsWaterMaterialAnimation : MonoBehaviour {
	
	public Material WaterMaterial;
	private float x;

	// Update is called once per frame
	void Update () {
		x = WaterMaterial.mainTextureOffset.x;
		x -= Time.deltaTime * .1f;
		WaterMaterial.mainTextureOffset = new Vector2 (x, 0);
	}
}
