/*
 * Checks that Aside.Preload accepts only a listed KSPCommunityFixes assembly of the expected kind,
 * and that once it has succeeded, the patch's CanApplyPatch refuses after
 * WarmStart.Companion.Handed is set. Both tests rewrite the static AssemblyLoader list first.
 */
using System.Reflection;

using KSPCommunityFixes.Performance;
using WarmStartCompanion;
using Xunit;

// One class: the jobs share static state.
public class AsideTests
{
	/// <summary>
	/// Leaves exactly one entry named KSPCommunityFixes, backed by the given assembly, so Preload
	/// inspects only that one.
	/// </summary>
	static void List(Assembly fixes)
	{
		AssemblyLoader.loadedAssemblies.Clear();
		AssemblyLoader.loadedAssemblies.Add(new AssemblyLoader.LoadedAssembly { name = "KSPCommunityFixes", assembly = fixes });
	}

	[Fact]
	public void Preload()
	{
		string said;

		AssemblyLoader.loadedAssemblies.Clear();
		Assert.False(Aside.Preload(out said));
		Assert.Equal("it is not loaded", said);

		// A listed name with the wrong assembly behind it fails differently from a missing entry.
		List(typeof(Assert).Assembly);
		Assert.False(Aside.Preload(out said));
		Assert.Contains("not as it was", said);

		List(typeof(ExpansionBundlePreload).Assembly);
		Assert.True(Aside.Preload(out said));
		Assert.Equal("", said);
	}

	[Fact]
	public void Held()
	{
		List(typeof(ExpansionBundlePreload).Assembly);
		Assert.True(Aside.Preload(out string said));

		// By reflection: no caller compiled before the patch may inline it.
		object[] reason = new object[1];
		MethodInfo can = typeof(ExpansionBundlePreload).GetMethod("CanApplyPatch");

		WarmStart.Companion.Handed = false;
		Assert.True((bool)can.Invoke(new ExpansionBundlePreload(), reason));

		// The out argument of CanApplyPatch comes back in reason[0].
		WarmStart.Companion.Handed = true;
		Assert.False((bool)can.Invoke(new ExpansionBundlePreload(), reason));
		Assert.Contains("has handed the game", (string)reason[0]);
	}
}
