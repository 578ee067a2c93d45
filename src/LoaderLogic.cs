using UnityEngine;

/// <summary>
/// The game's start: sets up the project, statistics, payment service, wallet and save, then loads
/// the main menu. Its object, which runs the server coroutines, outlives the scene loads.
/// </summary>
public class LoaderLogic : MonoBehaviour
{
	/// <summary>Set when the main menu opens on a black screen, so it fades in.</summary>
	public static bool WasBlackScreen;

	void Start()
	{
		DontDestroyOnLoad(gameObject);
		GlobalSetup.SetProjectConfig(null);
		StatisticCollector.Init();
		Application.logMessageReceived += OnLog;
		Payments.CreatePaymentService(gameObject);
		Payments.InitPaymentService();
		IntegrationCallbacks.ShowGiftsAndBonusesPopup = delegate { GiftsAndBonusesPopup.ShowPopup(); };
		Saves.LoadSaveOrCreateNew();
		WasBlackScreen = true;
		Application.LoadLevel("MainMenu");
	}

	private static void OnLog(string condition, string stackTrace, LogType type)
	{
		StatisticCollector.Error(type, condition, stackTrace, type == LogType.Exception);
	}
}
