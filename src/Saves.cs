/*
 * Saves and loads campaign progress. Local saves go to PlayerPrefs under keys built from the
 * client uid, and uploads go through OnlineSaves. SaveInfoRequest builds a server request for save
 * info, but only when authenticated. Loading reads the stored data, falls back to the "dev" keys,
 * decrypts it, checks it and deserializes it into The.progress. SoftSave saves locally and raises
 * the enqueOnlineSave flag, which a later SaveProgressToServerIfNeeded call turns into an
 * upload-only save.
 */
using System;
using System.Text;

using UnityEngine;

#pragma warning disable 612, 618

/// <summary>
/// Represents a save info request.
/// </summary>
public class SaveInfoRequest : AbstractRequest
{
    /// <inheritdoc />
    public SaveInfoRequest()
    {
    }

    /// <inheritdoc />
    public override string url => "save/info";

    /// <inheritdoc />
    public override string Serialize() { return "{}"; }

    /// <summary>
    /// Factory method to get a save info request.
    /// </summary>
    /// <returns>A save info request, or null when not authenticated.</returns>
    public static AbstractRequest CreateSaveInfoRequest()
    {
        // With no current auth, no request is built, so callers must handle a null result.
        if (Auth.currentAuth == null)
        {
            return null;
        }
        
        AbstractRequest request =  new SaveInfoRequest();
        // Returns the object that Server.WrapRequest gives back, not the raw SaveInfoRequest.
        return Server.WrapRequest(request);
    }
}

internal static class Saves
{
	public static bool isReady;
    
	/// <summary>
	/// Set by SoftSave; SaveProgressToServerIfNeeded checks it, and a server save clears it.
	/// </summary>
	private static bool enqueOnlineSave;
	
	/// <summary>
	/// Read once from GlobalSetup during static initialization; it is stored under the Format key
	/// and passed with each upload.
	/// </summary>
	private static int CurrentSaveFormatVersion = GlobalSetup.CurrentSaveFormatVersion;

	public static string GetSaveTextAndHash(Progress progress, out string localHash)
	{
        // LoadProgressFromPlainData makes the same reset before Deserialize, so serializing and
        // deserializing start from the same PintHelper state.
        PintHelper.SaveRandom = 0;

		string saveText = progress.Serialize();
		
		// The hash covers the plain text and is stored and uploaded next to it.
		localHash = Encryption.HashString(saveText);
		
		return saveText;
	}
	
    public static Progress LoadProgressFromBytes(string saveHash, byte[] responseBytes)
    {
        var saveRaw = Utils.GetString(responseBytes);
        Progress progress = Progress.Deserialize(saveRaw);
        return progress;
    }
	
	public static void SaveProgress(
        Progress progress,
	    bool postOnServer,
		bool saveLocal = true,
		bool allowBackups = true)
	{
		if (The.gameKind != GameKind.Campaign)
		{
			Debug.Log("SAVE: Ignoring save because not Campaign gameKind: " + The.gameKind);
			return;
		}
		
		if (postOnServer)
		{
			Debug.Log("SAVE: !!!!!!!!!!!!!!!!!!!!!!!!!!!!!! SaveProgress postOnServer=" + postOnServer + " " + progress.GetDescription());
		}
		
		// Any exception from serializing, storing or uploading is only logged, so callers get no
		// failure signal.
		try
		{
		    string plainSaveText = GetSaveTextAndHash(progress, out var hash);
			string profileDescription = progress.GetPackedNiceDescription();
			string encryptedSaveText = plainSaveText;
		
			if (saveLocal)
			{
				SaveToPrefs(profileDescription, encryptedSaveText, hash);
				// SaveCurrentState is called with an empty string only after a local write; the
				// call with the hash below runs whether or not saveLocal is set.
				OnlineSaves.SaveCurrentState(String.Empty);
			}
		
			Debug.Log("SAVE: Progress saved");
		
			OnlineSaves.SaveCurrentState(hash);
		
			if (postOnServer)
			{
		        // The flag is cleared after the upload call, so a throw inside it leaves the flag
		        // unchanged.
		        OnlineSaves.instance.SaveProgress(plainSaveText, profileDescription, hash, true, CurrentSaveFormatVersion);
				
				enqueOnlineSave = false;
			}
		}
		catch (Exception e)
		{
			Debug.Log(e.ToString());
		}
	}
	
