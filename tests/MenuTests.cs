using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ProfileIsKeptBetweenLaunches()
	{
		Session first = new Session();
		first.Run("answer YES", "type InputFieldName Ann");
		gameInfoController.control.numberOfGamesWon = 3;
		gameInfoController.control.boughtBaseIcon[2] = true;
		gameInfoController.control.basePicked = 2;
		gameInfoController.control.Save();

		Session next = first.Relaunch();
		Assert.Equal("Ann", gameInfoController.control.playerNameTemp);
		Assert.Equal(3, gameInfoController.control.numberOfGamesWon);
		Assert.True(gameInfoController.control.boughtBaseIcon[2]);
		Assert.True(gameInfoController.control.acceptedPrivacy);
		string screen = next.Run("show");
		Assert.Contains("image tick2", screen);
		Assert.DoesNotContain("image lock2\n", screen);
	}

	[Fact]
	public void SaveFileNamingAnotherTypeIsRefused()
	{
		Session first = new Session();
		using (FileStream file = File.Create(Path.Combine(first.Data, "playerInfo.dat")))
			new BinaryFormatter().Serialize(file, new System.Collections.Generic.List<string> { "x" });
		Assert.Throws<SerializationException>(() => gameInfoController.control.Load());
	}
}
