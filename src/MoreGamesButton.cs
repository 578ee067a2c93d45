/*
 * Shows this button only while the more-games check passes, and Sync can be called again to
 * re-apply that. A click opens the publisher's store search.
 */
using UnityEngine;

public class MoreGamesButton: MonoBehaviour {
    void Awake() {
        Sync();
    }

    public void Sync() {
        if (ZenmerexHelper.ShowMoreGames() == true) {
            NGUITools.SetActive(this.gameObject, true);
        } else {
            NGUITools.SetActive(this.gameObject, false);
        }
    }

    public void Remove() {
        NGUITools.SetActive(this.gameObject, false);
    }

    void OnClick() {
        Debug.Log("Opening More Games!");
        MoreGames();
    }


    public void MoreGames() {
        try {
            Application.OpenURL("market://search?q=pub:Puzzle+Games+-+ZenmerexGames");
        } catch {
            Utils.OpenURL("https://play.google.com/store/apps/developer?id=Puzzle+Games+-+ZenmerexGames");
        }
    }
}
