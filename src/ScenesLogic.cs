/*
 * Records the game kind in The.gameKind, then loads a scene by name; the button methods each pass
 * a fixed pair, while LoadMapOrGame picks Game over Map only when The.nextLevel is set.
 */
using UnityEngine;

public static class ScenesLogic
{
	/// <summary>The chosen level when there is one, else the map.</summary>
	public static void LoadMapOrGame()
	{
		Load(The.nextLevel != null ? "Game" : "Map", GameKind.Campaign);
	}

	public static void LoadEditorButton()
	{
		Load("LevelEditor", GameKind.LevelEditor);
	}

	public static void LoadUnCheckedLevelButton()
	{
		Load("Game", GameKind.UncheckedLevels);
	}

	public static void LoadCheckedLevelButton()
	{
		Load("Game", GameKind.CheckedLevels);
	}

	private static void Load(string scene, GameKind gameKind)
	{
		The.gameKind = gameKind;
		Application.LoadLevel(scene);
	}
}
