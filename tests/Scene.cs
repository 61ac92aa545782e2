using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time, each on a freshly built scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds the example's game scene (or its title) afresh and plays typed lines on it.</summary>
public abstract class Scene
{
	protected Scene(bool title = false)
	{
		Engine.Clear();
		levelChanger.levelNumber = 1;
		if (title) Host.Title(); else Host.Game();
	}

	protected static void Play(string line, int times = 1)
	{
		for (int i = 0; i < times; i++) Host.Play(line);
	}

	/// <summary>Releases V once per level, as a player switches levels.</summary>
	protected static void GoTo(int level)
	{
		while (levelChanger.levelNumber < level) { Play("1 V"); Play("1"); }
	}

	protected static Transform At(string name) => GameObject.Find(name).transform;
	protected static PlatformWalker Walker(string name = "Mario 1") => GameObject.Find(name).GetComponent<PlatformWalker>();
	protected static string Played(string name = "Mario 1") => GameObject.Find(name).GetComponent<AudioSource>().lastPlayed?.name;
	protected static Vector2 Offset(string name) => GameObject.Find(name).renderer.material.GetTextureOffset("_MainTex");
}
