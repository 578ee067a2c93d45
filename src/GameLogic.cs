using System;
using UnityEngine;

/// <summary>
/// The Game scene's board: its input state; the rest of the board is not in this program.
/// </summary>
public class GameLogic : MonoBehaviour
{
	public bool inputLocked;

	/// <summary>Set while a tool waits for a cell; it answers true when it takes the touch.</summary>
	public Func<CellContent, bool> customTouch;

	void Awake()
	{
		The.gameLogic = this;
	}

	public bool IsInputLocked()
	{
		return inputLocked;
	}

	public bool CustomTouch(CellContent cellContent)
	{
		return customTouch != null && customTouch(cellContent);
	}
}

public class CellContent : MonoBehaviour
{
	public Cell cell;
}

public class Cell
{
	public GameObject candy;
}
