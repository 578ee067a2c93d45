/*
 * Shows this button only while ads are enabled and opens the payment popup on click. Sync
 * re-applies the visibility later, and Remove hides the button regardless.
 */
using UnityEngine;

public class removeads : MonoBehaviour {
    void Awake() {
        if (ZenmerexHelper.ShowAds()) {
            Sync();
        } else {
            NGUITools.SetActive(this.gameObject, false);
        }
    }

    public void Sync() {
        if (ZenmerexHelper.ShowAds() == true) {
            NGUITools.SetActive(this.gameObject, true);
        } else {
            NGUITools.SetActive(this.gameObject, false);
        }
    }

    public void Remove() {
        NGUITools.SetActive(this.gameObject, false);
    }

    void OnClick() {
        IntegrationCallbacks.ShowPopup(PopupKind.PaymentWindow);
    }

    public void MoreGames() {
        // Tries the store search first and falls back to the web store page through Utils if that
        // throws.
        try {
            Application.OpenURL("market://search?q=pub:Puzzle+Games+-+ZenmerexGames");
        } catch {
            Utils.OpenURL("https://play.google.com/store/apps/developer?id=Puzzle+Games+-+ZenmerexGames");
        }
    }
}
