/*
 * Keeps the static list of pictures and picks which one to play next. Initialize builds the list
 * once: each play-order slot gets a physical picture folder and a special spot number from two
 * parallel tables, and Check_AllImageAvailable is subscribed to a change event when Achievements.I
 * exists. RandomLevel prefers an unlocked picture that was never played; otherwise it draws random
 * unlocked pictures while avoiding an immediate repeat. Each pick is counted as played, and a
 * forced level overrides the choice until a replay clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class Pictures
{
    #region static

    private static Picture[] _Pictures;

    #endregion static

    public static int hack_force_level = -1;
    public static int previous_index = -1;
    public static bool is_replay = false;

    private static bool _Started = false;

    /// <summary>
    /// Codes not listed are parsed as an int from the fifth character on, so "1.0.12" gives 12 and
    /// thus 9; int.Parse throws if that part is not numeric, and Substring throws if the code is
    /// shorter than four characters.
    /// </summary>
    public static int maxNbPicturesCanBuy {
        get {
            switch (PluginScript.Instance.versionCode) {
            case "1.0.0":
                return 7;
            case "1.0.1":
                return 7;
            case "1.0.2":
                return 8;
            case "1.0.3":
                return 9;
            default:
                if (int.Parse(PluginScript.Instance.versionCode.Substring(4, PluginScript.Instance.versionCode.Length - 4)) > 3) {
                    return 9;
                } else {
                    return 7;
                }
            }
        }
    }

    /// <summary>
    /// Same fallback as maxNbPicturesCanBuy; for the listed codes the value equals it or is one
    /// lower.
    /// </summary>
    public static int lastNbPicturesCanBuy {
        get {
            switch (PluginScript.Instance.versionCode) {
            case "1.0.0":
                return 7;
            case "1.0.1":
                return 7;
            case "1.0.2":
                return 7;
            case "1.0.3":
                return 8;
            default:
                if (int.Parse(PluginScript.Instance.versionCode.Substring(4, PluginScript.Instance.versionCode.Length - 4)) > 3) {
                    return 9;
                } else {
                    return 7;
                }
            }
        }
    }

    /// <summary>
    /// Physical folder number for each play-order slot; Initialize reads _SpecialSpots at the same
    /// indices, so the two tables must have the same length.
    /// </summary>
    private static int[] _PictureIndex = new int[]{
        7,  //oggyplanche_7
            4,  //oggyplanche_4
            2,  //oggyplanche_2
            9,  //oggyplanche_9
            10, //oggyplanche_10
            3,  //oggyplanche_3
            1,  //oggyplanche_1
            6,  //oggyplanche_6
            8,  //oggyplanche_8
            5,  //oggyplanche_5
    };

    /// <summary>
    /// Special spot number for each slot, passed to Picture and compared there against bloc names
    /// as a string.
    /// </summary>
    private static int[] _SpecialSpots = new int[]{

        40, // oggyplanche_7
            26, // oggyplanche_4
        16, // oggyplanche_2
        9,  // oggyplanche_9
        39, // oggyplanche_10
        39, // oggyplanche_3
        33, // oggyplanche_1
        25, // oggyplanche_6
        13, // oggyplanche_8
        26, // oggyplanche_5
    };

    #region public

    public static void Initialize()
    {
        // The guard keeps repeated calls from rebuilding the pictures or subscribing the handler
        // twice.
        if (_Started)
        {
            return;
        }
        _Started = true;

        _Pictures = new Picture[_PictureIndex.Length];
        
        for (int i = 0; i < _Pictures.Length; ++i)
        {
            _Pictures[i] = new Picture(i, _PictureIndex[i], _SpecialSpots[i]);
        }

        if(Achievements.I != null) {
            Achievements.I.nb_images_bought.OnChange += Check_AllImageAvailable;
        }
    }

    private static void Check_AllImageAvailable(int numLevelsUnlocked)
    {
        // The incoming count is incremented before the comparison, so with 10 pictures the button
        // is disabled once the event reports 9.
        numLevelsUnlocked++;
        
        bool show_button_buy_coins = numLevelsUnlocked == _Pictures.Length;
        // Looks the button up by name in the scene; nothing happens if it is not there.
        if (show_button_buy_coins && GameObject.Find("BTN Buy More Coins") != null)
        {
            GameObject.Find("BTN Buy More Coins").GetComponent<ButtonSprite>().state = ButtonSprite.S.UNUSABLE;
        }
    }

    #endregion public

    #region getters

    public static Picture[] Items
    {
        get
        {
            return _Pictures;
        }
    }

    public static int Count
    {
        get
        {
            // Zero before Initialize has run.
            return _Pictures != null ? _Pictures.Length : 0;
        }
    }

    public static Picture RandomLevel()
    {
        int i = -1;

        // Selection order: the only picture when there is just one, then a forced level, then the
        // last unlocked and unplayed picture, then a random unlocked picture different from the
        // previous pick.
        if (_Pictures.Length == 1)
        {
            i = 0;
        }
        else if (hack_force_level >= 0)
        {
            i = hack_force_level;

            // A replay consumes the forced level so the next call selects normally; otherwise the
            // forced level stays in effect across calls.
            if (is_replay)
            {
                is_replay = false;
                hack_force_level = -1;
            }
        }
        else
        {
            // Keeps the highest index that qualifies, because later matches overwrite i.
            for (int n = 0; n < _Pictures.Length; ++n)
            {
                Picture _p = _Pictures[n];

                if (_p.available.Value && _p.nb_played.Value == 0)
                {
                    i = n;
                }
            }

            if (i == -1)
            {
                List<Picture> levels = new List<Picture>();
                for (int n = 0; n < _Pictures.Length; ++n)
                {
                    levels.Add(_Pictures[n]);
                }

                // roll it

                while (levels.Count > 0)
                {
                    // Random.value can return 1, so roll is capped at the last index.
                    int roll = Mathf.Min((int)(Random.value * levels.Count), levels.Count - 1);
                    Picture _p = levels[roll];
                    // Each drawn candidate is removed, so the loop ends once every picture has
                    // been tried.
                    levels.Remove(_p);
                    i = System.Array.IndexOf(_Pictures, _p);

                    // A rejected draw resets i, so if every draw is rejected, i stays -1.
                    if (i == previous_index)
                    {
                        // Again !
                        i = -1;
                    }
                    else if (!_p.available.Value)
                    {
                        i = -1;
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        // When no choice was acceptable, the previous pick is played again.
        if (i == -1)
        {
            i = previous_index;
        }
        previous_index = i;
        Picture p = _Pictures[i];
        // Counting the play here takes this picture out of the unplayed preference on later calls.
        p.nb_played.Value++;

        return p;
    }

	/// <summary>
	/// Matches by purchase id, which Picture builds from its virtual index.
	/// </summary>
	public static Picture FindLevel(string id) {

        if (_Pictures == null)
        {
            return null;
        }

        for (int i = 0; i < _Pictures.Length; ++i )
        {
            Picture p = _Pictures[i];
            
            if ( p.inappID == id)
            {
                return p;
            }
        }
		
        return null;
	}

    #endregion getters
}