	private static void SaveToPrefs(string profileName, string saveText, string hash)
	{
		SaveToPrefsRaw(profileName, saveText, hash, String.Empty);
	}
	
	private static void SaveToPrefsRaw(string profileDescription, string saveText, string hash, string suffix)
	{
		// All four keys share one suffix, and PlayerPrefs.Save at the end writes them together.
		PlayerPrefs.SetString(SaveFileHash(suffix, null), hash);
		PlayerPrefs.SetString(SaveFileData(suffix, null), saveText);
		PlayerPrefs.SetInt(SaveFileFormat(suffix), CurrentSaveFormatVersion);
		PlayerPrefs.SetString(SaveFileName(suffix), profileDescription);
		PlayerPrefs.Save();

		Debug.Log("Save " + profileDescription + " saved to PlayerPrefs");
	}
	
	/// <summary>
	/// For example, uid "abc" with prefix "" and type "Data" gives "Saveabc_Data"; forcePrefix
	/// replaces the uid part.
	/// </summary>
	private static string SaveKey(string prefix, string type, string forcePrefix = null)
	{
		string authPrefix = forcePrefix ?? GetAuthPrefix();
		return String.Format("Save{0}_{1}{2}", authPrefix, prefix, type);
	}

	private static string GetAuthPrefix()
	{
		string uid = Auth.GetClientUid();
		// An empty uid maps to "dev", the same prefix LoadProgressRaw falls back to, so data saved
		// without a uid can still be found.
		if (string.IsNullOrEmpty(uid))
		{
			uid = "dev";
		}
		
		return uid;
	}
	
	public static string SaveFileName(string prefix)
	{
		return SaveKey(prefix, "Name");
	}
	
	public static string SaveFileData(string prefix, string forceAuthPrefix = null)
	{
		return SaveKey(prefix, "Data", forceAuthPrefix);
	}

	public static string SaveFileHash(string prefix, string forceAuthPrefix = null)
	{
		return SaveKey(prefix, "Hash", forceAuthPrefix);
	}
	
	public static string SaveFileFormat(string prefix)
	{
		return SaveKey(prefix, "Format");
	}
	
	public static Progress LoadProgressRaw(string prefix)
	{
		try
		{
			string data = PlayerPrefs.GetString(SaveFileData(prefix));
			string needHash = PlayerPrefs.GetString(SaveFileHash(prefix));

            // The fallback is used only when the current uid's data is empty, and it reads the
            // hash from the same "dev" prefix.
            if (string.IsNullOrEmpty(data))
			{
				string forceAuthPrefix = "dev";
				data = PlayerPrefs.GetString(SaveFileData(prefix, forceAuthPrefix));
				needHash = PlayerPrefs.GetString(SaveFileHash(prefix, forceAuthPrefix));
			}
			
			return LoadProgressFromData(needHash, data);
		}
		catch (FormatException ex)
		{
			throw new InvalidSaveException("CorruptedSaveFile", "Inner exception: " + ex);
		}
		catch (Exception ex)
		{
			Logger.LogError(ex.ToString());
			throw new InvalidSaveException("CorruptedSaveFile", "Inner exception: " + ex);
		}
	}

	public static Progress LoadProgressFromData(string needHash, string data)
	{
		// A null result from decryption is treated as "no save" and yields null instead of an
		// error.
		string decryptedSaveData = Encryption.AutoDecryptJson(data);
		if (decryptedSaveData == null)
		{
			return null;
		}
		
		return LoadProgressFromPlainData(needHash, decryptedSaveData);
	}
	
