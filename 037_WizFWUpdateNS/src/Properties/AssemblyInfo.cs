using System.Runtime.CompilerServices;

// The tests drive the internal repeater upgrade classes (Shared/Model) as the pages do.
[assembly: InternalsVisibleTo("Project.Tests")]
