using System;
using System.Reflection;

using HarmonyLib;
using UnityEngine;

using WarmStart;

namespace WarmStartCompanion
{
	public static class Aside
	{
		const string Id = "warmstart.aside";

		// True if the patch was in place to be applied, with nothing to say; false otherwise, with
		// 'said' for Warm Start's log - a failure never the game's.
		public static bool Preload(out string said)
		{
			Assembly fixes = null;

			foreach (AssemblyLoader.LoadedAssembly a in AssemblyLoader.loadedAssemblies)
			{
				if (a != null && a.name == "KSPCommunityFixes")
				{
					fixes = a.assembly;
					break;
				}
			}

			Type bundle = (fixes != null) ? fixes.GetType("KSPCommunityFixes.Performance.ExpansionBundlePreload", false) : null;

			// The check takes one by-ref string, its out reason.
			Type[] signature = new Type[] { typeof(string).MakeByRefType() };

			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic
				| BindingFlags.Instance;

			MethodInfo can = (bundle != null) ? bundle.GetMethod("CanApplyPatch", flags, null, signature, null) : null;

			// The result must be a bool, and declared by the class it was found in, not merely on
			// it by inheritance.
			if (can == null || can.ReturnType != typeof(bool) || can.DeclaringType != bundle)
			{
				said = (fixes == null) ? "it is not loaded" : "its loading of the expansions is not as it was when this was written (KSP Community Fixes 1.41.1)";

				return false;
			}

			Harmony harmony = new Harmony(Id);

			// First priority puts this prefix ahead of other prefixes on the same check.
			harmony.Patch(can, new HarmonyMethod(typeof(Aside).GetMethod("Held", BindingFlags.Static | BindingFlags.NonPublic)) { priority = Priority.First });

			said = "";

			return true;
		}

		/// <summary>
		/// Harmony prefix: parameters bind by name, so 'reason' must match the check's own out
		/// parameter. Returning false skips the original, leaving this refusal as its result.
		/// </summary>
		static bool Held(ref bool __result, ref string reason)
		{
			if (WarmStart.Companion.Handed)
			{
				reason = "Warm Start has handed the game its unpacked copies of the expansions' files";
				__result = false;

				return false;
			}

			// Nothing handed: the fixes mod's own check decides.
			return true;
		}
	}
}
