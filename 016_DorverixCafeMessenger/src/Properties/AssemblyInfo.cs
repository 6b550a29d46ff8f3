// The program's version, read by SystemLoader.Version and sent with the login.
[assembly: Dorverix.CafeMessenger.Version("6.0.0")]
// Its file and product version (the updater names its backup by the product version).
[assembly: System.Reflection.AssemblyFileVersion("6.0.0")]

// The tests reach the exe's internal managers (ActionManager, SystemLoader).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CafeMessenger.Tests")]
