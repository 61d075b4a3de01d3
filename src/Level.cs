/*
 * Serializable level save data: name, unlock state and price, stars earned, starCoins and
 * objectives.
 */
using System;

[Serializable]
public class Level {

    public string levelName;
    public bool isLevelUnlocked;
    public int coinsRequired;
    public int starsEarned;
    public int[] starCoins;
    public Objective[] objective;
}
