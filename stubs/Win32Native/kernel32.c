/*
 * Stand-in for kernel32.dll under Mono on Linux (part of libWin32Native.so, mapped by the dllmap
 * lines in Dorverix.dll.config and CafeRemote.Core.dll.config): SetProcessWorkingSetSize, which the
 * memory clean-ups call with -1, -1 to trim the process, hands the freed heap back to the OS.
 */
#include <malloc.h>

int SetProcessWorkingSetSize(void *hProcess, int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize)
{
	malloc_trim(0);
	return 1;
}
