// Scene-building helpers for the example: what the Unity editor's scene files would hold, made in code (art is placeholder).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static helpers that create GameObjects and components in code. Every helper makes a new object,
/// so calling one twice gives two objects with the same name.
/// </summary>
public static class Build
{
	public static GameObject Obj(string name, GameObject parent)
	{
		return Obj(name, parent, Vector3.zero);
	}

	/// <summary>
	/// The parent is set first and localPosition after it, so the position is relative to the
	/// parent. With a null parent the object stays at the scene root, and its localPosition is its
	/// world position.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// Each call makes a fresh object that holds only the one component T and carries the given
	/// name.
	/// </summary>
	public static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName)
	{
		UISprite sprite = Add<UISprite>(name, parent);
		sprite.spriteName = spriteName;
		return sprite;
	}

	// A button as NGUI's button message joins it: clicking the object calls the handler.
	public static GameObject Button(string name, GameObject parent, Action onClick)
	{
		GameObject go = Sprite(name, parent, "button").gameObject;
		go.AddComponent<UIButton>();
		// With a null handler no listener is added, so the button has only its sprite and
		// UIButton. The lambda discards the clicked GameObject that NGUI passes in.
		if (onClick != null) UIEventListener.Get(go).onClick += g => onClick();
		return go;
	}

	// The UI root with NGUI's camera, which passes the host's clicks to the widgets.
	public static GameObject UIRoot()
	{
		GameObject root = Obj("UI Root", null);
		Add<UICamera>("UICamera", root);
		return root;
	}

	public static AnimationCurve Curve(float from, float to)
	{
		// Two keys, from at time 0 and to at time 1, so callers evaluate the curve over a unit
		// range.
		return new AnimationCurve(new Keyframe(0, from), new Keyframe(1, to));
	}

	public static AudioClip Sound(string name, float seconds)
	{
		// The clip is mono, 44100 samples per second and not streamed. The length is truncated to
		// whole samples, so 0.5 s gives 22050 samples and 1 s gives 44100.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	public static AudioClip[] Sounds(string name, float seconds)
	{
		return new AudioClip[] { Sound(name, seconds) };
	}

	public static Material Mat(string name)
	{
		Material material = new Material(Shader.Find("Mobile/Bumped Diffuse"));
		material.name = name;
		return material;
	}

	/// <summary>
	/// The order matters: Golfer stores the objects it makes from these by index, from Arm at 0 to
	/// Top at 5.
	/// </summary>
	static readonly string[] parts = { "Arm", "Bottom", "Foot", "Hat", "Head", "Top" };

	// The golfer: body parts, clubs and an Animation holding every clip the scripts name.
	public static PlayerCharacter Golfer(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		PlayerCharacter pc = go.AddComponent<PlayerCharacter>();
		GameObject[] bodies = new GameObject[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			// Each part sits 0.3 higher than the one before, so Arm is at 0 and Top at 1.5. Its
			// material takes the same name as the object.
			bodies[i] = Obj("Player" + parts[i], go, new Vector3(0, 0.3f * i, 0));
			bodies[i].AddComponent<MeshRenderer>().sharedMaterial = Mat("Player" + parts[i]);
		}
		pc.goPlayerArm = bodies[0]; pc.goPlayerBottom = bodies[1]; pc.goPlayerFoot = bodies[2];
		pc.goPlayerHat = bodies[3]; pc.goPlayerHead = bodies[4]; pc.goPlayerTop = bodies[5];
		pc.tHeightChecker = Obj("HeightChecker", go, new Vector3(0, 1, 0)).transform;
		pc.fMinHeight = 0.5f;
		pc.fMaxHeight = 1.5f;
		pc.fHitTimeDriver = 0.5f;
		pc.fHitTimePutter = 0.5f;
		pc.fHitTimeIronHard = 0.5f;
		pc.fHitTimeIronSoft = 0.5f;
		pc.goPutter = Obj("Putter", go);
		pc.goDriver = Obj("Driver", go);
		pc.goIron = Obj("Iron", go);
		pc.anim = go.AddComponent<Animation>();
		string[] clips = { "DriverIdle", "PutterIdle", "IronIdle", "DriverSwing", "PutterSwing", "IronSwingSoft", "IronSwingHard",
			"DriverSwingPostSwingIdle", "PutterSwingPostSwingIdle", "IronSwingSoftPostSwingIdle", "IronSwingHardPostSwingIdle",
			"PostSwingIdle", "Success", "Indifferent", "SwingIronHard" };
		foreach (string clipName in clips)
		{
			AnimationClip clip = new AnimationClip();
			clip.name = clipName;
			// Names containing "Idle" get 2 s and the rest 1.2 s. Post-swing idles such as
			// "DriverSwingPostSwingIdle" also contain it, so they last 2 s.
			EngineHost.SetLength(clip, clipName.Contains("Idle") ? 2f : 1.2f);
			// Each clip is registered under its own name, so scripts can play it by that name.
			pc.anim.AddClip(clip, clipName);
		}
		return pc;
	}

	// The golfers' skins: five AI golfers and four local players, six materials each.
	public static PlayerSkins Skins(GameObject parent)
	{
		PlayerSkins skins = Add<PlayerSkins>("PlayerSkins", parent);
		skins.ai = new List<PlayerSkin>();
		skins.players = new List<PlayerSkin>();
		for (int i = 0; i < 9; i++)
		{
			// Indices 0 to 4 give AI0 to AI4, which go into ai. Indices 5 to 8 give Player0 to
			// Player3, which go into players; for example, i = 7 gives Player2.
			string who = i < 5 ? "AI" + i : "Player" + (i - 5);
			PlayerSkin skin = new PlayerSkin();
			skin.MatPlayerArm = Mat(who + "Arm");
			skin.MatPlayerBottom = Mat(who + "Bottom");
			skin.MatPlayerFoot = Mat(who + "Foot");
			skin.MatPlayerHat = Mat(who + "Hat");
			skin.MatPlayerHead = Mat(who + "Head");
			skin.MatPlayerTop = Mat(who + "Top");
			(i < 5 ? skins.ai : skins.players).Add(skin);
		}
		return skins;
	}
}
