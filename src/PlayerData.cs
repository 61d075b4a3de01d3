/*
 * A serializable struct of player progress and settings that PlayerManager saves and loads as a
 * single file.
 */
using System;

[Serializable]
public struct PlayerData {
   
    public string name;
    public float coins;

    public int currentCat;
    public int currentFriend;

    public int currentcloth;
    public int currentHat;
    public int currentGoggle;
    public int currentCollar;
    public int currentPendant;

    public float musicVolume;
    public float soundVolume;

    public CustomizableItem customizableItem;
    public Level[] level;

    /// <summary>
    /// Yields "PlayerData.dat", built from the runtime type name.
    /// </summary>
    public string FileName {
        get { return GetType().Name + ".dat"; }
    }
}
