// Stand-in for Unity's Resources: files under Engine.ResourcesPath; *.prefab files are JSON view layouts loaded as prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, string> index;
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void Reset()
		{
			index = null;
			loaded = new Dictionary<string, Object>();
		}

		// path = the file's path under the Resources folder less its last extension, compared case-insensitively.
		public static Object Load(string path)
		{
			if (index == null)
			{
				index = new Dictionary<string, string>();
				if (Directory.Exists(Engine.ResourcesPath))
					foreach (string file in Directory.GetFiles(Engine.ResourcesPath, "*", SearchOption.AllDirectories))
					{
						string rel = Path.GetRelativePath(Engine.ResourcesPath, file).Replace('\\', '/');
						string key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length).ToLowerInvariant();
						if (!index.ContainsKey(key)) index[key] = file;
					}
			}
			string k = path.Replace('\\', '/').ToLowerInvariant();
			Object o;
			if (loaded.TryGetValue(k, out o) && !o.engineDestroyed) return o;
			string f;
			if (!index.TryGetValue(k, out f)) return null;
			if (f.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase)) o = Layout.Load(f);
			else o = new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileNameWithoutExtension(f) };
			loaded[k] = o;
			return o;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> p in loaded)
				if (p.Value == (object)assetToUnload) { loaded.Remove(p.Key); return; }
		}
	}

	// The view layout format (DESIGN.md "View layouts"): name, tag, layer, active, children, components {type: values}.
	static class Layout
	{
		internal static GameObject Load(string file)
		{
			List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
			GameObject root;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
			{
				root = Build(doc.RootElement, null, pending, file);
				foreach (KeyValuePair<Component, JsonElement> p in pending)
					foreach (JsonProperty v in p.Value.EnumerateObject()) Set(p.Key, v.Name, v.Value, file);
			}
			return root;
		}

		static GameObject Build(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> pending, string file)
		{
			JsonElement v;
			GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject", true);
			if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
			if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
			if (e.TryGetProperty("active", out v)) go.engineActive = v.GetBoolean();
			if (parent != null) go.transform.EngineSetParent(parent);
			if (e.TryGetProperty("components", out v))
				foreach (JsonProperty c in v.EnumerateObject())
				{
					Type t = Engine.FindComponentType(c.Name);
					if (t == null) { Debug.LogError(file + ": no component class " + c.Name); continue; }
					Component comp = go.GetComponent(t) as Transform;
					if (comp == null)
					{
						comp = (Component)Activator.CreateInstance(t, true);
						go.Attach(comp);
					}
					pending.Add(new KeyValuePair<Component, JsonElement>(comp, c.Value));
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement child in v.EnumerateArray()) Build(child, go.transform, pending, file);
			return go;
		}

		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// A field or a settable property of that name, most derived first, any visibility.
		static void Set(Component c, string member, JsonElement value, string file)
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(member, All);
				if (f != null) { f.SetValue(c, Convert(f.FieldType, value, c, file)); return; }
				PropertyInfo p = t.GetProperty(member, All);
				if (p != null && p.CanWrite) { p.SetValue(c, Convert(p.PropertyType, value, c, file)); return; }
			}
			Debug.LogError(file + ": " + c.GetType().Name + " has no field or property " + member);
		}

		static object Convert(Type type, JsonElement v, Component holder, string file)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (typeof(Object).IsAssignableFrom(type))
			{
				Transform t = Resolve(holder.transform, v.GetString());
				if (t == null) { Debug.LogError(file + ": no object at path '" + v.GetString() + "' from " + holder.name); return null; }
				if (type == typeof(GameObject)) return t.gameObject;
				Component found = t.gameObject.GetComponent(type);
				if (found == null) Debug.LogError(file + ": no " + type.Name + " on " + t.name);
				return found;
			}
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				List<object> items = new List<object>();
				foreach (JsonElement e in v.EnumerateArray()) items.Add(Convert(et, e, holder, file));
				IList list = type.IsArray ? (IList)Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < items.Count; i++) if (type.IsArray) list[i] = items[i]; else list.Add(items[i]);
				return list;
			}
			if (type.IsEnum) return Enum.Parse(type, v.GetString(), true);
			if (type == typeof(string)) return v.GetString();
			if (type == typeof(bool)) return v.GetBoolean();
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color) || type == typeof(Quaternion) || type == typeof(Rect))
			{
				float[] n = new float[4];
				int i = 0;
				foreach (JsonElement e in v.EnumerateArray()) if (i < 4) n[i++] = e.GetSingle();
				if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
				if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
				if (type == typeof(Quaternion)) return Quaternion.Euler(n[0], n[1], n[2]);
				if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
				return new Color(n[0], n[1], n[2], i > 3 ? n[3] : 1);
			}
			return System.Convert.ChangeType(v.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
		}

		// "" = the holder itself; "a/b" = a child path; ".." steps up to the parent.
		static Transform Resolve(Transform from, string path)
		{
			Transform t = from;
			foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
			{
				t = part == ".." ? t.parent : t.Find(part);
				if (t == null) return null;
			}
			return t;
		}
	}
}
