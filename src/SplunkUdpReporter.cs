/*
 * Sends each serialized update as one UTF-8 UDP datagram to an endpoint resolved once in Init.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

internal class SplunkUdpReporter : AbstractStatisticReporter
{
	private IPEndPoint remoteEndPoint;

	private UdpClient client;

	public override void Write(GameUpdate gameUpdate)
	{
		string s = gameUpdate.Serialize();
		byte[] bytes = Encoding.UTF8.GetBytes(s);
		try
		{
			this.client.Send(bytes, bytes.Length, this.remoteEndPoint);
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.Log("Failed to flush stats:" + ex);
			// A failed send turns statistics off globally, so later flushes and error reports
			// stop.
			StatisticsSetup.statisticEnabled = false;
		}
	}

	public override void Init()
	{
		// Resolution is synchronous and uses the first address; an empty list throws, which the
		// collector's Init catches before calling Shutdown.
		IPHostEntry hostEntry = Dns.GetHostEntry(StatisticsSetup.splunkDomain);
		IPAddress address = hostEntry.AddressList[0];
		this.remoteEndPoint = new IPEndPoint(address, StatisticsSetup.splunkPort);
		this.client = new UdpClient();
	}

	public override void Shutdown()
	{
		// The null check lets Shutdown run after a failed Init or more than once.
		if (this.client != null)
		{
			this.client.Close();
			this.client = null;
		}
	}
}
