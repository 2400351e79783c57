// Part of the engine stand-in: the object tree (parent, children, paths) and plain positions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// The parent's position plus the local position: the stand-in has no rotated or scaled
        /// spaces.
        /// </summary>
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        /// <summary>
        /// This is the same as localRotation, because parents' rotations are not combined, unlike
        /// Unity, where rotation is the world rotation.
        /// </summary>
        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (_parent == null) Engine.RemoveRoot(gameObject);
            else _parent.children.Remove(this);
            _parent = null;
            if (p == null) Engine.AddRoot(gameObject);
            else Attach(p);
            // Only the world position is kept, whereas Unity with worldPositionStays also keeps
            // the world rotation and scale.
            if (worldPositionStays) position = world;
            if (gameObject.inScene) Engine.ActiveChanged(gameObject, was);
        }

        internal void Attach(Transform p)
        {
            _parent = p;
            p.children.Add(this);
        }

        public void SetAsLastSibling()
        {
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Add(this);
        }

        /// <summary>
        /// Finds a descendant by a path of child names such as "Frame/Title".
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => !c.gameObject.destroyed && c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
    }
}
