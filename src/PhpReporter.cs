/*
 * Sends each batched update as an HTTP GET to the configured URL, with the serialized payload,
 * client id and partner URL-escaped into the query string, and issues the request from a
 * coroutine.
 */
using System.Collections;
using UnityEngine;

internal class PhpReporter : AbstractStatisticReporter
{
	public override void Write(GameUpdate gameUpdate)
	{
		string text = gameUpdate.Serialize();
		string serialized = WWW.EscapeURL(text);
		string clientId = WWW.EscapeURL(Auth.GetClientUid());
		string partner = WWW.EscapeURL(PartnerSetup.partner.ToString());
		string request = string.Format("{0}?s={1}&clientid={2}&partner={3}", StatisticsSetup.PhpUrl, serialized, clientId, partner);
		// Serialization happens here, synchronously, before the coroutine starts, so the payload
		// is already built when Write returns.
		Integration.StartCoroutine(PhpReporter.SendRequest(request));
	}

	private static IEnumerator SendRequest(string request)
	{
		WWW www = new WWW(request);
		// Yielding lets the request finish without blocking the caller; the response is never
		// read.
		yield return www;
	}

	public override void Init()
	{
	}

	public override void Shutdown()
	{
	}
}