	public static Progress LoadProgressFromPlainData(string needHash, string plainSaveData)
	{
		if (string.IsNullOrEmpty(plainSaveData))
		{
			Logger.LogWarning("No save file");
            Debug.Log("SAVE: No save file");
			return null;
		}
		
		// Data that decrypted but does not pass IsDecrypted is rejected before any parsing.
		if (!Encryption.IsDecrypted(plainSaveData))
		{
			Debug.LogError("Wrong encoding: " + plainSaveData);
			throw new InvalidSaveException("WrongSaveEncoding", "!Encryption.IsDecrypted(decryptedSaveData)");
		}
		
		try
		{
			Debug.Log("decryptedSaveData:" + plainSaveData);
			
			PintHelper.SaveRandom = 0;

            // CheckSave is set before Deserialize and is not cleared in this method.
            PintHelper.CheckSave = true;
            
            Progress progress = Progress.Deserialize(plainSaveData);
			return progress;
		}
		catch (Exception ex)
		{
			// Logs the member path reached during parsing and clears it; the plain throw keeps the
			// original stack trace.
			Debug.LogError("Exception while parsing save, MemberPathNew: " + PintHelper.MemberPath + ". Exception: " + ex);
			PintHelper.ClearPath();
			throw;
		}
	}
	
	public static bool HasSave()
	{
		return HasSaveRaw(String.Empty);
	}
	
	public static bool HasSaveRaw(string prefix)
	{
		// Only the Data key is checked, so a leftover Name or Hash alone does not count as a save.
		return
			!string.IsNullOrEmpty(PlayerPrefs.GetString( SaveFileData(prefix) ));
	}
	
	public static string LoadDescription(string prefix)
	{
		return PlayerPrefs.GetString(SaveFileName(prefix));
	}
	
	public static void SaveProgress()
	{
		SaveProgress(The.progress, false);
	}
	
	public static void SaveProgressToServer()
	{
		SaveProgress(The.progress, true);
	}
	
	public static Progress LoadSave(bool exceptions)
	{
		// Progress already in memory is returned as is; the disk is read only when The.progress is
		// null.
		if (The.progress == null)
		{
            try
            {
                The.progress = LoadProgressRaw(String.Empty);

				if (The.progress != null)
				{
					The.progress.Check();
					Debug.LogWarning("<<<<<<< LoadProgress " + The.progress.GetDescription());
				}
            }
				catch (Exception ex)
				{
					// When exceptions is false, any load or Check failure replaces the progress
					// with a default save.
					if (exceptions) throw;
				Debug.LogError(ex);
				The.progress = Progress.CreateDefaultSave();
				}
			}
			return The.progress;
		}

	public static Progress LoadSaveOrCreateNew()
	{
		// LoadSave can still return null when nothing is stored, which is covered here.
		Progress progress = LoadSave(false);
		if (progress == null)
			{
			Debug.LogError("Progress = NULL!! Creating DEV progress!");
			The.progress = Progress.CreateDefaultSave();
			}
		
		return The.progress;
		}
	
	public static void DeleteLocalProgress()
	{
		// Removes only the unsuffixed keys for the current uid; keys under the "dev" fallback
		// stay.
		PlayerPrefs.DeleteKey(SaveFileData(String.Empty));
		PlayerPrefs.DeleteKey(SaveFileName(String.Empty));
		PlayerPrefs.DeleteKey(SaveFileFormat(String.Empty));
		PlayerPrefs.DeleteKey(SaveFileHash(String.Empty));

		PlayerPrefs.Save();
	}

	public static void CheckProgress()
	{
		if (The.progress == null)
		{
			Debug.LogError("Progress = NULL!! Creating DEV progress!");
			// LoadSave gives null when no data exists, and the default save covers that case.
			The.progress = LoadSave(false) ?? Progress.CreateDefaultSave();
		}
	}
	
	public static void SoftSave()
	{
		SaveProgress();
		
		// The flag is raised after the local save, so the upload is deferred until
		// SaveProgressToServerIfNeeded runs.
		enqueOnlineSave = true;
	}
	
	public static void SaveProgressToServerIfNeeded()
	{
		if (enqueOnlineSave)
		{
			// saveLocal is false, so PlayerPrefs is not rewritten; only the upload and the hash
			// state update run.
			SaveProgress(The.progress, true, false, false);
		}
	}
}
#pragma warning restore 612, 618
