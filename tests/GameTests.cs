// Each job of the game, run through the example's own scenes: host events in, frames run, objects read.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	readonly StringWriter console = new();

	public GameTests()
	{
		System.Console.SetOut(console);
		PlayerPrefs.values.Clear();
		Host.Begin();
		Run("wait 0.1");
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Host.Line(line);
	}

	static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

	[Fact]
	public void StartGameLoadsTheLevelWithItsPlayer()
	{
		Run("ui startGame", "wait 0.1");
		Assert.Contains("scene: game", console.ToString());
		Assert.Equal(Host.PlayerStart, GameObject.FindGameObjectWithTag("Player").transform.position);
	}

	[Fact]
	public void AClickOnTheLevelsFirstFrameShoots()
	{
		Run("ui startGame", "click", "wait 0.02");
		Assert.NotNull(Find<Proyectil>());
	}

	[Fact]
	public void AFirstHitOnASleepingEnemyShowsOnItsNewLifeBarAndEndsTheProjectile()
	{
		Run("ui startGame", "wait 0.1", "click", "wait 0.1", "hit Proyectil(Clone) Enemy1", "wait 0.02");
		Slider bar = Find<enemyLife>().GetComponent<Slider>();
		Assert.Equal((20, 30), (bar.value, bar.maxValue));
		Assert.Null(Find<Proyectil>());
	}
}
