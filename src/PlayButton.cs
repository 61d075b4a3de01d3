/*
 * Holds the UI parts of one level button and, on each enable, turns on as many stars as the player
 * earned on that level.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayButton : MonoBehaviour
{
    public Text coinNeeded;

    public GameObject lockedGameObj;
    
    public GameObject starGameObj;

    public GameObject[] stars;

    public int level; 

    void OnEnable()
    {
        SetStars();
    }

    private void SetStars()
    {
        // The level field is 1-based: level 3 reads level[2], and starsEarned 2 activates stars[0]
        // and stars[1]. No stars are turned off here.
        for (int i = 0; i < PlayerManager.Instance.playerData.level[level -1].starsEarned; i++)
        {
            stars[i].SetActive(true);
        }
    }
}
