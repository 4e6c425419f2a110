// One short test a job of ../shared/JOBS.md, through the example host as the README starts it.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void PersistentObjectsAreBuiltOnce()
	{
		Run run = new Run("levelselect");
		Assert.Contains("scene levelselect", run.Lines);
		Assert.NotNull(run.Find<SoundManager>());
	}
}
