/// <summary>
/// Carries only a level's Index number.
/// </summary>
public class LevelConfig
{
	public int Index;
}
