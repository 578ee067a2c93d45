using Boomlagoon.JSON;

/// <summary>
/// One cell of a tutorial step, read from and written to JSON objects tagged "_t": "TutorialCell".
/// </summary>
[System.Serializable]
public class TutorialCell
{
    public bool highlighted;

    public static TutorialCell DeserializeJson(JsonObject source)
    {
        if (source == null)
            return null;

        TutorialCell target = new TutorialCell();
        JSONValue highlighted = source.GetValue("highlighted");
        target.highlighted = highlighted != null && highlighted.Boolean;
        return target;
    }

    public JsonObject SerializeJson()
    {
        JsonObject target = new JsonObject();
        target.Add("_t", "TutorialCell");
        target.Add("highlighted", highlighted);
        return target;
    }
}
