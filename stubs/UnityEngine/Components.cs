// Stand-in for the Unity engine (not Unity's code): the components, assets and attributes that the game uses.
// Nothing is rendered or played: what a player would hear is printed, a line each.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    /// <summary>A store of parameters; no animation is played.</summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value)
        {
            m_Parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return m_Parameters.TryGetValue(name, out object value) && (bool)value;
        }

        public void SetFloat(string name, float value)
        {
            m_Parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            return m_Parameters.TryGetValue(name, out object value) ? (float)value : 0;
        }

        /// <summary>With no state machine to use it up, a trigger stays set.</summary>
        public void SetTrigger(string name)
        {
            m_Parameters[name] = true;
        }

        public override string ToString()
        {
            // Lists the stored parameters for the printout; Unity's ToString gives the object's
            // name and type.
            return "{" + string.Join(", ", m_Parameters.Select(p => p.Key + "=" + p.Value)) + "}";
        }
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetTexture(string name, Texture value)
        {
            m_Textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            return m_Textures.TryGetValue(name, out Texture texture) ? texture : null;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Nothing is mixed here: a parameter set is printed, as what the player would hear.</summary>
    public class AudioMixer : Object
    {
        /// <summary>
        /// Returns true for any name; Unity returns false when the mixer exposes no parameter of
        /// that name.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            Console.WriteLine(this.name + " " + name + " = " + value);
            return true;
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        private Action<T0> m_Calls;

        public void AddListener(Action<T0> call)
        {
            m_Calls += call;
        }

        public void Invoke(T0 arg0)
        {
            m_Calls?.Invoke(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        [SerializeField] private float m_Value;

        public Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

        /// <summary>Setting a different value fires onValueChanged.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                // No clamping here: Unity keeps the value between minValue and maxValue, 0 and 1
                // by default.
                if (m_Value != value)
                {
                    m_Value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
