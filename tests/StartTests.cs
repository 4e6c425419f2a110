// What every start rests on: the persistent objects are built once a start and keep themselves across scenes, and a new save holds the starting gun.
using UnityEngine;
using Xunit;

public class StartTests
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

	[Fact]
	public void StartingGunIsGivenOnlyWhereTheSaveHasNone()
	{
		Run.FreshSave(("gunAmmo4", 0));
		new Run("menu", freshSave: false);
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("gunHave4"), PlayerPrefs.GetInt("gunAmmo4", -1)));
	}
}
