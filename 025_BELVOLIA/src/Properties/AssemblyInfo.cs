using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Project.Tests")]
