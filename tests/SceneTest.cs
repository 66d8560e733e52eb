using System;
using System.IO;
using UnityEngine;
using Xunit;
using Yd6245YtK518swqWs3048MiNi;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the example's scene, built anew in an empty engine with a fixed seed.
/// </summary>
public abstract class SceneTest{
	protected GameController gc;
	protected Transform player;

	protected SceneTest(){
		Empty();
		Program.Build();
		gc = GameController.Instance;
		player = gc.pltr;
	}

	/// <summary>
	/// Clears the engine and the game's static state, and fixes the seed.
	/// </summary>
	public static void Empty(){
		Engine.Clear();
		SpawnAnimalBot.Bots.Clear();
		KcYYxxq1232U522U293tfQlp.Youtube = true;
		UnityEngine.Random.InitState(1);
	}

	protected static void Run(float seconds){
		for(int i = 0; i < Math.Round(seconds * 50); i++){
			Engine.Step(0.02f);
		}
	}

	/// <summary>
	/// Runs a frame, then gives one of the spawn point's bots.
	/// </summary>
	protected static AnimalBotController Bot(string spawn = "AnimalSpawn", int index = 0){
		Engine.Step(0.02f);
		return Find<SpawnAnimalBot>(spawn).bots[index].GetComponent<AnimalBotController>();
	}

	protected static void Near(Vector3 expected, Vector3 actual){
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "off by " + Vector3.Distance(expected, actual));
	}

	protected static float Yaw(Component c){
		return c.transform.rotation.eulerAngles.y;
	}

	protected static T Find<T>(string name){
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// What the action writes to the console, errors included.
	/// </summary>
	public static string Output(Action action){
		TextWriter output = Console.Out, error = Console.Error;
		StringWriter writer = new StringWriter();
		Console.SetOut(writer);
		Console.SetError(writer);
		try{
			action();
		}
		finally{
			Console.SetOut(output);
			Console.SetError(error);
		}
		return writer.ToString();
	}
}

/// <summary>
/// The start runs the scene frame by frame and prints the same lines for the same seed.
/// </summary>
public class StartTests{
	[Fact]
	public void StartPrintsRepeatableLines(){
		SceneTest.Empty();
		string first = SceneTest.Output(() => Program.Main(new[] { "30", "7" }));
		string[] lines = first.Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(3, lines.Length);
		Assert.StartsWith("30 s: health 100", lines[2]);
		Assert.Contains("bots 8", lines[2]);
		SceneTest.Empty();
		Assert.Equal(first, SceneTest.Output(() => Program.Main(new[] { "30", "7" })));
	}
}
