using System.Runtime.CompilerServices;

// The updater's engine types are internal; the test project drives them.
[assembly: InternalsVisibleTo("CafeMessenger.Tests")]
