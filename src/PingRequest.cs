#pragma warning disable 612, 618

/// <summary>
/// Represents a ping request.
/// </summary>
public class PingRequest : AbstractRequest {
    /// <inheritdoc />
    public PingRequest () {
    }

    /// <inheritdoc />
    public override string url => "ping";

    /// <inheritdoc />
    public override string Serialize() { return "{}"; }

    /// <summary>
    /// Factory method to create a new ping request.
    /// </summary>
    /// <returns>A new ping request.</returns>
    public static PingRequest GetPingRequest()
    {
        // Returns null if Server.WrapRequest gives back something that is not a PingRequest,
        // because of the "as" cast.
        return Server.WrapRequest(new PingRequest()) as PingRequest;
    }
}
#pragma warning restore 612, 618
