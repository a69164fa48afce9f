using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	[Fact]
	public void StartShowsTheMainMenu() {
		Host.Reset();
		Scene.Build();
		StringWriter screen = new StringWriter();
		Commands.Do("show", screen);
		Assert.Contains("Play [button]", screen.ToString());
	}
}
