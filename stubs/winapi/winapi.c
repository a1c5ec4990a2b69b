/*
 * Stand-in for the parts of user32.dll and kernel32.dll that AlviVio and the HeadSetup stand-in
 * call, for Mono on X11 (mapped by dllmap entries in each exe's .config).
 *
 * PostMessage sends an X11 ClientMessage of atom _SWF_PostMessageAtom, format 32, data
 * {hwnd, msg, wParam, lParam}, to window hwnd; Mono's Windows Forms reads that atom as a posted
 * message and hands it to that window's WndProc, in this process or another on the display.
 * HWND_BROADCAST (0xFFFF) sends it to every top-level window and each of its children, each with
 * its own id in data[0]. RegisterWindowMessage maps a name to 0xC000 + (its atom & 0x3FFF), the
 * same number in every process on the display.
 */
#include <X11/Xlib.h>
#include <pthread.h>
#include <stdint.h>
#include <unistd.h>
#include <dlfcn.h>

#define HWND_BROADCAST 0xFFFF

static Display *s_display;
static Atom s_postAtom;
static int s_badWindow;
static pthread_mutex_t s_lock = PTHREAD_MUTEX_INITIALIZER;

static int onXError(Display *display, XErrorEvent *event)
{
    (void)display; (void)event;
    s_badWindow = 1;
    return 0;
}

/* Opens this library's own connection on first use; the caller holds s_lock. */
static Display *display(void)
{
    if (NULL == s_display) {
        s_display = XOpenDisplay(NULL);
        if (NULL != s_display) {
            s_postAtom = XInternAtom(s_display, "_SWF_PostMessageAtom", False);
        }
    }
    return s_display;
}

static void sendPosted(Window window, uint32_t msg, uint32_t wParam, int32_t lParam)
{
    XEvent event = {0};
    event.xclient.type = ClientMessage;
    event.xclient.window = window;
    event.xclient.message_type = s_postAtom;
    event.xclient.format = 32;
    event.xclient.data.l[0] = (long)window;
    event.xclient.data.l[1] = (long)msg;
    event.xclient.data.l[2] = (long)wParam;
    event.xclient.data.l[3] = (long)lParam;
    XSendEvent(s_display, window, False, NoEventMask, &event);
}

int PostMessage(uintptr_t hWnd, uint32_t msg, uint32_t wParam, int32_t lParam)
{
    int ok = 0;
    pthread_mutex_lock(&s_lock);
    if (0 != hWnd && NULL != display()) {
        XErrorHandler previous = XSetErrorHandler(onXError);
        s_badWindow = 0;
        if (HWND_BROADCAST == hWnd) {
            Window root, parent, *tops = NULL, *children = NULL;
            unsigned int nTops = 0, nChildren = 0, i, j;
            XQueryTree(s_display, DefaultRootWindow(s_display), &root, &parent, &tops, &nTops);
            for (i = 0; i < nTops; i++) {
                sendPosted(tops[i], msg, wParam, lParam);
                if (XQueryTree(s_display, tops[i], &root, &parent, &children, &nChildren)) {
                    for (j = 0; j < nChildren; j++) {
                        sendPosted(children[j], msg, wParam, lParam);
                    }
                    if (children) XFree(children);
                }
            }
            if (tops) XFree(tops);
            s_badWindow = 0;
        } else {
            sendPosted((Window)hWnd, msg, wParam, lParam);
        }
        XSync(s_display, False);
        ok = !s_badWindow;
        XSetErrorHandler(previous);
    }
    pthread_mutex_unlock(&s_lock);
    return ok;
}

int PostMessageW(uintptr_t hWnd, uint32_t msg, uint32_t wParam, int32_t lParam)
{
    return PostMessage(hWnd, msg, wParam, lParam);
}

int IsWindow(uintptr_t hWnd)
{
    XWindowAttributes attributes;
    int exists = 0;
    pthread_mutex_lock(&s_lock);
    if (0 != hWnd && NULL != display()) {
        XErrorHandler previous = XSetErrorHandler(onXError);
        s_badWindow = 0;
        exists = XGetWindowAttributes(s_display, (Window)hWnd, &attributes) && !s_badWindow;
        XSetErrorHandler(previous);
    }
    pthread_mutex_unlock(&s_lock);
    return exists;
}

/* The name comes as UTF-16 (CharSet.Unicode); message names are ASCII. */
uint32_t RegisterWindowMessageW(const uint16_t *name)
{
    char ascii[256];
    uint32_t id = 0;
    int i;
    for (i = 0; name[i] && i < 255; i++) {
        ascii[i] = (char)name[i];
    }
    ascii[i] = 0;
    pthread_mutex_lock(&s_lock);
    if (NULL != display()) {
        id = 0xC000 + (uint32_t)(XInternAtom(s_display, ascii, False) & 0x3FFF);
    }
    pthread_mutex_unlock(&s_lock);
    return id;
}

uint32_t RegisterWindowMessage(const uint16_t *name)
{
    return RegisterWindowMessageW(name);
}

void *GetModuleHandleW(const uint16_t *moduleName)
{
    (void)moduleName;
    return dlopen(NULL, RTLD_LAZY);
}

void *GetModuleHandle(const uint16_t *moduleName)
{
    return GetModuleHandleW(moduleName);
}

void Sleep(uint32_t milliseconds)
{
    usleep((useconds_t)milliseconds * 1000);
}
