// The program's version, read by SystemLoader.Version and sent with the login.
[assembly: Dorverix.CafeMessenger.Version("6.0.0")]
