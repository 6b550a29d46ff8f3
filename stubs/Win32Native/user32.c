/*
 * Stand-in for user32.dll under Mono on Linux (part of libWin32Native.so, mapped by the dllmap
 * lines in Dorverix.dll.config). It exports the user32 functions that Dorverix.Windows.Win32
 * declares and a job reaches, with the same names and calling signatures, and does what a
 * stand-in for the host OS can do: Mono's windows are not Win32 windows, so the window calls
 * succeed without acting on them, and GetLastInputInfo reports the X server's real idle time
 * (MIT-SCREEN-SAVER, through libXss when it is there), otherwise the time since the library loaded.
 */
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <time.h>

/* The tick count of Mono's Environment.TickCount: milliseconds of the monotonic clock. */
static uint32_t tick_count(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return (uint32_t)(ts.tv_sec * 1000 + ts.tv_nsec / 1000000);
}

static uint32_t loaded_tick;

__attribute__((constructor)) static void library_loaded(void)
{
	loaded_tick = tick_count();
}

/* XScreenSaverInfo of libXss. */
typedef struct {
	unsigned long window;
	int state, kind;
	unsigned long til_or_since, idle, event_mask;
} XssInfo;

static pthread_once_t x_once = PTHREAD_ONCE_INIT;
static pthread_mutex_t x_lock = PTHREAD_MUTEX_INITIALIZER;
static void *x_display;
static unsigned long x_root;
static XssInfo *xss_info;
static int (*xss_query_info)(void *, unsigned long, XssInfo *);

static void open_display(void)
{
	void *x11 = dlopen("libX11.so.6", RTLD_LAZY), *xss = dlopen("libXss.so.1", RTLD_LAZY);
	if (!x11 || !xss)
		return;
	void *(*open)(const char *) = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
	unsigned long (*root)(void *) = (unsigned long (*)(void *))dlsym(x11, "XDefaultRootWindow");
	int (*query_extension)(void *, int *, int *) = (int (*)(void *, int *, int *))dlsym(xss, "XScreenSaverQueryExtension");
	XssInfo *(*alloc_info)(void) = (XssInfo *(*)(void))dlsym(xss, "XScreenSaverAllocInfo");
	xss_query_info = (int (*)(void *, unsigned long, XssInfo *))dlsym(xss, "XScreenSaverQueryInfo");
	void *display = open && root && query_extension && alloc_info && xss_query_info ? open(NULL) : NULL;
	int event_base, error_base;
	if (!display || !query_extension(display, &event_base, &error_base))
		return;
	x_root = root(display);
	xss_info = alloc_info();
	x_display = xss_info ? display : NULL;
}

typedef struct {
	uint32_t cbSize;
	uint32_t dwTime;
} LASTINPUTINFO;

/* dwTime is the tick count of the last keyboard or mouse input. */
int GetLastInputInfo(LASTINPUTINFO *plii)
{
	uint32_t now = tick_count(), idle = now - loaded_tick;
	pthread_once(&x_once, open_display);
	pthread_mutex_lock(&x_lock);
	if (x_display && xss_query_info(x_display, x_root, xss_info))
		idle = (uint32_t)xss_info->idle;
	pthread_mutex_unlock(&x_lock);
	plii->dwTime = now - idle;
	return 1;
}

int AnimateWindow(void *hWnd, int dwTime, int dwFlags)
{
	return 1;
}

int FlashWindowEx(void *pwfi)
{
	return 1;
}

int SetForegroundWindow(void *hWnd)
{
	return 1;
}

int ShowWindowAsync(void *hWnd, int nCmdShow)
{
	return 1;
}

int SetWindowPos(void *hWnd, void *hWndInsertAfter, int x, int y, int cx, int cy, uint32_t uFlags)
{
	return 1;
}

intptr_t SendMessage(void *hWnd, int msg, uint32_t wParam, uint32_t lParam)
{
	return 0;
}

/* No Win32 window is there to be found by its caption or class. */
void *FindWindow(const uint16_t *lpClassName, const uint16_t *lpWindowName)
{
	return 0;
}

typedef struct {
	int32_t cbSize;
	int32_t flags;
	void *hCursor;
	int32_t x, y;
} CURSORINFO;

/* flags 0: no cursor image to draw into a screen capture. */
int GetCursorInfo(CURSORINFO *pci)
{
	pci->flags = 0;
	pci->hCursor = 0;
	pci->x = pci->y = 0;
	return 1;
}

/* No scroll bar of a Win32 window: range and position are 0. */
int GetScrollRange(void *hWnd, int nBar, int *lpMinPos, int *lpMaxPos)
{
	*lpMinPos = *lpMaxPos = 0;
	return 1;
}

int GetScrollPos(void *hWnd, int nBar)
{
	return 0;
}
