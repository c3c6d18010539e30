using System;
using System.IO;
using StandIns;
using Xunit;
using Xunit.Abstractions;

public class Scratch
{
	readonly ITestOutputHelper o;
	public Scratch(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void RelaunchRating()
	{
		Session s = new Session();
		s.Run("answer YES");
		for (int i = 0; i < 7; i++) { s = s.Relaunch(); string p = s.Printed(); o.WriteLine(i + ": " + p.Contains("Cool game") + " timer " + gameInfoController.control.askToRateTimer); }
	}

	[Fact]
	public void PaidAfterReload()
	{
		Session s = new Session();
		s.Run("answer YES", "click join", "click disconnect", "click restart");
		StoreStandIn.MarkPaid("com.pz.multiplayertankbattles1338.unlockallicons");
		string p = s.Host.Command("click base2") ? "" : "";
		StringWriter w = new StringWriter();
		try { o.WriteLine(s.Run("click buyAll", "show")); } catch (Exception e) { o.WriteLine("EXC " + e.Message); }
	}

	[Fact]
	public void ChoiceNotSaved()
	{
		Session s = new Session();
		s.Run("answer YES", "click base2", "click watchAd", "click closeWon", "click base1");
		s = s.Relaunch();
		o.WriteLine("picked " + gameInfoController.control.basePicked);
	}
}
