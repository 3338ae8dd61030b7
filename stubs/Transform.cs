// Stand-in for the Unity engine, not Unity: Transform and RectTransform. The hierarchy has no
// rotated or scaled axes, so a position is its parent's position plus the local one, and Translate
// moves alike in self and world space.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 eulerAngles;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// Keeps the world position, as Unity's SetParent does by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = world;
        }

        public void Rotate(Vector3 eulers)
        {
            Vector3 sum = eulerAngles + eulers;
            eulerAngles = new Vector3(Wrap(sum.x), Wrap(sum.y), Wrap(sum.z));
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            localPosition += translation;
        }

        private static float Wrap(float angle) => ((angle % 360f) + 360f) % 360f;
    }

    public class RectTransform : Transform
    {
    }
}
