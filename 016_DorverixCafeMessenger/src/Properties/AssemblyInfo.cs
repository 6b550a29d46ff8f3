// The program's version, read by SystemLoader.Version and sent with the login.
[assembly: Dorverix.CafeMessenger.Version("6.0.0")]

// The tests reach the exe's internal managers (ActionManager, SystemLoader).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("CafeMessenger.Tests")]
