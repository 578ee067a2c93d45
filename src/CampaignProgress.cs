/*
 * Keeps a campaign's save progress, which is a record per level keyed by level index plus the
 * highest unlocked index, and converts it to and from JSON text. SerializeJson and DeserializeJson
 * use the same keys, and CampaignProgress hands each level entry to LevelProgress. Every member is
 * written or read between a PintHelper.PushMemberName and PopMemberName call, so pushes and pops
 * stay balanced. Gameplay code moves the unlock index with UnlockLevel and CompleteLevel and
 * reaches level records through GetLevelProgress.
 */
using UnityEngine;

public class CampaignProgress
{
	public DictionaryFixed<int,LevelProgress> levelProgress = new DictionaryFixed<int,LevelProgress>();
	public pint maxUnlockedLevelIndex = 0;
	
	public CampaignProgress()
	{
	}
	
	public static CampaignProgress Deserialize( string s )
	{
		return DeserializeJson( Boomlagoon.JSON.JsonObject.Parse( s ) );
	}
	
	public static CampaignProgress DeserializeJson( Boomlagoon.JSON.JsonObject source )
	{
		if( source == null ) return null;
		CampaignProgress result = new CampaignProgress();
		PintHelper.PushMemberName( "levelProgress" );
		{
			Boomlagoon.JSON.JsonObject val = source.GetObject( "levelProgress" );
			if( val != null )
			{
				result.levelProgress = new DictionaryFixed<int,LevelProgress>();
				foreach( var kvpVal in val )
				{
					int key;
					// JSON keys are strings, so a leading '+' is stripped and "+3" maps to level
					// 3; a key that still fails to parse comes out as 0.
					int.TryParse( kvpVal.Key.TrimStart( new char[]{'+'} ), out key );
					PintHelper.PushMemberName( key.ToString() );
					LevelProgress el = LevelProgress.DeserializeJson( kvpVal.Value.Obj );
					PintHelper.PopMemberName();
					result.levelProgress.Add( key, el );
				}
			}
		}
		PintHelper.PopMemberName();
		PintHelper.PushMemberName( "maxUnlockedLevelIndex" );
		// The stored value comes from EncryptForSave on write and is read back through pint.Parse.
		result.maxUnlockedLevelIndex = pint.Parse( source.GetValue( "maxUnlockedLevelIndex" ) );
		PintHelper.PopMemberName();
		return result;
	}
	
	public string Serialize()
	{
		return SerializeJson().ToString();
	}
	
	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		Boomlagoon.JSON.JsonObject result = new Boomlagoon.JSON.JsonObject();
		
		// The "_t" type tag is written, but DeserializeJson never reads it.
		result.Add( "_t", "CampaignProgress" );
		PintHelper.PushMemberName( "levelProgress" );
		if( levelProgress != null )
		{
			Boomlagoon.JSON.JsonObject val = new Boomlagoon.JSON.JsonObject();
			foreach( var kvpVal in levelProgress )
			{
				PintHelper.PushMemberName( kvpVal.Key.ToString() );
				if( val != null ) val.Add( kvpVal.Key.ToString(), kvpVal.Value.SerializeJson() );
				PintHelper.PopMemberName();
			}
			result.Add( "levelProgress", val );
		}
		PintHelper.PopMemberName();
		PintHelper.PushMemberName( "maxUnlockedLevelIndex" );
		result.Add( "maxUnlockedLevelIndex", maxUnlockedLevelIndex.EncryptForSave() );
		PintHelper.PopMemberName();
		
		return result;
	}
	
	public void UnlockLevel( int index )
	{
		// Max keeps the index from moving backward: unlocking 2 when 5 is already unlocked leaves
		// 5.
		maxUnlockedLevelIndex = Mathf.Max( maxUnlockedLevelIndex, index );
	}
	
	public LevelProgress GetLevelProgress( int index )
	{
		LevelProgress lp;
		if( levelProgress.TryGetValue( index, out lp ) )
		{
			return lp;
		}
		
		// A missing entry is created with MaxScores 0 and stored, so later changes to the returned
		// object persist, and IsCompleted stays false until a score is set.
		lp = new LevelProgress( 0 );
		levelProgress[ index ] = lp;
		return lp;
	}
	
	public void CompleteLevel( int index )
	{
		// Completing a level unlocks the next one: completing 4 with 2 unlocked raises the index
		// to 5.
		maxUnlockedLevelIndex = Mathf.Max( maxUnlockedLevelIndex, index+1 );
	}
}

public class LevelProgress
{
	public int MaxScores;
	public int TimesFailed;
	
	public LevelProgress()
	{
	}
	
	public LevelProgress( int maxScores )
	{
		MaxScores = maxScores;
	}
	
	public static LevelProgress Deserialize( string s )
	{
		return DeserializeJson( Boomlagoon.JSON.JsonObject.Parse( s ) );
	}
	
	public static LevelProgress DeserializeJson( Boomlagoon.JSON.JsonObject source )
	{
		if( source == null ) return null;
		LevelProgress result = new LevelProgress();
		PintHelper.PushMemberName( "MaxScores" );
		result.MaxScores = (int)source.GetLong( "MaxScores" );
		PintHelper.PopMemberName();
		PintHelper.PushMemberName( "TimesFailed" );
		result.TimesFailed = (int)source.GetLong( "TimesFailed" );
		PintHelper.PopMemberName();
		return result;
	}
	
	public string Serialize()
	{
		return SerializeJson().ToString();
	}
	
	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		Boomlagoon.JSON.JsonObject result = new Boomlagoon.JSON.JsonObject();
		
		result.Add( "_t", "LevelProgress" );
		PintHelper.PushMemberName( "MaxScores" );
		result.Add( "MaxScores", MaxScores );
		PintHelper.PopMemberName();
		PintHelper.PushMemberName( "TimesFailed" );
		result.Add( "TimesFailed", TimesFailed );
		PintHelper.PopMemberName();
		
		return result;
	}
	
	public bool IsCompleted()
	{
		return MaxScores > 0;
	}
}
