using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the player, as `dotnet run --project player` does, with a save folder of
/// its own; typed commands go through Game.Run.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string m_save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected void Boot(params string[] args)
	{
		Engine.Reset();
		string[] all = new string[args.Length + 2];
		args.CopyTo(all, 0);
		all[args.Length] = "--save";
		all[args.Length + 1] = m_save;
		Game.Start(all);
	}

	/// <summary>Boots after the prologue has been seen once, and plays from the intro into the lobby.</summary>
	protected void BootToLobby()
	{
		Boot();
		Run("tap btn_home");
		Run("wait 1");
		Run("tap btn_play");
		Run("wait 4");
	}

	/// <summary>Boots again on the same save, past the prologue, and plays from the intro into the lobby.</summary>
	protected void RestartToLobby()
	{
		Boot();
		Run("tap btn_play");
		Run("wait 4");
	}

	protected static string Run(string command)
	{
		return Game.Run(command);
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	protected static void NoErrors()
	{
		Assert.Empty(Engine.Errors);
	}

	public void Dispose()
	{
		Engine.Reset();
		try { Directory.Delete(m_save, true); } catch (IOException) { }
	}
}
