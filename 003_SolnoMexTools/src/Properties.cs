using System.Runtime.CompilerServices;

// The tests point the settings file (internal CurrentIniFile) at their own folder.
[assembly: InternalsVisibleTo("SolnoMexTools.Tests")]
