/// <summary>
/// Contract for statistic sinks: set up, receive batched updates, release.
/// </summary>
public abstract class AbstractStatisticReporter
{
	public abstract void Write(GameUpdate gameUpdate);

	public abstract void Init();

	public abstract void Shutdown();
}
