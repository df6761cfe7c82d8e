// Plain stand-ins for the hosts and outside code that no registry serves.
using System.Collections.Generic;
using System.Reflection;

// The game's loader: whoever plays the game's part fills its list.
public static class AssemblyLoader
{
	public class LoadedAssembly
	{
		public string name;
		public Assembly assembly;
	}

	public static List<LoadedAssembly> loadedAssemblies = new List<LoadedAssembly>();
}

// The game engine's namespace: a namespace needs a type.
namespace UnityEngine
{
	static class Engine
	{
	}
}

// The mod that loads the companion.
namespace WarmStart
{
	public static class Companion
	{
		public static bool Handed;
	}
}

// The fixes mod's check: with nothing holding it, its patch applies.
namespace KSPCommunityFixes.Performance
{
	public class ExpansionBundlePreload
	{
		public bool CanApplyPatch(out string reason)
		{
			reason = null;

			return true;
		}
	}
}
