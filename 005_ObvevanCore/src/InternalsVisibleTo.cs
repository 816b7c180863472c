using System.Runtime.CompilerServices;

// The tests build ManagerCore and TorlaLin the way CommunicatorBase joins them.
[assembly: InternalsVisibleTo("Obvevan.Tests")]
