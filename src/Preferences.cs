using UnityEngine;

/// <summary>
/// The player's progress, kept in PlayerPrefs so it outlives scene loads.
/// </summary>
public class Preferences
{
	static Preferences instance;

	public static Preferences Instance {
		get {
			if (instance == null) {
				instance = new Preferences ();
			}
			return instance;
		}
	}

	/// <summary>
	/// The level being played, 1 until set.
	/// </summary>
	public int Level {
		get { return PlayerPrefs.GetInt ("Level", 1); }
		set { PlayerPrefs.SetInt ("Level", value); }
	}

	/// <summary>
	/// The highest unlocked level, 1 until raised.
	/// </summary>
	public int LevelUnlock {
		get { return PlayerPrefs.GetInt ("LevelUnlock", 1); }
		set { PlayerPrefs.SetInt ("LevelUnlock", value); }
	}

	/// <summary>
	/// Main-menu visits, 0 until raised.
	/// </summary>
	public int RateUs {
		get { return PlayerPrefs.GetInt ("RateUs", 0); }
		set { PlayerPrefs.SetInt ("RateUs", value); }
	}
}
