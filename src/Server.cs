/*
 * Sends requests as coroutines started through Integration. SendPostRequestArray starts
 * SendPostRequestArrayCoroutine, which copies the request's extra headers, posts the serialized
 * body as UTF-8 and waits for the WWW to finish. The outcome is wrapped as a WWWRequest that holds
 * the request and a WWWResponse. It goes to onSuccess when WWW reports no error, otherwise to
 * onFail, or to the error log when there is no onFail. WrapRequest adds the uid and protocol
 * headers, and the request factories pass new requests through it. WWWRequestEncoder turns a
 * response body that is a JSON array into a list through a decoder given by the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// The client of the game's server: every request is a POST of its JSON body to url + its url.
/// </summary>
public static class Server {
    /// <summary>Where the game's server answers; a setting, this machine by default.</summary>
    public static string url = "http://localhost:8080/";

    /// <summary>Adds the client uid and the protocol version as headers.</summary>
    public static AbstractRequest WrapRequest(AbstractRequest request) {
        request.AddHeader("uid", Auth.GetClientUid());
        request.AddHeader("protocol", GlobalSetup.networkProtocolVersion.ToString());
        return request;
    }

    public static void SendPostRequest(AbstractRequest request, Action<WWWRequest> onSuccess) {
        // With no onFail, a failure only reaches the error log.
        SendPostRequestArray(request, null, onSuccess, null);
    }

    public static void SendPostRequestArray(AbstractRequest request, List<AbstractRequest> requests, Action<WWWRequest> onSuccess, Action<WWWRequest> onFail) {
        Integration.StartCoroutine(SendPostRequestArrayCoroutine(request, requests, onSuccess, onFail));
    }

    public static IEnumerator SendPostRequestArrayCoroutine(AbstractRequest request, List<AbstractRequest> requests, Action<WWWRequest> onSuccess, Action<WWWRequest> onFail) {
        // Stays empty when the request has no extra headers; a repeated key keeps its last value.
        var headers = new Dictionary<string, string>();
        if (request.additionalHeaders != null) {
            foreach (KeyValuePair<string, string> header in request.additionalHeaders) {
                headers[header.Key] = header.Value;
            }
        }
        WWW www = new WWW(url + request.url, Encoding.UTF8.GetBytes(request.Serialize()), headers);
        // Yielding the WWW resumes the coroutine once the download has finished or failed.
        yield return www;
        var answer = new WWWRequest(request, new WWWResponse(www));
        if (www.error == null) {
            onSuccess(answer);
        } else if (onFail != null) {
            onFail(answer);
        } else {
            Debug.LogError("Request failed: " + request + " error: " + www.error);
        }
    }
}

public class WWWRequest {
    public readonly AbstractRequest request;
    public readonly WWWResponse www;

    public WWWRequest(AbstractRequest request, WWWResponse www) {
        this.request = request;
        this.www = www;
    }

    public override string ToString() {
        return request.ToString();
    }
}

/// <summary>
/// What came back: exception is null on success, the error otherwise.
/// </summary>
public class WWWResponse {
    public readonly string exception;
    public readonly byte[] bytes;

    public WWWResponse(WWW www) {
        exception = www.error;
        bytes = www.bytes;
    }

    public string ResponseText() {
        // Decodes the body as UTF-8.
        return Utils.GetString(bytes);
    }
}

public static class WWWRequestEncoder {
    public static List<T> DecodeResponseArray<T>(WWWRequest request, Func<JsonObject, T> decoder) {
        var result = new List<T>();
        // Each element is handed to decoder as i.Obj, so elements are expected to be JSON objects;
        // the list keeps the array's order.
        foreach (JSONValue i in JSONArray.Parse(request.www.ResponseText())) {
            result.Add(decoder(i.Obj));
        }
        return result;
    }
}
