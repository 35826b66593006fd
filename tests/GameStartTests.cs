/*
 * Checks what the fixture's start-up frames leave behind: config.xml under the temporary home,
 * read back with XmlSerializer, holds one high score per level, the 24 levels and listed images
 * and sound are loaded, and the main menu shows.
 */
using System.IO;
using System.Xml.Serialization;
using ShinobiStrike;
using Xunit;

[Collection("game")]
public class GameStartTests
{
	readonly GameFixture f;

	public GameStartTests(GameFixture fixture) => f = fixture;

	[Fact]
	public void Start_LoadsEverything_SavesOneHighScoreSlotPerLevel_AndShowsTheMainMenu() => f.Run(() =>
	{
		string saved = Path.Combine(f.Home, "Documents", "config.xml");
		Config config;
		using (Stream s = File.OpenRead(saved))
		{
			config = (Config)new XmlSerializer(typeof(Config)).Deserialize(s);
		}

		Assert.Equal(24, GameLevels.listlvl.Count);
		Assert.Equal(24, config.HighScores.Count);
		Assert.True(GameMain.frmMain.Visible);
		Assert.False(GameMain.frmLevels.Visible);
		Assert.Equal(10, Images.lstTargetAnimation.Count);
		Assert.Equal(8, Images.lstNinjaReversed.Count);
		Assert.True(Sounds.TargetLoaded);
	});
}
