/*
 * Stand-ins for the Windows libraries that the program calls through DllImport and that these
 * machines do not have: user32, kernel32, advapi32, powrprof, dbmanage and downloader. Only the
 * functions the callers declare. stubs.csproj builds this file once per library, with
 * -DLIB_<name>, into lib<name>.so beside the executables, where Mono looks for "<name>.dll".
 * C# bool is a 4-byte BOOL here (int); C# string and StringBuilder arrive as char *.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#ifdef LIB_user32
#include <X11/Xlib.h>
#include <unistd.h>

static int nXErrors;

static int IgnoreXError(Display *dpy, XErrorEvent *err)
{
	nXErrors++;
	return 0;
}

/*
 * Delivers the message to the window of another process the way Mono's X11 driver posts window
 * messages to itself: a ClientMessage of type _SWF_PostMessageAtom carrying hwnd, msg, wParam and
 * lParam, sent to the X window that Form.Handle gives. The message is posted, so the result is
 * always 0. A stale or zero handle only gives an X error, which is ignored. Windows' SendMessage
 * returns only once the message is handled; X gives no such answer, so this waits (up to two seconds)
 * for a window that the message closes to be gone, as a caller that reads what the closing window
 * saved expects.
 */
int SendMessage(int hwnd, int msg, int wParam, int lParam)
{
	Display *dpy;
	XEvent ev;
	int (*oldHandler)(Display *, XErrorEvent *);

	if (hwnd == 0 || (dpy = XOpenDisplay(NULL)) == NULL)
		return 0;
	oldHandler = XSetErrorHandler(IgnoreXError);
	memset(&ev, 0, sizeof(ev));
	ev.xclient.type = ClientMessage;
	ev.xclient.window = (Window)(unsigned int)hwnd;
	ev.xclient.message_type = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
	ev.xclient.format = 32;
	ev.xclient.data.l[0] = (long)(unsigned int)hwnd;
	ev.xclient.data.l[1] = msg;
	ev.xclient.data.l[2] = wParam;
	ev.xclient.data.l[3] = lParam;
	XSendEvent(dpy, ev.xclient.window, False, NoEventMask, &ev);
	XSync(dpy, False);
	for (int i = 0; i < 40; i++) {
		XWindowAttributes attr;
		nXErrors = 0;
		XGetWindowAttributes(dpy, ev.xclient.window, &attr);
		XSync(dpy, False);
		if (nXErrors > 0)
			break;
		usleep(50000);
	}
	XSetErrorHandler(oldHandler);
	XCloseDisplay(dpy);
	return 0;
}

/* Never logs off, shuts down or restarts this machine: nothing is done, so it answers false. */
int ExitWindowsEx(int flags, int reason)
{
	return 0;
}
#endif

#ifdef LIB_kernel32
/* The pseudo handle of the calling process. */
void *GetCurrentProcess(void)
{
	return (void *)-1;
}
#endif

#ifdef LIB_advapi32
/* Token calls before ExitWindowsEx: they answer success and change nothing. */
int OpenProcessToken(void *process, int access, void **token)
{
	*token = process;
	return 1;
}

int LookupPrivilegeValue(const char *host, const char *name, long long *luid)
{
	return 1;
}

int AdjustTokenPrivileges(void *token, int disableAll, void *newState, int len, void *prev, void *retLen)
{
	return 1;
}
#endif

#ifdef LIB_powrprof
/* Never suspends or hibernates this machine: neither is allowed. */
int IsPwrSuspendAllowed(void)
{
	return 0;
}

int IsPwrHibernateAllowed(void)
{
	return 0;
}

int SetSuspendState(int hibernate, int forceCritical, int disableWakeEvent)
{
	return 0;
}
#endif

#ifdef LIB_dbmanage
void DoManage(void *process)
{
}
#endif

#ifdef LIB_downloader
#include <curl/curl.h>

/* The files queued by AddFileToList, downloaded and dropped by ShowDownloadForm. */
struct QueuedFile {
	char *remote;
	char *local;
	struct QueuedFile *next;
};

static struct QueuedFile *queueHead = NULL;
static struct QueuedFile **queueTail = &queueHead;

static void ClearQueue(void)
{
	struct QueuedFile *f, *next;

	for (f = queueHead; f != NULL; f = next) {
		next = f->next;
		free(f->remote);
		free(f->local);
		free(f);
	}
	queueHead = NULL;
	queueTail = &queueHead;
}

/* Starts a new download list. Every local path the callers give is absolute. */
void InitializeDownload(const char *programDir)
{
	ClearQueue();
}

/* Queues remoteFile to be saved as localFile (a Windows path: backslashes become '/'). */
void AddFileToList(const char *remoteFile, const char *localFile)
{
	struct QueuedFile *f = calloc(1, sizeof(*f));
	char *p;

	f->remote = strdup(remoteFile);
	f->local = strdup(localFile);
	for (p = f->local; *p; p++)
		if (*p == '\\')
			*p = '/';
	*queueTail = f;
	queueTail = &f->next;
}

/*
 * Downloads every queued file to its local path, one after another, and reports each on stdout.
 * libcurl honours http_proxy. A file that fails is reported on stderr and not left behind.
 */
void ShowDownloadForm(void)
{
	struct QueuedFile *f;
	CURL *curl;
	FILE *out;
	CURLcode rc;

	for (f = queueHead; f != NULL; f = f->next) {
		printf("Downloading %s to %s\n", f->remote, f->local);
		fflush(stdout);
		if ((out = fopen(f->local, "wb")) == NULL) {
			perror(f->local);
			continue;
		}
		curl = curl_easy_init();
		curl_easy_setopt(curl, CURLOPT_URL, f->remote);
		curl_easy_setopt(curl, CURLOPT_WRITEDATA, out);
		curl_easy_setopt(curl, CURLOPT_FOLLOWLOCATION, 1L);
		curl_easy_setopt(curl, CURLOPT_FAILONERROR, 1L);
		rc = curl_easy_perform(curl);
		curl_easy_cleanup(curl);
		fclose(out);
		if (rc != CURLE_OK) {
			fprintf(stderr, "Download of %s failed: %s\n", f->remote, curl_easy_strerror(rc));
			remove(f->local);
		}
	}
	ClearQueue();
}
#endif
