// One short test a job of shared/JOBS.md, typed into the example as a user would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {

	// Starts the example afresh, types the lines into it and gives back what it printed.
	static string Play (params string[] lines) {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Console.SetIn(new StringReader(string.Join("\n", lines)));
		Program.Main();
		return output.ToString();
	}

	[Fact]
	public void MenuModeOnePaintAndTrackOneReachDriving () {
		string shown = Play("pref trackcounter 1", "tap RaceBtnUp", "tap ModeSelect 1", "tap CarPaint 2", "tap SelectTrack 1", "wait 2");
		Assert.Matches("(?s)scene 3 loaded.*scene 1 loaded.*scene 2 loaded", shown);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2, GameManager.Instance.selectedMode);
		Assert.False(GameManager.Instance.FreeModeActive);
		Assert.Equal(2, GameManager.Instance.carColorNumber);
		Assert.Equal(1, GameManager.Instance.currentLevel);
	}
}
