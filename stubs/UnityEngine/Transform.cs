// Engine stand-in (not Unity): the hierarchy and its positions. World position and scale follow the
// parents' positions and scales; rotation is stored and not applied to children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] internal Vector3 localPos;
		[NonSerialized] internal Vector3 localScl = Vector3.one;
		[NonSerialized] internal Quaternion rot = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and scale, as Unity does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				bool was = gameObject.activeInHierarchy;
				SetParent(value);
				position = pos;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				if (was != gameObject.activeInHierarchy)
					Engine.ActivationChanged(gameObject, !was);
			}
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		internal void SetParent(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		public Vector3 position
		{
			get
			{
				if (parentTransform == null)
					return localPos;
				return parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPos);
			}
			set
			{
				if (parentTransform == null)
				{
					localPos = value;
					return;
				}
				Vector3 d = value - parentTransform.position, s = parentTransform.lossyScale;
				localPos = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Quaternion rotation { get { return rot; } set { rot = value; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>The direct child of that name, or null.</summary>
		public Transform FindChild(string name)
		{
			// Only direct children are searched, by whole name. Unity's Find also follows a
			// slash-separated path down the hierarchy.
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}
	}

	public class RectTransform : Transform { }
}
