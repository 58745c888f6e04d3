/*
 * Represents one playable picture. Construction loads the picture's bloc layout and binds its
 * progress values to persistent storage, and the background texture and sprite atlas are loaded on
 * first access. The virtual index keys all saved progress and the purchase id, while the physical
 * index picks the resource folder. FreeMemory releases the lazily loaded assets, so the next
 * property access loads them again.
 */
using System;
using UnityEngine;

public sealed class Picture
{
    public string price = "?";
    public int cost = 200;
    public Persistant_int special_spot;
    public Persistant_int best_stars;
    public Persistant_int nb_played;
    public Persistant_bool[] found_spots;
    public Persistant_bool available;

    public string special_spot_name;
    public string[] spots_name;

    public int index;
    public int physicalIndex;
    
    public string inappID;
    public PictureInfo info;
    
    private Texture2D _background;
    private UIAtlas _atlas;

    #region public

    /// <summary>
    /// pSpecialSpot is turned into a string and compared against bloc names.
    /// </summary>
    public Picture(int pVirtualIndex, int pPhysicalIndex, int pSpecialSpot)
    {
        index = pVirtualIndex;
        physicalIndex = pPhysicalIndex;
        special_spot_name = "" + pSpecialSpot;
        inappID = "Planche"+pVirtualIndex;
        // The layout is loaded first, because the spot names it yields are needed before the saved
        // flags are read.
        info = PictureUtils.LoadInfo(ResPath + "\\oggyplanche_" + physicalIndex + "_");
        
        int count = info.Blocs.Length;
        spots_name = new string[count];
        for (int i = 0; i < count; ++i)
        {
            spots_name[i] = info.Blocs[i].Name;
        }

        // Persistant

        String key = "level_" + index;

        // Saved keys are built from the virtual index, so changing any key string detaches
        // existing saved progress.
        available = Memory.Get(key + "_avaialbe", false);
        best_stars = Memory.Get(key + "_best_stars", 0);
        nb_played = Memory.Get(key + "_played", 0);

        found_spots = new Persistant_bool[spots_name.Length];

        special_spot = Memory.Get("achiev_special_spot_" + key + "_" + special_spot_name, 0);

        // Found flags are stored by bloc position, so reordering blocs in the layout asset changes
        // which saved flag belongs to which spot.
        for (int spotIndex = 0; spotIndex < spots_name.Length; spotIndex++)
        {
            found_spots[spotIndex] = Memory.Get(key + "_spot_" + spotIndex, false);

            bool spot_is_the_special = spots_name[spotIndex] == special_spot_name;
            bool spot_is_found = found_spots[spotIndex].Value;

            // Raises the special-spot value to 1 when that spot was already found, and leaves
            // higher values as they are.
            if(spot_is_the_special && spot_is_found) {
                int cur_achiev = special_spot.Value;
                if(cur_achiev < 1) {
                    special_spot.Value = 1;
                }
            }
        }

        if (string.IsNullOrEmpty(price))
        {
            price = TextManager.translate["buy"];
        }

        // The first picture is unlocked every time it is constructed.
        if (index == 0)
        {
            available.Value = true;

        }
    }

    /// <summary>
    /// Marks only the first spot whose name matches; unknown names are logged and ignored.
    /// </summary>
    public void Found(string name) {
        if(spots_name == null)
        {
            return;
        }
        
        for (int i = 0; i < spots_name.Length; ++i)
        {
            if (spots_name[i] == name){
                found_spots[i].Value = true;
                return;
            }
        }
        
        Debug.Log("[Picture]" + name + " not found");
    }

    #endregion

    #region Loader

    /// <summary>
    /// Resources folder holding this picture's assets, chosen by physical index.
    /// </summary>
    public string ResPath {
        get {
            return  "Pictures\\oggyplanche_" + physicalIndex;
        }
    }

    public Texture2D background {
        get {
            // Loaded on first access and cached until FreeMemory.
            if (_background == null) {
                _background = Resources.Load<Texture2D>(ResPath + "\\background");
            }

            return _background;
        }
    }

    public UIAtlas atlas {
        get {
            if (_atlas == null) {
                _atlas = Resources.Load<UIAtlas>(ResPath + "\\oggyplanche_" + physicalIndex);
            }

            return _atlas;
        }
    }

    public void FreeMemory() {
        // Uses Unity object truthiness, so a destroyed or missing asset is skipped.
        if (_background) {
            Resources.UnloadAsset(_background);
        }

        if (_atlas) {
            Resources.UnloadAsset(_atlas);
        }

        _background = null;
        _atlas = null;
    }

    #endregion
}
