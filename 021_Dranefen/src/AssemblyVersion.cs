using System.Reflection;

[assembly: AssemblyTitle("Dranefen Visions")]
[assembly: AssemblyVersion("1.0.0.0")]
