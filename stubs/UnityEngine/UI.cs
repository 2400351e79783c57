// Part of the engine stand-in: UnityEngine.UI, the UI components the views use (they keep their state; nothing draws).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// The vertices a graphic's mesh is built from.
    /// </summary>
    public class VertexHelper
    {
        readonly List<Vector3> positions = new List<Vector3>();

        public int currentVertCount
        {
            get { return positions.Count; }
        }

        public void AddVert(Vector3 position)
        {
            positions.Add(position);
        }

        public void Clear()
        {
            positions.Clear();
        }
    }

    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        /// <summary>
        /// How many vertices the mesh got when it was last built.
        /// </summary>
        public int vertexCount { get; private set; }

        /// <summary>
        /// Enabled, the graphic builds its mesh.
        /// </summary>
        protected virtual void OnEnable()
        {
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            vertexCount = vh.currentVertCount;
        }

        /// <summary>
        /// Adds the four corners of the rect, centred on the object.
        /// </summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Vector2 size = transform is RectTransform rt ? rt.sizeDelta : new Vector2(0f, 0f);
            float w = size.x / 2f, h = size.y / 2f;
            vh.AddVert(new Vector3(-w, -h, 0f));
            vh.AddVert(new Vector3(-w, h, 0f));
            vh.AddVert(new Vector3(w, h, 0f));
            vh.AddVert(new Vector3(w, -h, 0f));
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        /// <summary>
        /// Sizes the rect to the sprite; blank sprites have no size, so the rect stays as it is.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Shadow : Behaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged = new SliderEvent();

        float _value;

        /// <summary>
        /// Kept within [0, 1]; a change is told to onValueChanged.
        /// </summary>
        public float value
        {
            get { return _value; }
            set
            {
                float v = value < 0f ? 0f : value > 1f ? 1f : value;
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
