using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityGameApp
{
    /// <summary>
    /// The one game manager, made by a Loader and kept across scene loads: the settings, the score
    /// and the game state.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;

        public GameSettings Settings;

        public Score Score;

        public GameState State;

        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            Settings = new GameSettings();
            Score = new Score();
        }

        public void SelectLevel()
        {
            SceneManager.LoadScene("SelectLevel");
        }
    }
}
