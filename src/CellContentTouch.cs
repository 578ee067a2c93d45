/*
 * Relays mouse press, drag and release on a cell's content to that cell's candy, letting game
 * logic claim presses first.
 */
using UnityEngine;

public class CellContentTouch : MonoBehaviour {
	CellContent cellContent;

	bool chosen = false;
	bool selected = false;

	int sx, sy;
	Vector3 originPosition;

	void Start () {
		cellContent = GetComponent<CellContent>();
	}

	void OnMouseDown () {
		if (The.gameLogic.IsInputLocked() || IngamePopup.PopupsShown())
			return;
		
		if (!The.gameLogic.CustomTouch(cellContent))
			if (cellContent.cell.candy != null)
				cellContent.cell.candy.SendMessage("OnMouseDown");
	}
	
	/// <summary>
	/// Release and drag skip the lock and popup check, so they still reach the candy.
	/// </summary>
	void OnMouseUp () {
		if (cellContent.cell.candy != null) {
			cellContent.cell.candy.SendMessage("OnMouseUp");
		}
	}	
	
	void OnMouseDrag () {
		if (cellContent.cell.candy != null) {
			cellContent.cell.candy.SendMessage ("OnMouseDrag");
		}
	}
}
