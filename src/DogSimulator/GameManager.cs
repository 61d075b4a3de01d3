/*
 * Starts the scene according to its game mode. Awake forces mobile controls. Start then either
 * spawns the player cat through SpawnManager in adventure mode, which stores it in playerCat, or
 * starts repeating interstitial ads in any other mode.
 */
using UnityEngine;

namespace DogSimulator
{
    public class GameManager : MonoBehaviour
    {

        [SerializeField] private SpawnManager m_SpawnManager;
        [SerializeField] private GameMode m_GameMode;
        [SerializeField] private ControlType m_ControlType;

        [HideInInspector]
        public CatController playerCat;
        #region singleton
        private static GameManager _instance;

        public static GameManager Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = GameObject.FindObjectOfType<GameManager>();
                }
                return _instance;
            }
        }
        #endregion
        private void Awake()
        {
            CheckInputControl();
        }

        private void Start()
        {
            if (m_GameMode == GameMode.AdventureMode)
            {
                m_SpawnManager.SpawnPlayer();
            }
            else
            {
                // The first interstitial attempt comes after 180 seconds, then one every 180
                // seconds.
                AdManager.Instance.InvokeInterstitialAd(180);
            }
        }

        private void CheckInputControl()
        {
            // This overrides whatever control type the inspector set, so every run uses Mobile.
            m_ControlType = ControlType.Mobile;
        }

        public ControlType ControlType
        {
            get
            {
                return m_ControlType;
            }
        }

        public GameMode GameMode
        {
            get
            {
                return m_GameMode;
            }
        }
    }
} 
