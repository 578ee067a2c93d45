/*
 * Keeps the save on the game's server in step with the local one. SaveProgress wraps and posts an
 * upload. Sync asks for the server's save hash; when that hash is present and differs from the one
 * stored for this account, it downloads the save, makes it The.progress and writes it locally.
 * SaveCurrentState stores the hash that Sync compares against.
 */
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// The save kept on the game's server: uploads it, and after sign-in brings the server's save
/// down when it differs from the one kept here.
/// </summary>
public class OnlineSaves {
    public static OnlineSaves instance = new OnlineSaves();

    /// <summary>Keeps the hash of the current local save, per account.</summary>
    public static void SaveCurrentState(string hash) {
        PlayerPrefs.SetString(IntegrationUtils.GetPrefsKeyFor("saveHash"), hash);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The answer's content is not read; the callback only logs the description.
    /// </summary>
    public void SaveProgress(string saveText, string description, string hash, bool overwrite, int format) {
        AbstractRequest request = Server.WrapRequest(new SaveUploadRequest(saveText, description, hash, overwrite, format));
        Server.SendPostRequest(request, delegate(WWWRequest answer) {
            Debug.Log("SAVE: uploaded " + description);
        });
    }

    public void Sync() {
        AbstractRequest infoRequest = SaveInfoRequest.CreateSaveInfoRequest();
        // A null request means no info can be asked for, so Sync ends without contacting the
        // server.
        if (infoRequest == null) {
            return;
        }
        Server.SendPostRequest(infoRequest, delegate(WWWRequest info) {
            JsonObject answer = JsonObject.Parse(info.www.ResponseText());
            string serverHash = answer == null ? null : answer.GetString("hash");
            // An empty or missing server hash, or one equal to the stored local hash, means there
            // is nothing to download.
            if (string.IsNullOrEmpty(serverHash) || serverHash == PlayerPrefs.GetString(IntegrationUtils.GetPrefsKeyFor("saveHash"))) {
                return;
            }
            Server.SendPostRequest(LoadSaveRequest.CreateLoadSaveRequest(), delegate(WWWRequest load) {
                // The server hash is passed along with the bytes. A null result leaves the current
                // progress and the local save untouched.
                Progress progress = Saves.LoadProgressFromBytes(serverHash, load.www.bytes);
                if (progress != null) {
                    Debug.Log("SAVE: restored from server " + progress.GetDescription());
                    The.progress = progress;
                    Saves.SaveProgress();
                }
            });
        });
    }
}

/// <summary>
/// The upload body posted to "save/upload"; its fields are sent exactly as given.
/// </summary>
class SaveUploadRequest : AbstractRequest {
    private readonly string save, description, hash;
    private readonly bool overwrite;
    private readonly int format;

    public SaveUploadRequest(string save, string description, string hash, bool overwrite, int format) {
        this.save = save;
        this.description = description;
        this.hash = hash;
        this.overwrite = overwrite;
        this.format = format;
    }

    public override string url { get { return "save/upload"; } }

    public override string Serialize() {
        return new JsonObject {
            {"_t", "SaveUploadRequest"},
            {"save", save},
            {"description", description},
            {"hash", hash},
            {"overwrite", overwrite},
            {"format", format}
        }.ToString();
    }
}
