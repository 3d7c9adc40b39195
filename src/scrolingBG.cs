using UnityEngine;

public class scrolingBG : MonoBehaviour {
	public float backgroundSpeed = 0.5f;

	// Update is called once per frame
	void Update () {
		Vector2 offset = renderer.material.mainTextureOffset;
		// Offset grows by backgroundSpeed per second; the texture must wrap to keep tiling.
		offset += new Vector2(Time.deltaTime * backgroundSpeed, 0);
		renderer.material.mainTextureOffset = offset;
	}
}
