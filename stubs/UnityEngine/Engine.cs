// Stand-in for the Unity engine: the scene's live objects, prefabs, cloning and the frame loop
// that Unity runs. The example and the tests call it in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> Live = new List<GameObject>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		internal static void Add(GameObject g) { Live.Add(g); }

		internal static void Remove(GameObject g)
		{
			Live.Remove(g);
			foreach (Transform child in g.transform.children) Remove(child.gameObject);
		}

		// Holds the object as a prefab: out of the loop, FindWithTag and Raycast; its clones take part.
		public static GameObject Prefab(GameObject g)
		{
			Remove(g);
			return g;
		}

		// Empties the scene, as loading a new one does.
		public static void Clear()
		{
			Live.Clear();
			started.Clear();
		}

		// One frame: Start once on each new behaviour, FixedUpdate on each, one physics step, Update on each.
		public static void RunFrame()
		{
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours(b => !started.Contains(b))).Count > 0)
				foreach (MonoBehaviour b in fresh)
					if (started.Add(b)) Call(b, "Start");
			List<MonoBehaviour> running = Behaviours(started.Contains);
			foreach (MonoBehaviour b in running) Call(b, "FixedUpdate");
			foreach (GameObject g in Live.ToArray())
			{
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body != null && Live.Contains(g)) body.Step(Time.fixedDeltaTime);
			}
			foreach (MonoBehaviour b in running) Call(b, "Update");
		}

		static List<MonoBehaviour> Behaviours(Predicate<MonoBehaviour> which)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in Live)
				foreach (Component c in g.components)
					if (c is MonoBehaviour b && b.enabled && which(b)) list.Add(b);
			return list;
		}

		// Unity calls these messages whatever their access; one on a destroyed object is skipped.
		static void Call(MonoBehaviour b, string message)
		{
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && Live.Contains(b.gameObject)) ((Action)m.CreateDelegate(typeof(Action), b))();
		}

		// A clone of the original's whole hierarchy: tags, names, children and components with their
		// public fields; references inside the original point at the clone's own parts.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Copy(source.transform, null, map);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position ?? source.transform.position;
			root.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component c && !(c is Transform))
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
						f.SetValue(c, Map(f.GetValue(pair.Key), map));
			return map[original];
		}

		static GameObject Copy(Transform source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name);
			g.tag = source.tag;
			g.transform.parent = parent;
			g.transform.localPosition = source.localPosition;
			g.transform.localRotation = source.localRotation;
			map[source.gameObject] = g;
			map[source] = g.transform;
			foreach (Component c in source.gameObject.components)
				if (!(c is Transform)) map[c] = g.Add((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in source.children) Copy(child, g.transform, map);
			return g;
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mine) ? mine : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Map(item, map));
				return copy;
			}
			return value;
		}
	}
}
