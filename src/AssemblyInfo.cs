using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("UltraWinSchedule.Tests")]
