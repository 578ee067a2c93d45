/*
 * Reporter that discards every update and needs no setup or teardown.
 */
using UnityEngine;

internal class EmptyStatisticCollector : AbstractStatisticReporter
{
	public override void Write(GameUpdate gameUpdate)
	{
	}

	public override void Init()
	{
	}

	public override void Shutdown()
	{
	}
}
