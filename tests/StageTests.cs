using Player;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class StageTests
{
	private readonly ITestOutputHelper o;
	public StageTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Explore()
	{
		Session s = Steer.Stage(new Session(), 0);
		bool ok = s.RunUntil(() => s.Printed("morning comes"), 20000);
		o.WriteLine("frame " + s.Frame + " ok " + ok);
		foreach (string l in s.Lines) o.WriteLine(l);
		Assert.True(ok);
	}
}
