// What every job rests on: the persistent objects are built once a start and keep themselves across scenes.
using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void PersistentObjectsSurviveSceneLoads()
	{
		Run run = new Run("menu");
		SoundManager sound = run.Find<SoundManager>();
		run.Do("load option", "wait", "load store", "wait");
		foreach (string name in new[] { "GlobalData", "SoundManager", "BGMManager", "GameCenterManager", "ADManager", "AskForReview" })
			Assert.Single(Engine.All(), g => g.name == name);
		Assert.Same(sound, run.Find<SoundManager>());
	}
}
