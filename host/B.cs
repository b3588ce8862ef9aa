using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Small builders for the scene: what the editor does by hand. Art is a blank placeholder, a
	/// sprite is a name and a size, a clip is a name and a length.
	/// </summary>
	static class B
	{
		/// <summary>The layer the input raycast looks at: buttons, islands and the fader that blocks them.</summary>
		public const int ButtonLayer = 8;

		static readonly Dictionary<string, AudioClip> s_Clips = new Dictionary<string, AudioClip>();
		static readonly Dictionary<string, Sprite> s_Sprites = new Dictionary<string, Sprite>();

		public static void Reset()
		{
			s_Clips.Clear();
			s_Sprites.Clear();
		}

		public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
		{
			GameObject g = new GameObject(name);
			if (parent != null) g.transform.SetParent(parent, false);
			g.transform.localPosition = new Vector3(x, y, z);
			return g;
		}

		public static GameObject Obj(string name, Transform parent, Vector3 localPos) => Obj(name, parent, localPos.x, localPos.y, localPos.z);

		public static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();

		public static T Add<T>(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f) where T : Component => Obj(name, parent, x, y, z).AddComponent<T>();

		public static Sprite Art(string name, float w, float h)
		{
			string key = name + "@" + w + "x" + h;
			if (!s_Sprites.TryGetValue(key, out Sprite s)) s_Sprites[key] = s = new Sprite(name, w, h);
			return s;
		}

		public static SpriteRenderer Sprite(GameObject g, float w, float h, int order = 0)
		{
			SpriteRenderer r = g.AddComponent<SpriteRenderer>();
			r.sprite = Art(g.name, w, h);
			r.sortingOrder = order;
			return r;
		}

		public static SpriteRenderer Sprite(string name, Transform parent, float x, float y, float w, float h) => Sprite(Obj(name, parent, x, y), w, h);

		public static AudioClip Clip(string name, float length = 1f)
		{
			if (!s_Clips.TryGetValue(name, out AudioClip c)) s_Clips[name] = c = new AudioClip(name, length);
			return c;
		}

		/// <summary>A curve from pairs of time and value.</summary>
		public static AnimationCurve Curve(params float[] tv)
		{
			Keyframe[] k = new Keyframe[tv.Length / 2];
			for (int i = 0; i < k.Length; i++) k[i] = new Keyframe(tv[i * 2], tv[i * 2 + 1]);
			return new AnimationCurve(k);
		}

		public static AnimationCurve Line() => Curve(0f, 0f, 1f, 1f);

		public static AnimationCurve One() => Curve(0f, 1f, 1f, 1f);

		public static TextMesh Text(string name, Transform parent, float x, float y, string text = "")
		{
			TextMesh t = Add<TextMesh>(name, parent, x, y);
			t.text = text;
			return t;
		}

		public static BoxCollider Box(GameObject g, float w, float h)
		{
			BoxCollider c = g.AddComponent<BoxCollider>();
			c.size = new Vector3(w, h, 0.1f);
			c.isTrigger = true;
			g.layer = ButtonLayer;
			return c;
		}

		/// <summary>A button as the scene's buttons are: a sprite, a collider on the button layer and a ButtonBase that sends m_function to its receiver.</summary>
		public static ButtonBase Button(string name, Transform parent, float x, float y, MonoBehaviour receiver, string function, float w = 0.25f, float h = 0.2f)
		{
			GameObject g = Obj(name, parent, x, y);
			return Button(g, receiver, function, w, h);
		}

		public static ButtonBase Button(GameObject g, MonoBehaviour receiver, string function, float w = 0.25f, float h = 0.2f)
		{
			SpriteRenderer r = Sprite(g, w, h);
			Box(g, w, h);
			ButtonBase b = g.AddComponent<ButtonBase>();
			b.m_Spr_Render = r;
			b.m_Spr_Renders = new[] { r };
			b.m_curveActivate = Curve(0f, 0f, 0.7f, 1.1f, 1f, 1f);
			b.m_curvePress = Curve(0f, 1f, 0.5f, 0.85f, 1f, 1f);
			b.m_timeActivated = 0.3f;
			b.m_timePressed = 0.2f;
			b.m_AfterScaleDelay = 0.1f;
			b.m_receiver = receiver;
			b.m_function = function;
			b.a_Sound = Clip("button_click", 0.2f);
			return b;
		}

		public static ButtonBase Button(string name, Transform parent, float x, float y, MonoBehaviour receiver, string function, CButton_Prm prm, float w = 0.25f, float h = 0.2f)
		{
			ButtonBase b = Button(name, parent, x, y, receiver, function, w, h);
			b.m_send_params = true;
			b.m_params = prm;
			return b;
		}

		public static CButton_Prm Prm(int i = 0, EUpgrade upgrade = EUpgrade._FirePower, string s = "") => new CButton_Prm { _int = i, _upgrade = upgrade, _string = s, _float = 0f };

		/// <summary>A scale pulse: up and back over the given time.</summary>
		public static TimeScale Pulse(GameObject g, float time = 0.3f, float peak = 1.3f)
		{
			TimeScale s = g.AddComponent<TimeScale>();
			s.m_TimeScale = time;
			s.m_curve = Curve(0f, 1f, 0.5f, peak, 1f, 1f);
			s.m_curve2 = Curve(0f, 1f, 1f, 0f);
			s.b_Z_axis = false;
			return s;
		}

		/// <summary>A particle effect that plays when shown and hides itself after a while.</summary>
		public static GameObject Effect(string name, Transform parent, float time = 1f)
		{
			GameObject g = Obj(name, parent);
			g.AddComponent<ParticleSystem>();
			Obj_Disabler_by_Time d = g.AddComponent<Obj_Disabler_by_Time>();
			d.f_Time_Off = time;
			return g;
		}
	}
}
