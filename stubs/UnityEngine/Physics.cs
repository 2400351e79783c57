// Part of the engine stand-in: colliders and trigger contacts, the only physics the game uses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector3 Center
        {
            get { return transform.position; }
        }

        internal bool HasBody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (t.gameObject.GetComponent<Rigidbody>() != null) return true;
                }
                return false;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override Vector3 Center
        {
            get { return transform.position + center; }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Vector3 Center
        {
            get { return transform.position + center; }
        }
    }

    /// <summary>
    /// Only isKinematic is kept and nothing is simulated, whereas a Unity Rigidbody that is not
    /// kinematic is moved by gravity and forces.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public static class Physics
    {
        /// <summary>
        /// Sends OnTriggerEnter once when a trigger and a collider of a body start to overlap, and
        /// OnTriggerExit when they part.
        /// </summary>
        internal static void Contacts(HashSet<(Collider, Collider)> contacts)
        {
            List<Collider> all = Engine.SceneObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<Collider>()).Where(c => c.enabledFlag).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !(a.HasBody || b.HasBody)) continue;
                    if (Overlap(a, b)) touching.Add(a.id < b.id ? (a, b) : (b, a));
                }
            }
            // Only OnTriggerEnter and OnTriggerExit are sent, while Unity also sends OnTriggerStay
            // each physics step while a pair keeps overlapping.
            foreach ((Collider a, Collider b) in touching)
            {
                if (contacts.Contains((a, b))) continue;
                a.gameObject.SendTrigger("OnTriggerEnter", b);
                b.gameObject.SendTrigger("OnTriggerEnter", a);
            }
            foreach ((Collider a, Collider b) in contacts)
            {
                if (touching.Contains((a, b)) || a.destroyed || b.destroyed) continue;
                a.gameObject.SendTrigger("OnTriggerExit", b);
                b.gameObject.SendTrigger("OnTriggerExit", a);
            }
            contacts.Clear();
            contacts.UnionWith(touching);
        }

        static void SendTrigger(this GameObject go, string message, Collider other)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!c.destroyed && c is MonoBehaviour) Messages.Send(c, message, other, true);
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
            {
                return Vector3.Distance(sa.Center, sb.Center) <= sa.radius + sb.radius;
            }
            if (a is BoxCollider ba && b is BoxCollider bb)
            {
                Vector3 d = ba.Center - bb.Center;
                // Boxes are tested axis-aligned with their unscaled size, unlike Unity, where a
                // box collider turns with its object's rotation and grows with its scale.
                return Math.Abs(d.x) <= (ba.size.x + bb.size.x) / 2 && Math.Abs(d.y) <= (ba.size.y + bb.size.y) / 2
                    && Math.Abs(d.z) <= (ba.size.z + bb.size.z) / 2;
            }
            BoxCollider box = a as BoxCollider ?? (BoxCollider)b;
            SphereCollider sphere = a as SphereCollider ?? (SphereCollider)b;
            Vector3 c = box.Center, p = sphere.Center, h = box.size / 2;
            var closest = new Vector3(Math.Clamp(p.x, c.x - h.x, c.x + h.x), Math.Clamp(p.y, c.y - h.y, c.y + h.y), Math.Clamp(p.z, c.z - h.z, c.z + h.z));
            return Vector3.Distance(closest, p) <= sphere.radius;
        }
    }
}
