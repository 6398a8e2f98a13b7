/*
 * On Awake, instantiates the GameManager and sound manager prefabs only while each one's static
 * instance is still null.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityGameApp
{
    public class Loader : MonoBehaviour
    {
        public GameObject gameManager;     
        public GameObject soundManager;     

        void Awake()
        {
            if (GameManager.instance == null)
            {
                Instantiate(gameManager);
            }

            if (SoundManagerController.instance == null)
            {
                Instantiate(soundManager);
            }
        }
    }
}
