// Stands in for Unity's engine (UnityEngine.Object): not Unity's code, only what this game calls.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool IsAlive() => true;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.IsAlive();
            bool bNull = b is null || !b.IsAlive();
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public static void Destroy(Object obj) => Destroy(obj, 0);

        /// <summary>Destroys a GameObject once t seconds of game time have passed.</summary>
        public static void Destroy(Object obj, float t) => Engine.destroyQueue.Add(((GameObject)obj, Time.time + t));

        /// <summary>Copies the GameObject and its components' field values. The copy is always active, so a
        /// prefab is kept as an inactive object that nothing in the scene finds.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            foreach (Component c in source.components.Skip(1))
            {
                copy.components.Add(c.CloneTo(copy));
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>Only components on objects active in hierarchy are found, as in Unity.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }
}
