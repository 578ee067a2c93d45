using System;
using UnityEngine;

/// <summary>
/// The board's input state; the board itself is not in this program.
/// </summary>
public class GameLogic
{
	public bool inputLocked;

	/// <summary>Set while a tool waits for a cell; it answers true when it takes the touch.</summary>
	public Func<CellContent, bool> customTouch;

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
