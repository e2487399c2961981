using UnityEngine;
using Xunit;

/// <summary>Issue "Player, camera and HUD".</summary>
public class PlayerTests : GameTest {
	[Fact]
	public void WalkingRightMovesTheCandle() {
		Level level = Level.Build();
		Host.Frames(2);
		float x = level.player.transform.position.x;
		Host.Press("Move Right");
		Host.Run(0.5f);
		Assert.True(level.player.transform.position.x > x);
		Assert.Equal(1, level.player.lastInput);
	}
}
