// A plain stand-in for the game engine's UnityEngine assembly. The engine is a host program
// that is not rebuilt here; this holds only the members that the library, its example and its
// tests call, so that the library's code can run. A material keeps the values set on it;
// nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component
    {
        internal GameObject Owner;
    }

    public class GameObject
    {
        public Transform transform;
        internal List<Component> Components = new List<Component>();

        /// <summary>
        /// The name is dropped here; Unity keeps it as the object's name.
        /// </summary>
        public GameObject(string Name)
        {
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T Added = new T();
            Added.Owner = this;
            Components.Add(Added);
            return Added;
        }
    }

    public class Transform : Component
    {
        private List<Transform> Children = new List<Transform>();

        public void SetParent(Transform Parent)
        {
            // This only adds the child to the new parent's list and never removes it from an old
            // one, which Unity does when it moves a child.
            Parent.Children.Add(this);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Owner.Components.OfType<T>().Concat(Children.SelectMany((Child) => Child.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class MeshRenderer : Component
    {
        public Material[] materials;
    }

    public class Shader
    {
        public string name;

        public static Shader Find(string Name)
        {
            // Any name gives a shader here, while Unity returns null for a name it cannot find.
            return new Shader { name = Name };
        }
    }

    public class Material
    {
        public Shader shader;
        private Dictionary<string, Color> Colors = new Dictionary<string, Color>();
        private Dictionary<string, float> Floats = new Dictionary<string, float>();

        public Material(Shader Shader)
        {
            shader = Shader;
        }

        public void SetColor(string Name, Color Value)
        {
            Colors[Name] = Value;
        }

        public Color GetColor(string Name)
        {
            return Colors.GetValueOrDefault(Name);
        }

        public void SetFloat(string Name, float Value)
        {
            Floats[Name] = Value;
        }

        public float GetFloat(string Name)
        {
            return Floats.GetValueOrDefault(Name);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float R, float G, float B)
        {
            r = R;
            g = G;
            b = B;
            a = 1;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte R, byte G, byte B, byte A)
        {
            r = R;
            g = G;
            b = B;
            a = A;
        }

        public static implicit operator Color(Color32 C)
        {
            return new Color(C.r / 255f, C.g / 255f, C.b / 255f) { a = C.a / 255f };
        }
    }
}
