/*
 * Stand-in for shell32.dll under Mono on Linux (part of libWin32Native.so, mapped by the dllmap
 * lines in Dorverix.dll.config): ShellExecute opens the file or URL (mailto:, http:) with the
 * desktop's opener, xdg-open, as Windows opens it with its registered program.
 */
#include <iconv.h>
#include <spawn.h>
#include <stdint.h>
#include <string.h>
#include <sys/wait.h>

extern char **environ;

/* lpFile comes as UTF-16 (CharSet.Unicode). */
static int to_utf8(const uint16_t *s, char *out, size_t size)
{
	size_t in_len = 0;
	while (s[in_len])
		in_len++;
	in_len *= 2;
	iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
	char *in = (char *)s;
	size_t r = iconv(cd, &in, &in_len, &out, &size);
	iconv_close(cd);
	if (r == (size_t)-1 || size == 0)
		return 0;
	*out = 0;
	return 1;
}

/* Returns a value above 32 on success, 2 (file not found) when nothing could be started. */
intptr_t ShellExecute(void *hwnd, const uint16_t *lpOperation, const uint16_t *lpFile,
		const uint16_t *lpParameters, const uint16_t *lpDirectory, int nShowCmd)
{
	char file[4096];
	if (!lpFile || !to_utf8(lpFile, file, sizeof file))
		return 2;
	/* The shell starts xdg-open in the background and exits at once, so it is waited for here. */
	char *argv[] = { "sh", "-c", "xdg-open \"$0\" >/dev/null 2>&1 &", file, NULL };
	pid_t pid;
	int status;
	if (posix_spawnp(&pid, "sh", NULL, NULL, argv, environ) != 0)
		return 2;
	waitpid(pid, &status, 0);
	return 42;
}
