/*
 * Ensures each stage scene has one GameInfo, Interface, UpgradeTree and ShopUI, creating one from
 * its prefab only when none exists, then fades in from black.
 */
using UnityEngine;

public class StageInit : MonoBehaviour {

	public GameObject defaultData;
	public GameObject interfaceData;
	public GameObject upgradeTreeData;
	public GameObject shopUIData;

	// Use this for initialization
	void Awake() {
		// Skipping existing objects prevents duplicates, such as a GameInfo still present from
		// earlier play.
		if(FindObjectOfType<GameInfo>() == null) {
			Instantiate(defaultData);
		}
		
		if(FindObjectOfType<Interface>() == null) {
			Instantiate(interfaceData);
		}
		
		if(FindObjectOfType<UpgradeTree>() == null) {
			Instantiate(upgradeTreeData);
		}
		
		if(FindObjectOfType<ShopUI>() == null) {
			Instantiate(shopUIData);
		}
	}
	
	void Start() {
		CameraFade cameraFade = GameObject.Find("CameraFade").GetComponent<CameraFade>();
		cameraFade.customFade(Color.black, Color.clear, string.Empty, false);
	}
	
	// Update is called once per frame
	void Update() {

	}
}
