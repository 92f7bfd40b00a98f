// Stand-in for Unity's engine (not rebuilt here): the base of every engine object. A destroyed
// object equals null, as Unity's do; Destroy takes effect at the end of the frame.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int s_nextInstanceId = 1;
        internal int m_instanceId = NewInstanceId();
        internal bool m_destroyed;

        internal static int NewInstanceId() => s_nextInstanceId++;

        public int GetInstanceID() => m_instanceId;

        public static void Destroy(Object obj)
        {
            if (obj is not null)
                Engine.s_toDestroy.Add(obj);
        }

        /// <summary>Clones a GameObject (here always a prefab) with its children and their components.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject clone = (original as GameObject).CloneTree(null);
            clone.name += "(Clone)";
            Engine.AwakeTree(clone);
            return clone as T;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.LiveComponents().OfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.LiveComponents().OfType<T>().ToArray();

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_destroyed, bNull = b is null || b.m_destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => m_instanceId;
    }
}
