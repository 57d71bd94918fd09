using System.Runtime.CompilerServices;

// the test project drives the add-in's internal search and idling classes as the add-in does
[assembly: InternalsVisibleTo("RalneFen.Tests")]
