using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstStartFlagMarksTheRunAndALaterCopyRemovesItself()
	{
		StartFlag first = Make<StartFlag>("StartFlag");
		Assert.True(StartFlag.isStart);

		StartFlag copy = Make<StartFlag>("StartFlag");
		Engine.RunFrame();

		Assert.True(first != null);
		Assert.True(copy == null);
		Assert.True(StartFlag.isStart);
	}
}
