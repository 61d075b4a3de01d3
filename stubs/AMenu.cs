// Stand-in for the rating and ad prompt SDK (not its code): there is no prompt here, so it prints which prompt
// point it was asked for.
using UnityEngine;

public class AMenu
{
    public static AMenu mInstance = new AMenu();

    public void showRateCenter(int point)
    {
        Debug.Log("ad: rate prompt at point " + point);
    }
}
