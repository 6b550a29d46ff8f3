/*
 * Stand-in for RunRemoteModerator.dll, the native remote-desktop engine that the messenger's
 * remote support drives (016 Remote/RunRemote/RunRemoteServer.cs and RunRemoteViewer.cs). The
 * engine is not rebuilt: this library, mapped by the exe's dllmap under Mono on Linux, exports
 * the functions 016 declares, with the same names and calling signatures, and accepts the calls
 * as the callers expect: it reports the setup version they check, hands out a room key on
 * authentication, and answers 200 (RESULT_OK) to starting the server or the viewer with a key.
 * No screen is served or shown.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

/* RunRemoteCode values */
#define RESULT_OK 200
#define INVALID_ARGUMENT_VALUE 300
#define SERVER_APP_NOT_RUNNING 302
#define VIEWER_APP_NOT_RUNNING 303
#define SERVER_STATUS_REMOTING 102
#define VIEWER_STATUS_REMOTING 104

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int server_running, viewer_running;
static unsigned key_count;

/* The strings come as UTF-16 (CharSet.Unicode). */
static int is_empty(const uint16_t *s)
{
	return !s || !s[0];
}

/* The installed engine's version string, freed by the caller with Marshal.FreeHGlobal. */
char *GetInstalledVersion(int isServerSide)
{
	return strdup("1.0.0.5");
}

uint32_t UpdateServerInfo(void)
{
	return RESULT_OK;
}

/* Writes a new room key (8 hex digits) into pUserKey, a caller's StringBuilder. */
uint32_t RequsetAuthentication(const uint16_t *pUserId, uint16_t *pUserKey)
{
	if (is_empty(pUserId) || !pUserKey)
		return INVALID_ARGUMENT_VALUE;
	struct timespec ts;
	clock_gettime(CLOCK_REALTIME, &ts);
	pthread_mutex_lock(&lock);
	unsigned n = ++key_count;
	pthread_mutex_unlock(&lock);
	char key[9];
	snprintf(key, sizeof key, "%08x", (unsigned)(ts.tv_nsec ^ (ts.tv_sec << 20) ^ (getpid() << 8) ^ n));
	for (int i = 0; i <= 8; i++)
		pUserKey[i] = (uint16_t)key[i];
	return RESULT_OK;
}

uint32_t StartServer(const uint16_t *pUserKey)
{
	if (is_empty(pUserKey))
		return INVALID_ARGUMENT_VALUE;
	server_running = 1;
	return RESULT_OK;
}

uint32_t GetServerStatus(void)
{
	return server_running ? SERVER_STATUS_REMOTING : SERVER_APP_NOT_RUNNING;
}

uint32_t StartViewer(const uint16_t *pUserKey)
{
	if (is_empty(pUserKey))
		return INVALID_ARGUMENT_VALUE;
	viewer_running = 1;
	return RESULT_OK;
}

uint32_t GetViewerStatus(void)
{
	return viewer_running ? VIEWER_STATUS_REMOTING : VIEWER_APP_NOT_RUNNING;
}
