/*
 * Static slots for the payment service, the current and next level, game logic, progress and game
 * kind, plus a lazily loaded ProjectConfig.
 */
using System;
using ECS;
using MNet;
using UnityEngine;

public static class The
{
	public static AbstractPaymentService paymentService;

	public static LevelConfig nextLevel;

	public static LevelConfig level;

	public static GameLogic gameLogic;

	public static Progress progress;

	public static GameKind gameKind;

	private static ProjectConfig _config;

	public static ProjectConfig config
	{
		get
		{
			if (The._config == null)
			{
				// Loaded once from Resources as a GameObject and cached apart from
				// GlobalSetup.projectConfig.
				The._config = (Resources.Load("ProjectConfig") as GameObject).GetComponent<ProjectConfig>();
			}
			return The._config;
		}
	}
}
