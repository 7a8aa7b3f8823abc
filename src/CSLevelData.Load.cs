using System.Collections.Generic;
using UnityEngine;

// The other half of CSLevelData: the constructor, made once by CSGlobalData.InitAllMembers, that fills the level
// strings from the text asset Resources/LevelData (one "[section]" line per array, then one string per line;
// blank lines and lines starting with '#' are skipped).
public partial class CSLevelData
{
	private const string DataPath = "LevelData";

	public CSLevelData()
	{
		// The instance is published before the file is read, so it is set even when the asset is
		// missing.
		_instance = this;

		Dictionary<string, List<string>> sections = new Dictionary<string, List<string>>();
		TextAsset data = Resources.Load(DataPath) as TextAsset;
		if (data == null)
		{
			Debug.LogError("CSLevelData: no level data at Resources/" + DataPath);
		}
		else
		{
			List<string> current = null;
			// Trim strips any '\r' left by Windows line endings, so "[name]" is still matched.
			foreach (string raw in data.text.Split('\n'))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == '#')
				{
					continue;
				}
				if (line[0] == '[' && line[line.Length - 1] == ']')
				{
					string name = line.Substring(1, line.Length - 2);
					// A repeated header appends to the existing list instead of replacing it.
					if (!sections.TryGetValue(name, out current))
					{
						current = new List<string>();
						sections[name] = current;
					}
					continue;
				}
				// Lines before the first header are dropped.
				if (current != null)
				{
					current.Add(line);
				}
			}
		}

		_groups = GetSection(sections, "groups");
		_group_count = _groups.Length;
		_levels = GetSection(sections, "levels");
		_level_count = _levels.Length;
		_normal_games = GetSection(sections, "normal_games");
		_normal_game_count = _normal_games.Length;
		_speed_games = GetSection(sections, "speed_games");
		_speed_game_count = _speed_games.Length;
		_arena_games = GetSection(sections, "arena_games");
		_arena_game_count = _arena_games.Length;
		_arena_difficulties = GetSection(sections, "arena_difficulties");
		_arena_difficulty_count = _arena_difficulties.Length;
		_tutorial_games = GetSection(sections, "tutorial_games");
		_tutorial_game_count = _tutorial_games.Length;
	}

	private static string[] GetSection(Dictionary<string, List<string>> _sections, string _name)
	{
		List<string> lines;
		if (!_sections.TryGetValue(_name, out lines))
		{
			// A missing section yields an empty array, so its count is zero.
			return new string[0];
		}
		return lines.ToArray();
	}
}
