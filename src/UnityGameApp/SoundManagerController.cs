using System.Collections.Generic;
using Assets.Scripts.Common;
using UnityEngine;

namespace UnityGameApp
{
    /// <summary>
    /// The one sound manager, made by a Loader and kept across scene loads.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class SoundManagerController : MonoBehaviour
    {
        public static SoundManagerController instance;

        /// <summary>
        /// One clip for each value of Sounds, in its order.
        /// </summary>
        public List<AudioClip> Clips;

        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Plays the sound's clip while sound is on, and nothing while it is off.
        /// </summary>
        public void PlaySound(Sounds sound)
        {
            if (GameManager.instance.Settings.SoundMode == SoundMode.SoundOn)
            {
                GetComponent<AudioSource>().PlayOneShot(Clips[(int)sound]);
            }
        }
    }
}
