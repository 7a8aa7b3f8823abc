/*
 * Keeps several lists of strings (groups, levels, and normal, speed, arena and tutorial games),
 * each with a count and a getter that returns an empty string for any index outside 0..count-1.
 * The bounds checks use the count fields rather than the array lengths, so each count must not
 * exceed its array's length. Arena difficulty entries take the form "difficulty@list", and
 * GetArenaGamesByDifficulty turns the matching entry's comma list into game numbers. Instance only
 * returns the static field, which stays null until something assigns it.
 */
using UnityEngine;

public partial class CSLevelData
{ 
	/// <summary>
	/// Shared instance exposed through Instance; nothing in this class sets it.
	/// </summary>
	private static CSLevelData _instance = null;
    
    public static CSLevelData Instance
	{
		get
		{
			return _instance;
		}	
	}
	
	private int _group_count;
	private string[] _groups;
	
	public int GroupCount
	{
	       get
	       {
	                return _group_count;
	       }	       
	}
		
	public string GetGroup(int _index)
	{
	       if(_index < 0 || _index >= _group_count)
	       {
	              return string.Empty;
	       }
	       
	       return _groups[_index];
	}
	
	private int _level_count;
	private string[] _levels;
	
	public int LevelCount
	{
	       get
	       {
	                return _level_count;
	       }	       
	}
		
	public string GetLevel(int _index)
	{
	       if(_index < 0 || _index >= _level_count)
	       {
                     return string.Empty;
	       }
	       
	       return _levels[_index];
	}

    private int _normal_game_count;
    private string[] _normal_games;

    public int NormalGameCount
    {
        get
        {
            return _normal_game_count;
        }
    }

    public string GetNormalGame(int _index)
    {
        if (_index < 0 || _index >= _normal_game_count)
        {
            return string.Empty;
        }

        return _normal_games[_index];
    }
   
    private int _speed_game_count;
    private string[] _speed_games;

    public int SpeedGameCount
    {
        get
        {
            return _speed_game_count;
        }
    }

    public string GetSpeedGame(int _index)
    {
        if (_index < 0 || _index >= _speed_game_count)
        {
            return string.Empty;
        }

        return _speed_games[_index];
    }

    private int _arena_game_count;
    private string[] _arena_games;

    public int ArenaGameCount
    {
        get
        {
            return _arena_game_count;
        }
    }

    public string GetArenaGame(int _index)
    {
        if (_index < 0 || _index >= _arena_game_count)
        {
            return string.Empty;
        }

        return _arena_games[_index];
    }

    private int _arena_difficulty_count;
    private string[] _arena_difficulties;
    
    /// <summary>
    /// Takes the first entry that starts with "difficulty@". Requiring the match at index 0 keeps
    /// difficulty 2 from matching "12@...", where "2@" sits at index 1.
    /// </summary>
    public int[] GetArenaGamesByDifficulty(int _difficulty)
    {
        string diff = _difficulty.ToString();
        string gs = string.Empty;
        for (int i = 0; i < _arena_difficulty_count; i++)
        {
            string gsd = _arena_difficulties[i];

            int idx = gsd.IndexOf(diff + '@');
            if (idx == 0)
            {
                // Drops the difficulty digits and the '@'; for difficulty 2 and entry "2@3,7,x",
                // gs becomes "3,7,x".
                gs = gsd.Substring(diff.Length + 1);
                break;
            }
        }

        // Returns null both when no entry matches and when the matching entry has nothing after
        // the '@'.
        if(string.IsNullOrEmpty(gs))
        {
            return null;
        }

        string[] gss = gs.Split(',');
        int[] games = new int[gss.Length];
        for (int i = 0; i < gss.Length; i++)
        {
            // Any item that is not an integer becomes -1, so "3,7,x" yields [3, 7, -1]; an empty
            // item such as the one in "3,,7" also becomes -1.
            if(!int.TryParse(gss[i], out games[i]))
            {
                games[i] = -1;
            }
        }

        return games;
    }
    
    private int _tutorial_game_count;
    private string[] _tutorial_games;

    public int TutorialGameCount
    {
        get
        {
            return _tutorial_game_count;
        }
    }

    public string GetTutorialGame(int _index)
    {
        if (_index < 0 || _index >= _tutorial_game_count)
        {
            return string.Empty;
        }

        return _tutorial_games[_index];
    }    
}
