using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes through its commands, as a player does.</summary>
static class Play
{
	/// <summary>A fresh run on the menu: nothing saved, the full version unpaid, a fixed random seed.</summary>
	public static void Menu(int seed = 1)
	{
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = seed;
		Input.mouseHeld = false;
		wigame_test_set_purchased(0);
		Program.Start();
		ServiceCalls();
		Do("wait 0.1");
	}

	/// <summary>Scene 1 on the level, as a level button starts it, with the furthest level reached.</summary>
	public static GameManager Level(int level, int maxLevel = 19, int seed = 1)
	{
		Menu(seed);
		PlayerPrefs.SetInt("MC level", level);
		PlayerPrefs.SetInt("MC Max level", maxLevel);
		Load(1);
		return Get<GameManager>("GameManager");
	}

	/// <summary>Loads the scene anew, as a button that loads it does.</summary>
	public static void Load(int scene)
	{
		Application.LoadLevel(scene);
		Do("wait 0.1");
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
	}

	public static T Get<T>(string name) where T : Component => GameObject.Find(name)?.GetComponent<T>();

	public static bool Shown(string name) => GameObject.Find(name) != null;

	public static string Texture(string name) => GameObject.Find(name).renderer.sharedMaterial.mainTexture.name;

	/// <summary>The pieces on the conveyor, the newest first.</summary>
	public static ClothControl[] Pieces => Engine.objects.Select(g => g.GetComponent<ClothControl>())
		.Where(c => c != null).OrderBy(c => c.percentage).ToArray();

	/// <summary>The pointer command at that point, as the example reads it.</summary>
	public static string At(string command, float x, float y) => FormattableString.Invariant($"{command} {x} {y}");

	public static string At(string command, Component thing) => At(command, thing.transform.position.x, thing.transform.position.y);

	/// <summary>Presses on the piece, drags it to the point and lets go.</summary>
	public static void Drag(ClothControl piece, float x, float y) => Do(At("down", piece), At("move", x, y), "up");

	/// <summary>Puts a piece of that kind and set on customer 1, from the line behind the newest.</summary>
	public static ClothControl PutOn(int type, int clothSet)
	{
		while (Pieces.Length < 2) Do("wait 0.5");
		ClothControl piece = Pieces[1];
		piece.clothType = type;
		piece.clothSetIndex = clothSet;
		piece.SetClothSex(clothSet >= 5);
		Drag(piece, -3.5f, 5);
		return piece;
	}

	/// <summary>Dresses customer 1 with hair, hand and pants of these sets.</summary>
	public static void Dress(int hair, int hand, int pants)
	{
		PutOn(ClothesManager.CLOTHES_TYPE_HAIR, hair);
		PutOn(ClothesManager.CLOTHES_TYPE_HAND, hand);
		PutOn(ClothesManager.CLOTHES_TYPE_PANTS, pants);
	}

	/// <summary>The lines that the social and store stand-in printed since the last look.</summary>
	public static string ServiceCalls() => Marshal.PtrToStringUTF8(wigame_test_calls());

	[DllImport("libwigame.so")]
	static extern IntPtr wigame_test_calls();

	[DllImport("libwigame.so")]
	public static extern void wigame_test_set_purchased(int bought);
}
