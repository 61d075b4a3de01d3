/*
 * Serializable objective: its type, target count, progress, coins value and finished flag.
 */
using System;

[Serializable]
public class Objective {

    public ObjectiveType type;
    public int count;
    public int currentCount;
    public int coins;
    public bool isObjectiveFinished;
}
