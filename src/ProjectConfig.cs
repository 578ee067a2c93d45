using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The project's settings, loaded from the "ProjectConfig" resource.
/// </summary>
public class ProjectConfig : MonoBehaviour
{
	public string bundleID = "com.example.puzzle";
	public int Version = 1;
	public int LastBuildVersion = 1;
	public List<Language> Languages = new List<Language> { Language.English, Language.Russian, Language.Spanish, Language.Dutch };
	public string adUnitId = "interstitial-main";
}
