#:project ../src/WarmStartCompanion.csproj
#:property PublishAot=false
// Plays the hosts: each name is listed as the fixes mod's assembly; "handed" sets the flag.
using KSPCommunityFixes.Performance;

foreach (string a in args)
{
	if (a == "handed")
		WarmStart.Companion.Handed = true;
	else
		AssemblyLoader.loadedAssemblies.Add(new AssemblyLoader.LoadedAssembly { name = a, assembly = typeof(ExpansionBundlePreload).Assembly });
}

System.Console.WriteLine("Preload: " + WarmStartCompanion.Aside.Preload(out string said) + " " + said);

object[] reason = new object[1];
bool can = (bool)typeof(ExpansionBundlePreload).GetMethod("CanApplyPatch")!.Invoke(new ExpansionBundlePreload(), reason)!;
System.Console.WriteLine("CanApplyPatch: " + can + " " + reason[0]);
