/*
 * Checks UserData's defaults, that its setters write through to PlayerPrefs, and how isOpenLevel
 * reads the score and star arrays.
 */
using System.Linq;
using Xunit;

[Collection("engine")]
public class UserDataTest {
	[Fact]
	public void settingsAndProgressAreKeptAndReadBack() {
		UserData ud = UserData.getInstance();
		Assert.Equal(1, ud.EffectSound);
		Assert.Equal(1, ud.MusicSound);
		Assert.Equal(0, ud.GoldNum);
		Assert.Empty(ud.LevelStarArray);
		ud.GoldNum = 120;
		int[] scores = Enumerable.Range(0, 90).Select(i => i * 10).ToArray();
		ud.LevelScoreArray = scores;
		Assert.Equal(120, UserData.getInstance().GoldNum);
		// Scores are stored under levelScore as one pipe-joined string.
		Assert.Equal(string.Join("|", scores), UnityEngine.PlayerPrefs.GetString("levelScore", ""));
		Assert.Equal(scores, ud.LevelScoreArray);

		// a level is open where its score is set, and past the last where that has a star
		scores = Enumerable.Repeat(-1, 90).ToArray();
		scores[0] = 0;
		ud.LevelScoreArray = scores;
		int[] stars = new int[90];
		ud.LevelStarArray = stars;
		Assert.True(ud.isOpenLevel(1));
		Assert.False(ud.isOpenLevel(2));
		Assert.False(ud.isOpenLevel(91));
		// Levels are 1-based, so level 91 checks index 89 of the stars. The array is assigned
		// again after the change so the setter stores it.
		stars[89] = 1;
		ud.LevelStarArray = stars;
		Assert.True(ud.isOpenLevel(91));
	}
}
