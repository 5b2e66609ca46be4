/*
 * Sets Screen.width and height and checks the fit factors UIadaptation derives from them against
 * the default 640 by 960, which finally restores. A second test checks ButtonAnimationSys timing.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class UIadaptationTest {
	[Fact]
	public void theScreenIsFittedToTheTargetRatio() {
		try {
			Assert.Equal(1f, UIadaptation.getOnly());
			Assert.Equal(new Vector2(1, 1), UIadaptation.getXY());
			// At 1280 by 960 the Y factor halves, and at 640 by 1280 the X factor is 960/1280 =
			// 0.75. In each case getOnly equals the smaller factor.
			Screen.width = 1280;
			Assert.Equal(0.5f, UIadaptation.getOnly());
			Assert.Equal(new Vector2(1, 0.5f), UIadaptation.getXY());
			Screen.width = 640;
			Screen.height = 1280;
			Assert.Equal(0.75f, UIadaptation.getOnly());
			Assert.Equal(new Vector2(0.75f, 1), UIadaptation.getXY());
			Assert.Equal(0.75f, UIadaptation.getDotXY().x, 5);
			Assert.Equal(1f, UIadaptation.getDotXY().y);
			Vector2 scale = UIadaptation.getDotScale();
			Assert.Equal((640f - 134 * 0.75f) / (640 * 1280f / 960f - 134 * 0.75f), scale.x, 5);
			Assert.Equal(1f, scale.y);
			Vector2 pos = UIadaptation.getTreasurePos(new Vector3(1, 2, 0));
			Assert.Equal(-3 * 0.75f + 4 * scale.x, pos.x, 5);
			Assert.Equal(2f, pos.y, 5);
		} finally {
			Screen.width = 640;
			Screen.height = 960;
		}
	}

	[Fact]
	public void buttonAnimationsFollowEachOtherByATenth() {
		// Button 4 starts three tenths of a second after the 0.5 base.
		Assert.Equal(0.5f + 3 * 0.1f, ButtonAnimationSys.getInstance().getTime(0.5f, 4), 5);
	}
}
