// Stand-in for the Unity engine's animation, sound and rendering (Animator, AudioSource, AudioClip,
// Material, Renderer): not the engine. Nothing is drawn or heard: the Animator keeps the parameters
// set on it and the AudioSource records what it played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public bool applyRootMotion;

        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => this.parameters[name] = value;

        public void SetFloat(string name, float value) => this.parameters[name] = value;

        public void SetFloat(string name, float value, float dampTime, float deltaTime) => this.parameters[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    /// <summary>
    /// There are no animation states here, so no state name matches.
    /// </summary>
    public struct AnimatorStateInfo
    {
        public bool IsName(string name) => false;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => this.played.Add(clip);
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material;
    }
}
