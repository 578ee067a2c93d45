using System.Collections.Generic;
using System.Text;

/// <summary>
/// Base class for all requests.
/// </summary>
public abstract class AbstractRequest
{
    /// <summary>
    /// Created on the first AddHeader call, so it stays null while no header has been added.
    /// </summary>
    internal List<KeyValuePair<string, string>> additionalHeaders;

    protected AbstractRequest() {}

    /// <summary>
    /// The url to which the request will be performed.
    /// </summary>
    public abstract string url { get; }

    /// <summary>
    /// Adds a header to the request.
    /// </summary>
    /// <param name="key">Key-component of the header.</param>
    /// <param name="value">Value-component of the header.</param>
    public void AddHeader(string key, string value)
    {
        if (additionalHeaders == null)
        {
            additionalHeaders = new List<KeyValuePair<string, string>>();
        }
        // Duplicate keys are kept as separate entries; nothing here merges or replaces them.
        additionalHeaders.Add(new KeyValuePair<string, string>(key, value));
    }

    /// <inheritdoc />
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(64);
        if (additionalHeaders != null)
        {
            foreach (KeyValuePair<string, string> it in additionalHeaders)
            {
                // Headers are joined with no separator between entries, so this string is only for
                // logs.
                sb.Append(it.Key + ":" + it.Value);
            }
        }
        return string.Format("Request: {0}, headers {1} url: {2}", base.ToString(), sb, url);
    }

    /// <summary>
    /// Serializes the request into a JSON representation.
    /// </summary>
    /// <returns>The request object as a JSON string.</returns>
    public virtual string Serialize()
    {
        // The default request body is an empty JSON object; subclasses override it to send data.
        return "{}";
    }
}
