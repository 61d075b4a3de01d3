/*
 * Runs the customization screen where the player browses, buys and applies a cat look, a friend
 * cat and five accessory categories, all stored in PlayerManager.Instance.playerData. A category
 * button first calls ResetCustomization, which clears every category flag and restores the saved
 * look. The button then sets its own flag and starts browsing at the saved index. Next and
 * previous clicks step and wrap the index of whichever flag is set, retexture a material or switch
 * the shown accessory object, and refresh the Apply and Buy buttons. Buying spends coins and marks
 * the item purchased; OK copies the browsed index into the saved data; both save.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizeScreen : Outfit
{
    /// <summary>
    /// Both animators receive the same "Forward" bool from PlayAnimation: true when the screen is
    /// enabled, false when leaving through the back button.
    /// </summary>
    [SerializeField] private Animator m_CatChangeAnimator;

    [SerializeField] private Animator m_CatAccessoriesAnimator;

    /// <summary>
    /// Material of the shown cat. Its main texture comes from m_CatTextures, and its "_BlendTex1"
    /// slot carries the cloth texture.
    /// </summary>
    [SerializeField] private Material m_CatMaterial;

    /// <summary>
    /// Material of the friend cat, textured from m_FriendTextures; the m_FriendCat object is shown
    /// only while the friend category is being browsed.
    /// </summary>
    [SerializeField] private Material m_FriendMaterial;

    [SerializeField] private GameObject m_FriendCat;

    /// <summary>
    /// Indexed in step with customizableItem.cat. The browse index wraps at this array's length, so
    /// the item array needs at least as many entries.
    /// </summary>
    [SerializeField] private Texture[] m_CatTextures;

    /// <summary>
    /// Parallel to customizableItem.friends and indexed by m_CurrentFriend in the same way.
    /// </summary>
    [SerializeField] private Texture[] m_FriendTextures;

    /// <summary>
    /// Parallel to customizableItem.clothes; ResetCustomization treats saved index 0 as no cloth
    /// overlay and clears the blend slot.
    /// </summary>
    [SerializeField] private Texture[] m_ClothTextures;

    //Different category flag
    private	bool	m_IsCatClick;

    /// <summary>
    /// At most one category flag is true at a time, because every handler that sets one first
    /// clears them all through ResetCustomization. With none set, every per-category branch in the
    /// browse, buy and OK handlers is skipped.
    /// </summary>
    private	bool	m_IsFriendClick;

    private bool	m_IsClothesClick;

    private bool	m_IsHatsClick;

    private	bool	m_IsGogglesClick;

    private	bool	m_IsCollarsClick;

    private	bool	m_IsPendantsClick;

    /// <summary>
    /// Browse indices, one per category. They stay apart from the saved playerData values until
    /// OnOkButtonClick copies them over, and ResetCustomization sets them all back to 0.
    /// </summary>
    private  int    m_CurrentCat;

    private int		m_CurrentFriend;

    private	int		m_CurrentCloth;

    private int		m_CurrentHat;

    private	int		m_CurrentGoggle;

    private	int		m_CurrentCollar;

    private	int		m_CurrentPendant;

    /// <summary>
    /// Apply and Buy are shown or hidden by SetApplyButton and SetBuyButton after each browse step,
    /// and ResetCustomization hides both.
    /// </summary>
    [SerializeField] private  GameObject m_ApplyButton;

    [SerializeField] private  GameObject m_BuyButton;

    /// <summary>
    /// Shows the price of the browsed item while Buy is visible; m_Coin shows the coin total after
    /// enable and after each purchase attempt.
    /// </summary>
    [SerializeField]private Text m_Price;

    [SerializeField] private Text m_Coin;

    /// <summary>
    /// Shown when a purchase costs more than the player's coins; nothing in this class hides it
    /// again.
    /// </summary>
    [SerializeField] private GameObject m_NotEnoughCoins;

    /// <summary>
    /// Restores the saved look before showing coins and playing the entry animation, so a reopened
    /// screen starts from the saved state rather than the last browsed item.
    /// </summary>
    private void OnEnable()
    {
        ResetCustomization();
        m_Coin.text = PlayerManager.Instance.playerData.coins.ToString();
        PlayAnimation(true);
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// ResetCustomization only assigns state, so running it again here after OnEnable on first
    /// activation gives the same result.
    /// </summary>
    private void Start()
    {
        ResetCustomization();
    }

    /// <summary>
    /// Shows Apply only when the active category's browsed item is purchased and differs from the
    /// saved choice. For example, with saved currentCat 2, browsing to purchased cat 3 shows the
    /// button, and browsing back to 2 hides it. With no flag set, the button keeps its current
    /// state.
    /// </summary>
    private void SetApplyButton()
    {
        if (m_IsCatClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.cat[m_CurrentCat].isPurchased &&
                m_CurrentCat != PlayerManager.Instance.playerData.currentCat)
            {
                m_ApplyButton.SetActive(true);
            }
            else
            {
                m_ApplyButton.SetActive(false);
            }
        }

        if (m_IsFriendClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.friends[m_CurrentFriend].isPurchased &&
                m_CurrentFriend != PlayerManager.Instance.playerData.currentFriend)
            {
                m_ApplyButton.SetActive(true);
            }
            else
            {
                m_ApplyButton.SetActive(false);
            }
        }

        if (m_IsClothesClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.clothes[m_CurrentCloth].isPurchased &&
                m_CurrentCloth != PlayerManager.Instance.playerData.currentcloth)
            {
                m_ApplyButton.SetActive(true);
            }
            else
            {
                m_ApplyButton.SetActive(false);
            }
        }

        if (m_IsHatsClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.hats[m_CurrentHat].isPurchased &&
                m_CurrentHat != PlayerManager.Instance.playerData.currentHat)
            {
                m_ApplyButton.SetActive(true);
            }
            else
            {
                m_ApplyButton.SetActive(false);
            }
        }

        if (m_IsGogglesClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.goggles[m_CurrentGoggle].isPurchased &&
                m_CurrentGoggle != PlayerManager.Instance.playerData.currentGoggle)
            {
                m_ApplyButton.SetActive(true);
            }
            else
            {
                m_ApplyButton.SetActive(false);
            }
        }

        if (m_IsCollarsClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.collars[m_CurrentCollar].isPurchased &&
                m_CurrentCollar != PlayerManager.Instance.playerData.currentCollar)
            {
                m_ApplyButton.SetActive(true);
            }
            else
            {
                m_ApplyButton.SetActive(false);
            }
        }

        if (m_IsPendantsClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.pendants[m_CurrentPendant].isPurchased &&
                m_CurrentPendant != PlayerManager.Instance.playerData.currentPendant)
            {
                m_ApplyButton.SetActive(true);
            }
            else
            {
                m_ApplyButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows Buy, with the price copied into m_Price, only for an item priced above 0 that is not
    /// yet purchased. Free items never get a Buy button, and m_Price keeps its old text while Buy
    /// is hidden.
    /// </summary>
    private void SetBuyButton()
    {
        if (m_IsCatClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.cat[m_CurrentCat].price > 0 &&
                !PlayerManager.Instance.playerData.customizableItem.cat[m_CurrentCat].isPurchased)
            {
                m_BuyButton.SetActive(true);
                m_Price.text = PlayerManager.Instance.playerData.customizableItem.cat[m_CurrentCat].price.ToString();
            }
            else
            {
                m_BuyButton.SetActive(false);
            }
        }

        if (m_IsFriendClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.friends[m_CurrentFriend].price > 0 &&
                !PlayerManager.Instance.playerData.customizableItem.friends[m_CurrentFriend].isPurchased)
            {
                m_BuyButton.SetActive(true);
                m_Price.text =
                    PlayerManager.Instance.playerData.customizableItem.friends[m_CurrentFriend].price.ToString();
            }
            else
            {
                m_BuyButton.SetActive(false);
            }
        }

        if (m_IsClothesClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.clothes[m_CurrentCloth].price > 0 &&
                !PlayerManager.Instance.playerData.customizableItem.clothes[m_CurrentCloth].isPurchased)
            {
                m_BuyButton.SetActive(true);
                m_Price.text =
                    PlayerManager.Instance.playerData.customizableItem.clothes[m_CurrentCloth].price.ToString();
            }
            else
            {
                m_BuyButton.SetActive(false);
            }
        }

        if (m_IsHatsClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.hats[m_CurrentHat].price > 0 &&
                !PlayerManager.Instance.playerData.customizableItem.hats[m_CurrentHat].isPurchased)
            {
                m_BuyButton.SetActive(true);
                m_Price.text = PlayerManager.Instance.playerData.customizableItem.hats[m_CurrentHat].price.ToString();
            }
            else
            {
                m_BuyButton.SetActive(false);
            }
        }

        if (m_IsGogglesClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.goggles[m_CurrentGoggle].price > 0 &&
                !PlayerManager.Instance.playerData.customizableItem.goggles[m_CurrentGoggle].isPurchased)
            {
                m_BuyButton.SetActive(true);
                m_Price.text =
                    PlayerManager.Instance.playerData.customizableItem.goggles[m_CurrentGoggle].price.ToString();
            }
            else
            {
                m_BuyButton.SetActive(false);
            }
        }

        if (m_IsCollarsClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.collars[m_CurrentCollar].price > 0 &&
                !PlayerManager.Instance.playerData.customizableItem.collars[m_CurrentCollar].isPurchased)
            {
                m_BuyButton.SetActive(true);
                m_Price.text =
                    PlayerManager.Instance.playerData.customizableItem.collars[m_CurrentCollar].price.ToString();
            }
            else
            {
                m_BuyButton.SetActive(false);
            }
        }

        if (m_IsPendantsClick)
        {
            if (PlayerManager.Instance.playerData.customizableItem.pendants[m_CurrentPendant].price > 0 &&
                !PlayerManager.Instance.playerData.customizableItem.pendants[m_CurrentPendant].isPurchased)
            {
                m_BuyButton.SetActive(true);
                m_Price.text =
                    PlayerManager.Instance.playerData.customizableItem.pendants[m_CurrentPendant].price.ToString();
            }
            else
            {
                m_BuyButton.SetActive(false);
            }
        }
    }
	/// <summary>
	/// Every category handler follows the same order: reset, set its own flag, start at the saved
	/// choice, show that choice, refresh the buttons. The reset must come first, or a flag from an
	/// earlier category would stay set and two categories would react to the same click.
	/// </summary>
	public	void	OnCatClick()
	{
		ResetCustomization();

		m_IsCatClick = true;

        m_CurrentCat = PlayerManager.Instance.playerData.currentCat;

		m_CatMaterial.mainTexture = m_CatTextures[m_CurrentCat];
        SetApplyButton();
        SetBuyButton();
	}
	public	void	OnFriendClick()
	{
		ResetCustomization();

		m_IsFriendClick 		=	true;

		// The friend cat is visible only during friend browsing; ResetCustomization hides it
		// again.
		m_FriendCat.SetActive(true);

        m_CurrentFriend = PlayerManager.Instance.playerData.currentFriend;

		m_FriendMaterial.mainTexture = m_FriendTextures[m_CurrentFriend];
        SetApplyButton();
        SetBuyButton();
	}

	public	void	OnClothesClick()
	{
		ResetCustomization();

		m_IsClothesClick 	=	true;

        m_CurrentCloth = PlayerManager.Instance.playerData.currentcloth;

		// The cloth goes into the "_BlendTex1" slot rather than the main texture, so the cat
		// texture set earlier stays in place.
		m_CatMaterial.SetTexture("_BlendTex1",m_ClothTextures[m_CurrentCloth]);
        SetApplyButton();
        SetBuyButton();
		
	}
	public	void	OnHatsClick()
	{
		ResetCustomization();

		m_IsHatsClick 		=	true;

        m_CurrentHat = PlayerManager.Instance.playerData.currentHat;

		// m_Hats and the other accessory arrays come from Outfit. Activating the saved hat relies
		// on them being indexed in step with customizableItem.hats.
		m_Hats[m_CurrentHat].SetActive(true);
        SetApplyButton();
        SetBuyButton();
	}
	public	void	OnGogglesClick()
	{
		ResetCustomization();

		m_IsGogglesClick	=	true;

        m_CurrentGoggle = PlayerManager.Instance.playerData.currentGoggle;

		m_Goggles[m_CurrentGoggle].SetActive(true);
        SetApplyButton();
        SetBuyButton();
	}
	public	void	OnCollarsClick()
	{
		ResetCustomization();

		m_IsCollarsClick	=	true;

        m_CurrentCollar = PlayerManager.Instance.playerData.currentCollar;

		m_Collars[m_CurrentCollar].SetActive(true);
        SetApplyButton();
        SetBuyButton();
	}
	public	void	OnPendantsClick()
	{
		ResetCustomization();

		m_IsPendantsClick	=	true;

        m_CurrentPendant = PlayerManager.Instance.playerData.currentPendant;

		m_Pendants[m_CurrentPendant].SetActive(true);
        SetApplyButton();
        SetBuyButton();
	}

	/// <summary>
	/// Advances the active index by one and wraps to 0 past the last entry. With 4 cat textures,
	/// index 3 becomes 4, which is above 3, so it becomes 0. Textured categories wrap at their
	/// texture array's length, and accessory categories at their object array's length.
	/// </summary>
	public	void	OnNextSelectionClick()
	{
		if(m_IsCatClick)
		{
			m_CurrentCat ++;

			if(m_CurrentCat > m_CatTextures.Length - 1)
			{
				m_CurrentCat = 0;
			}

			m_CatMaterial.mainTexture = m_CatTextures[m_CurrentCat];
		}

		if(m_IsFriendClick)
		{
			m_CurrentFriend ++;

			if(m_CurrentFriend > m_FriendTextures.Length - 1)
			{
				m_CurrentFriend = 0;
			}

			m_FriendMaterial.mainTexture = m_FriendTextures[m_CurrentFriend];
		}

		if(m_IsClothesClick)
		{
			m_CurrentCloth ++;

			if(m_CurrentCloth > m_ClothTextures.Length - 1)
			{
				m_CurrentCloth = 0;
			}

			m_CatMaterial.SetTexture("_BlendTex1",m_ClothTextures[m_CurrentCloth]);
		}

		if(m_IsHatsClick)
		{
			m_CurrentHat ++;

			if(m_CurrentHat > m_Hats.Length - 1)
			{
				m_CurrentHat = 0;
			}

			// All hats are hidden before the new one is activated, so exactly one hat is active
			// after the step.
			for(int i = 0;i < m_Hats.Length ;i ++)
			{
				m_Hats[i].SetActive(false);
			}

			m_Hats[m_CurrentHat].SetActive(true);
		}

		if(m_IsGogglesClick)
		{
			m_CurrentGoggle ++;

			if(m_CurrentGoggle > m_Goggles.Length - 1)
			{
				m_CurrentGoggle = 0;
			}

			for(int i = 0;i < m_Goggles.Length ;i ++)
			{
				m_Goggles[i].SetActive(false);
			}

			m_Goggles[m_CurrentGoggle].SetActive(true);
		}

		if(m_IsCollarsClick)
		{
			m_CurrentCollar ++;

			if(m_CurrentCollar > m_Collars.Length - 1)
			{
				m_CurrentCollar = 0;
			}

			for(int i = 0;i < m_Collars.Length ;i ++)
			{
				m_Collars[i].SetActive(false);
			}

			m_Collars[m_CurrentCollar].SetActive(true);
		}

		if(m_IsPendantsClick)
		{
			m_CurrentPendant ++;

			if(m_CurrentPendant > m_Pendants.Length - 1)
			{
				m_CurrentPendant = 0;
			}

			for(int i = 0;i < m_Pendants.Length ;i ++)
			{
				m_Pendants[i].SetActive(false);
			}

			m_Pendants[m_CurrentPendant].SetActive(true);
		}

        // The buttons are refreshed after every step, so Apply and Buy match the newly shown item.
        SetApplyButton();
        SetBuyButton();
	}

   /// <summary>
   /// Mirrors OnNextSelectionClick: the index drops by one and wraps from -1 to the last entry, so
   /// with 4 cat textures index 0 becomes 3.
   /// </summary>
   public  void  OnPreviousSelectionClick()
   {
		if(m_IsCatClick)
		{
			m_CurrentCat--;

			if(m_CurrentCat < 0)
			{
				m_CurrentCat = m_CatTextures.Length - 1;
			}

			m_CatMaterial.mainTexture = m_CatTextures[m_CurrentCat];
		}

		if(m_IsFriendClick)
		{
			m_CurrentFriend --;

			if(m_CurrentFriend < 0)
			{
				m_CurrentFriend = m_FriendTextures.Length - 1;
			}

			m_FriendMaterial.mainTexture = m_FriendTextures[m_CurrentFriend];
		}

		if(m_IsClothesClick)
		{
			m_CurrentCloth --;

			if(m_CurrentCloth < 0)
			{
				m_CurrentCloth = m_ClothTextures.Length - 1;
			}

			m_CatMaterial.SetTexture("_BlendTex1",m_ClothTextures[m_CurrentCloth]);
		}

		if(m_IsHatsClick)
		{
			m_CurrentHat --;

			if(m_CurrentHat < 0)
			{
				m_CurrentHat = m_Hats.Length - 1;
			}

			for(int i = 0;i < m_Hats.Length ;i ++)
			{
				m_Hats[i].SetActive(false);
			}

			m_Hats[m_CurrentHat].SetActive(true);
		}

		if(m_IsGogglesClick)
		{
			m_CurrentGoggle --;

			if(m_CurrentGoggle < 0)
			{
				m_CurrentGoggle = m_Goggles.Length - 1;
			}

			for(int i = 0;i < m_Goggles.Length ;i ++)
			{
				m_Goggles[i].SetActive(false);
			}

			m_Goggles[m_CurrentGoggle].SetActive(true);
		}

		if(m_IsCollarsClick)
		{
			m_CurrentCollar --;

			if(m_CurrentCollar < 0)
			{
				m_CurrentCollar = m_Collars.Length - 1;
			}

			for(int i = 0;i < m_Collars.Length ;i ++)
			{
				m_Collars[i].SetActive(false);
			}

			m_Collars[m_CurrentCollar].SetActive(true);
		}

		if(m_IsPendantsClick)
		{
			m_CurrentPendant --;

			if(m_CurrentPendant < 0)
			{
				m_CurrentPendant = m_Pendants.Length -1;
			}

			for(int i = 0;i < m_Pendants.Length ;i ++)
			{
				m_Pendants[i].SetActive(false);
			}

			m_Pendants[m_CurrentPendant].SetActive(true);
		}
        SetApplyButton();
        SetBuyButton();
   }
   /// <summary>
   /// Charges the browsed item's price when the coins cover it, marks the item purchased and hides
   /// Buy. Equal amounts pass the check: 50 coins buy a 50-coin item and leave 0. When the coins
   /// fall short, it shows the not-enough-coins panel instead.
   /// </summary>
   public  void  OnBuyClick()
   {
       AMenu.mInstance.showRateCenter(8);

        if (m_IsCatClick)
        {
            if(PlayerManager.Instance.playerData.coins >=
                PlayerManager.Instance.playerData.customizableItem.cat[m_CurrentCat].price)
            {  
                PlayerManager.Instance.playerData.coins -=
                    PlayerManager.Instance.playerData.customizableItem.cat[m_CurrentCat].price; 

                PlayerManager.Instance.playerData.customizableItem.cat[m_CurrentCat].isPurchased = true;

                // Buying item 0 sets the saved index to -1, which ResetCustomization turns back
                // into 0 on its next run. Until then SetApplyButton sees 0 differing from -1, so
                // Apply appears for the item just bought.
                if(m_CurrentCat ==0)
                {
                    PlayerManager.Instance.playerData.currentCat = -1;
                }
                
                m_BuyButton.SetActive(false);
            }
            else
            {
                // Only the panel is shown; the coins and the purchase flag stay unchanged.
                m_NotEnoughCoins.SetActive(true);
            }
        }

        if (m_IsFriendClick)
        {
            if (PlayerManager.Instance.playerData.coins >=
                PlayerManager.Instance.playerData.customizableItem.friends[m_CurrentFriend].price)
            {
                PlayerManager.Instance.playerData.coins -=
                    PlayerManager.Instance.playerData.customizableItem.friends[m_CurrentFriend].price;

                PlayerManager.Instance.playerData.customizableItem.friends[m_CurrentFriend].isPurchased = true;

                if(m_CurrentFriend ==0)
                {
                    PlayerManager.Instance.playerData.currentFriend = -1;
                }

                m_BuyButton.SetActive(false);
            }
            else
            {
                m_NotEnoughCoins.SetActive(true);
            }
        }

        if (m_IsClothesClick)
        {
            if (PlayerManager.Instance.playerData.coins >=
                PlayerManager.Instance.playerData.customizableItem.clothes[m_CurrentCloth].price)
            {
                PlayerManager.Instance.playerData.coins -=
                    PlayerManager.Instance.playerData.customizableItem.clothes[m_CurrentCloth].price;

                PlayerManager.Instance.playerData.customizableItem.clothes[m_CurrentCloth].isPurchased = true;

                if(m_CurrentCloth ==0)
                {
                    PlayerManager.Instance.playerData.currentcloth = -1;
                }
                m_BuyButton.SetActive(false);
            }
            else
            {
                m_NotEnoughCoins.SetActive(true);

            }
        }
        if (m_IsHatsClick)
        {
            if (PlayerManager.Instance.playerData.coins >=
                PlayerManager.Instance.playerData.customizableItem.hats[m_CurrentHat].price)
            {
                PlayerManager.Instance.playerData.coins -=
                    PlayerManager.Instance.playerData.customizableItem.hats[m_CurrentHat].price;

                PlayerManager.Instance.playerData.customizableItem.hats[m_CurrentHat].isPurchased = true;

                if(m_CurrentHat ==0)
                {
                    PlayerManager.Instance.playerData.currentHat = -1;
                }
                m_BuyButton.SetActive(false);
            }
            else
            {
                m_NotEnoughCoins.SetActive(true);
            }
        }

        if (m_IsGogglesClick)
        {
            if (PlayerManager.Instance.playerData.coins >=
                PlayerManager.Instance.playerData.customizableItem.goggles[m_CurrentGoggle].price)
            {
                PlayerManager.Instance.playerData.coins -=
                    PlayerManager.Instance.playerData.customizableItem.goggles[m_CurrentGoggle].price;

                PlayerManager.Instance.playerData.customizableItem.goggles[m_CurrentGoggle].isPurchased = true;

                if(m_CurrentGoggle ==0)
                {
                    PlayerManager.Instance.playerData.currentGoggle = -1;
                }
                m_BuyButton.SetActive(false);
            }
            else
            {
                m_NotEnoughCoins.SetActive(true);
            }
        }

        if (m_IsCollarsClick)
        {
            if (PlayerManager.Instance.playerData.coins >=
                PlayerManager.Instance.playerData.customizableItem.collars[m_CurrentCollar].price)
            {
                PlayerManager.Instance.playerData.coins -=
                    PlayerManager.Instance.playerData.customizableItem.collars[m_CurrentCollar].price;

                PlayerManager.Instance.playerData.customizableItem.collars[m_CurrentCollar].isPurchased = true;

                if(m_CurrentCollar ==0)
                {
                    PlayerManager.Instance.playerData.currentCollar = -1;
                }
                m_BuyButton.SetActive(false);
            }
            else
            {
                m_NotEnoughCoins.SetActive(true);
            }
        }

        if (m_IsPendantsClick)
        {
            if (PlayerManager.Instance.playerData.coins >=
                PlayerManager.Instance.playerData.customizableItem.pendants[m_CurrentPendant].price)
            {
                PlayerManager.Instance.playerData.coins -=
                    PlayerManager.Instance.playerData.customizableItem.pendants[m_CurrentPendant].price;

                PlayerManager.Instance.playerData.customizableItem.pendants[m_CurrentPendant].isPurchased = true;

                if(m_CurrentPendant ==0)
                {
                    PlayerManager.Instance.playerData.currentPendant = -1;
                }
                m_BuyButton.SetActive(false);
            }
            else
            {
                m_NotEnoughCoins.SetActive(true);
            }
        }

        // Only Apply is refreshed here: Buy was already hidden on success and keeps its state on
        // failure.
        SetApplyButton();

        m_Coin.text = PlayerManager.Instance.playerData.coins.ToString();

        // Data is saved on every click, whether or not a purchase went through.
        PlayerManager.Instance.SaveData();
   }
	/// <summary>
	/// Stores the browsed index as the saved choice for the active category, hides Apply and saves.
	/// The material or object on show already matches that index, so nothing is redrawn.
	/// </summary>
	public	void OnOkButtonClick()
	{
		if(m_IsCatClick)
		{
			PlayerManager.Instance.playerData.currentCat = m_CurrentCat;

            m_ApplyButton.SetActive(false);
		}
		if(m_IsFriendClick)
		{
			PlayerManager.Instance.playerData.currentFriend = m_CurrentFriend;
            m_ApplyButton.SetActive(false);
		}

		if(m_IsClothesClick)
		{
			PlayerManager.Instance.playerData.currentcloth = m_CurrentCloth;
            m_ApplyButton.SetActive(false);
		}
		if(m_IsHatsClick)
		{
			PlayerManager.Instance.playerData.currentHat = m_CurrentHat;
            m_ApplyButton.SetActive(false);
		}

		if(m_IsGogglesClick)
		{
			PlayerManager.Instance.playerData.currentGoggle = m_CurrentGoggle;
            m_ApplyButton.SetActive(false);
		}
		if(m_IsCollarsClick)
		{
			PlayerManager.Instance.playerData.currentCollar = m_CurrentCollar;
            m_ApplyButton.SetActive(false);
		}

		if(m_IsPendantsClick)
		{
			PlayerManager.Instance.playerData.currentPendant = m_CurrentPendant;
            m_ApplyButton.SetActive(false);
		}

		PlayerManager.Instance.SaveData();
	}
	/// <summary>
	/// Resets to the saved look first, so browsed but unapplied choices are dropped. It then plays
	/// the exit animation and, through the ScreenBase event, asks for Home to open and Customize to
	/// close with a 1.0 second wait.
	/// </summary>
	public	void  OnBackButtonClick()
	{
		ResetCustomization();

		PlayAnimation(false);

	    OnToggleScreen(ScreenType.Home,true,1.0f);

		OnToggleScreen(ScreenType.Customize,false,1.0f);
	}

	/// <summary>
	/// Public so HomeScreen can apply the saved look at its own Start. It clears the flags, hides
	/// both buttons and zeroes the browse indices. It then turns any saved -1 back into 0 before
	/// those saved values index the texture arrays, where -1 would be out of range.
	/// </summary>
	public	void	ResetCustomization()
	{
		m_IsCatClick		=	false;

		m_IsFriendClick		=	false;

		m_IsClothesClick	=	false;

		m_IsHatsClick		=	false;
	
		m_IsGogglesClick	=	false;

		m_IsCollarsClick	=	false;

		m_IsPendantsClick	=	false;

        m_BuyButton.SetActive(false);

        m_ApplyButton.SetActive(false);

		m_CurrentCat			=	0;

		m_CurrentFriend			=	0;

		m_CurrentCloth			=	0;

		m_CurrentHat			=	0;

		m_CurrentGoggle			=	0;

		m_CurrentCollar			=	0;

		m_CurrentPendant		=	0;


        if (PlayerManager.Instance.playerData.currentCat == -1)
        {
            PlayerManager.Instance.playerData.currentCat = 0;
        }

        if (PlayerManager.Instance.playerData.currentFriend == -1)
        {
            PlayerManager.Instance.playerData.currentFriend = 0;
        }

        if (PlayerManager.Instance.playerData.currentcloth == -1)
        {
            PlayerManager.Instance.playerData.currentcloth = 0;
        }

        if (PlayerManager.Instance.playerData.currentHat == -1)
        {
            PlayerManager.Instance.playerData.currentHat = 0;
        }

        if (PlayerManager.Instance.playerData.currentGoggle == -1)
        {
            PlayerManager.Instance.playerData.currentGoggle = 0;
        }

        if (PlayerManager.Instance.playerData.currentCollar == -1)
        {
            PlayerManager.Instance.playerData.currentCollar = 0;
        }

        if (PlayerManager.Instance.playerData.currentPendant == -1)
        {
            PlayerManager.Instance.playerData.currentPendant = 0;
        }


        m_FriendCat.SetActive(false);

		// The saved cat and friend textures are applied directly; the friend material is updated
		// even though m_FriendCat stays hidden.
		m_CatMaterial.mainTexture		=		m_CatTextures[PlayerManager.Instance.playerData.currentCat];

		m_FriendMaterial.mainTexture	=		m_FriendTextures[PlayerManager.Instance.playerData.currentFriend];

		// Saved cloth 0 clears the blend slot, while OnClothesClick and browsing do put
		// m_ClothTextures[0] into it.
		if(PlayerManager.Instance.playerData.currentcloth==0)
			m_CatMaterial.SetTexture("_BlendTex1",null);
		else
			m_CatMaterial.SetTexture("_BlendTex1",m_ClothTextures[PlayerManager.Instance.playerData.currentcloth]);

		// SetOutfit comes from Outfit and runs last, once the saved indices are valid.
		SetOutfit();
	}
	/// <summary>
	/// The same bool goes to both animators: true on enable, false on going back.
	/// </summary>
	private	void	PlayAnimation(bool forward)
	{
		m_CatChangeAnimator.SetBool("Forward",forward);

		m_CatAccessoriesAnimator.SetBool("Forward",forward);
	}
}
