using System.Runtime.CompilerServices;

// The tests call the diagnosis (StartDiagnosis, the per-device getters) and its application seam.
[assembly: InternalsVisibleTo("Project.Tests")]
