// Stand-in for the Unity engine (UnityEngine): Transform hierarchy and placement, and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition, m_LocalScale = Vector3.one;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        [NonSerialized] internal Transform up;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        /// <summary>
        /// parent can only be read here; in Unity, assigning it reparents the transform as
        /// SetParent(value) does.
        /// </summary>
        public Transform parent => up;

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, up)) return;
            Vector3 pos = position, scale = WorldScale();
            Quaternion rot = rotation;
            Link(parent);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                if (parent != null)
                {
                    Vector3 p = parent.WorldScale();
                    scale = new Vector3(p.x != 0 ? scale.x / p.x : scale.x, p.y != 0 ? scale.y / p.y : scale.y, p.z != 0 ? scale.z / p.z : scale.z);
                }
                m_LocalScale = scale;
            }
            Engine.Sync(go);
        }

        internal void Link(Transform parent)
        {
            up?.children.Remove(this);
            up = parent;
            parent?.children.Add(this);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetAsFirstSibling()
        {
            if (up == null) return;
            up.children.Remove(this);
            up.children.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            if (up == null) return;
            up.children.Remove(this);
            up.children.Add(this);
        }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value.Unit(); }

        public Vector3 position
        {
            get => up == null ? m_LocalPosition : up.Point(m_LocalPosition);
            set => m_LocalPosition = up == null ? value : up.InversePoint(value);
        }

        public Quaternion rotation
        {
            get => up == null ? m_LocalRotation : up.rotation * m_LocalRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value.Unit();
        }


        internal Vector3 WorldScale() => up == null ? m_LocalScale : Vector3.Scale(up.WorldScale(), m_LocalScale);

        Vector3 Point(Vector3 p)
        {
            Vector3 w = m_LocalRotation * Vector3.Scale(m_LocalScale, p) + m_LocalPosition;
            return up == null ? w : up.Point(w);
        }

        Vector3 InversePoint(Vector3 w)
        {
            Vector3 v = Quaternion.Inverse(m_LocalRotation) * ((up == null ? w : up.InversePoint(w)) - m_LocalPosition);
            Vector3 s = m_LocalScale;
            return new Vector3(s.x != 0 ? v.x / s.x : 0, s.y != 0 ? v.y / s.y : 0, s.z != 0 ? v.z / s.z : 0);
        }
    }

    // Anchors are not modelled: the pivot is centred and anchoredPosition is the local x, y.
    public sealed class RectTransform : Transform
    {
        Vector2 m_SizeDelta = new Vector2(100, 100);

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Rect rect => new Rect(-m_SizeDelta.x / 2, -m_SizeDelta.y / 2, m_SizeDelta.x, m_SizeDelta.y);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
