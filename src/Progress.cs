/*
 * Holds the player's save as a map from campaign to its progress, read from and written to JSON.
 * PintHelper member names are pushed and popped in pairs around each nested value, in both
 * directions. Check and CreateDefaultSave make sure the first campaign is present.
 */
using System;
using System.Linq;
using System.Text;
using Boomlagoon.JSON;

/// <summary>
/// The save: the progress of each campaign played.
/// </summary>
public class Progress
{
	public DictionaryFixed<Campaign, CampaignProgress> campaigns = new DictionaryFixed<Campaign, CampaignProgress>();

	public static Progress Deserialize( string s )
	{
		return DeserializeJson( JsonObject.Parse( s ) );
	}

	public static Progress DeserializeJson( JsonObject source )
	{
		// A null object, such as text that did not parse, gives null rather than an empty save.
		if( source == null ) return null;
		Progress result = new Progress();
		PintHelper.PushMemberName( "campaigns" );
		JsonObject val = source.GetObject( "campaigns" );
		if( val != null )
		{
			foreach( var kvpVal in val )
			{
				PintHelper.PushMemberName( kvpVal.Key );
				// Keys must be Campaign member names; an unknown name makes Enum.Parse throw.
				Campaign key = (Campaign)Enum.Parse( typeof(Campaign), kvpVal.Key );
				result.campaigns.Add( key, CampaignProgress.DeserializeJson( kvpVal.Value.Obj ) );
				PintHelper.PopMemberName();
			}
		}
		PintHelper.PopMemberName();
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		JsonObject result = new JsonObject();
		// The "_t" tag names the type; DeserializeJson does not read it.
		result.Add( "_t", "Progress" );
		PintHelper.PushMemberName( "campaigns" );
		JsonObject val = new JsonObject();
		foreach( var kvpVal in campaigns )
		{
			PintHelper.PushMemberName( kvpVal.Key.ToString() );
			val.Add( kvpVal.Key.ToString(), kvpVal.Value.SerializeJson() );
			PintHelper.PopMemberName();
		}
		result.Add( "campaigns", val );
		PintHelper.PopMemberName();
		return result;
	}

	public static Progress CreateDefaultSave()
	{
		Progress progress = new Progress();
		progress.Check();
		return progress;
	}

	/// <summary>
	/// Puts the first campaign back when a save lacks it.
	/// </summary>
	public void Check()
	{
		if( !campaigns.ContainsKey( Campaign.FirstCampaign ) )
		{
			campaigns.Add( Campaign.FirstCampaign, new CampaignProgress() );
		}
	}

	public Campaign GetMaxUnlockedCampaign()
	{
		// Max follows the enum's order, so a save with FirstCampaign and ThirdCampaign returns
		// ThirdCampaign; an empty save gives FirstCampaign.
		return campaigns.Count == 0 ? Campaign.FirstCampaign : campaigns.Keys.Max();
	}

	public string GetDescription()
	{
		StringBuilder sb = new StringBuilder();
		foreach( var kvpVal in campaigns )
		{
			sb.AppendFormat( "{0}: {1}; ", kvpVal.Key, kvpVal.Value.maxUnlockedLevelIndex );
		}
		return sb.ToString();
	}

	public string GetPackedNiceDescription()
	{
		Campaign campaign = GetMaxUnlockedCampaign();
		CampaignProgress progress;
		campaigns.TryGetValue( campaign, out progress );
		// A missing entry reads as level 0; an empty save gives "FirstCampaign 0".
		return string.Format( "{0} {1}", campaign, progress == null ? 0 : (int)progress.maxUnlockedLevelIndex );
	}
}
