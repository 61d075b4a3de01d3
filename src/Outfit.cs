using UnityEngine;

/// <summary>
/// The customise preview cat's accessories. SetOutfit shows, in each category, only the accessory applied in
/// the saved player data.
/// </summary>
public class Outfit : ScreenBase
{
    [SerializeField] protected GameObject[] m_Hats;

    [SerializeField] protected GameObject[] m_Goggles;

    [SerializeField] protected GameObject[] m_Collars;

    [SerializeField] protected GameObject[] m_Pendants;

    protected void SetOutfit()
    {
        ShowOnly(m_Hats, PlayerManager.Instance.playerData.currentHat);
        ShowOnly(m_Goggles, PlayerManager.Instance.playerData.currentGoggle);
        ShowOnly(m_Collars, PlayerManager.Instance.playerData.currentCollar);
        ShowOnly(m_Pendants, PlayerManager.Instance.playerData.currentPendant);
    }

    private void ShowOnly(GameObject[] accessories, int applied)
    {
        for (int i = 0; i < accessories.Length; i++)
        {
            accessories[i].SetActive(i == applied);
        }
    }
}
