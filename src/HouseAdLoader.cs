/*
 * Hides the optional houseAdPrefabFake object at start, then adds houseAdPrefab as a child of this
 * object only when ads are enabled.
 */
using UnityEngine;

public class HouseAdLoader: MonoBehaviour {
    public GameObject houseAdPrefab;
    public GameObject houseAdPrefabFake;

    void Start() {
        if (houseAdPrefabFake != null) {
            NGUITools.SetActive(houseAdPrefabFake, false);
        }

        if (ZenmerexHelper.ShowAds() == true) {
            NGUITools.AddChild(this.gameObject, houseAdPrefab);
        }
	}
}
