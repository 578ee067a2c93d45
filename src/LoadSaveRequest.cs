/// <summary>
/// Builds a save/load request with an empty JSON body and wraps it through Server, or returns null
/// when nobody is authenticated.
/// </summary>
class LoadSaveRequest : AbstractRequest {
    public LoadSaveRequest() {
    }

    public override string url { get { return "save/load"; } }

    public override string Serialize() {
        return "{}";
    }

    public static AbstractRequest CreateLoadSaveRequest() {
        if (Auth.currentAuth == null) {
            return null;
        }

        var request = new LoadSaveRequest();
        return Server.WrapRequest(request);
    }
}
