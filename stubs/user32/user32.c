/*
 * Stand-in for the Windows user32.dll, for nDVDControl.exe under Mono on X11 (mapped by the
 * dllmap in nDVDControl.exe.config). It stands for two parts of the Windows window manager:
 *
 * 1. The low-level keyboard hook API called by LowLevelKeyBoardhook: SetWindowsHookEx
 *    (WH_KEYBOARD_LL), CallNextHookEx, UnhookWindowsHookEx and GetAsyncKeyState. The keys are
 *    read from the X server with the RECORD extension, so every key typed on the display
 *    (by a person or by `xdotool key ctrl+shift+F3`) reaches the hook procedure as WM_KEYDOWN
 *    or WM_KEYUP with a KBDLLHOOKSTRUCT, whichever window has the focus.
 *
 * 2. The system's WM_DEVICECHANGE broadcast: when the library is loaded it makes a FIFO
 *    named after the process in $TMPDIR/.devicebroadcast/ (see stubs/dvd/dvd). For each line
 *    "arrival E" or "removal E" read from it, it sends WM_DEVICECHANGE with DBT_DEVICEARRIVAL
 *    or DBT_DEVICEREMOVECOMPLETE and a DEV_BROADCAST_VOLUME for the drive to every top-level
 *    window of the process, as Windows does. It goes as an X client message of the
 *    "_SWF_PostMessageAtom" type, which Mono's X11 driver takes from its queue as a posted window
 *    message (window handle, message, wParam, lParam).
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <X11/extensions/record.h>
#include <X11/extensions/XRes.h>
#include <fcntl.h>
#include <pthread.h>
#include <semaphore.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

#define WH_KEYBOARD_LL 13
#define HC_ACTION 0
#define WM_KEYDOWN 0x100
#define WM_KEYUP 0x101
#define WM_DEVICECHANGE 0x219
#define DBT_DEVICEARRIVAL 0x8000
#define DBT_DEVICEREMOVECOMPLETE 0x8004
#define DBT_DEVTYP_VOLUME 2
#define DBTF_MEDIA 1

typedef struct {
	int32_t vkCode, scanCode, flags, time;
	intptr_t dwExtraInfo;
} KBDLLHOOKSTRUCT;

typedef intptr_t (*HOOKPROC)(int nCode, intptr_t wParam, KBDLLHOOKSTRUCT *lParam);

typedef struct {
	uint32_t dbcv_size, dbcv_devicetype, dbcv_reserved, dbcv_unitmask;
	uint16_t dbcv_flags;
} DEV_BROADCAST_VOLUME;

typedef struct {
	HOOKPROC proc;
	Display *control, *data;
	XRecordContext context;
	pthread_t thread;
	sem_t enabled;	/* posted once the context records, or failed to */
	unsigned char vk[256];	/* virtual-key code of each X keycode */
} Hook;

/* State of every virtual key, kept from the recorded events, for GetAsyncKeyState. */
static volatile unsigned char key_down[256];

static int keysym_to_vk(KeySym sym)
{
	if (sym >= XK_F1 && sym <= XK_F24)
		return 0x70 + (int)(sym - XK_F1);
	if (sym >= XK_a && sym <= XK_z)
		return 'A' + (int)(sym - XK_a);
	if ((sym >= XK_A && sym <= XK_Z) || (sym >= XK_0 && sym <= XK_9))
		return (int)sym;
	switch (sym) {
	case XK_Shift_L: return 0xA0;
	case XK_Shift_R: return 0xA1;
	case XK_Control_L: return 0xA2;
	case XK_Control_R: return 0xA3;
	case XK_Alt_L: return 0xA4;
	case XK_Alt_R: return 0xA5;
	case XK_BackSpace: return 0x08;
	case XK_Tab: return 0x09;
	case XK_Return: return 0x0D;
	case XK_Escape: return 0x1B;
	case XK_space: return 0x20;
	}
	return 0;
}

typedef struct {
	HOOKPROC proc;
	intptr_t message;
	KBDLLHOOKSTRUCT info;
} Call;

static void *call_hook(void *arg)
{
	Call *call = (Call *)arg;
	call->proc(HC_ACTION, call->message, &call->info);
	return NULL;
}

static void record_key(XPointer closure, XRecordInterceptData *recorded)
{
	Hook *hook = (Hook *)closure;
	if (recorded->category == XRecordStartOfData)
		sem_post(&hook->enabled);
	if (recorded->category == XRecordFromServer && recorded->data_len > 0) {
		int type = recorded->data[0] & 0x7f;
		int vk = hook->vk[recorded->data[1]];
		if ((type == KeyPress || type == KeyRelease) && vk != 0) {
			Call call = { hook->proc, type == KeyPress ? WM_KEYDOWN : WM_KEYUP,
				{ vk, recorded->data[1] - 8, type == KeyRelease ? 0x80 : 0, (int32_t)recorded->server_time, 0 } };
			key_down[vk] = type == KeyPress;
			/* The hook procedure runs on a thread of its own that ends with the call: a thread
			 * that stays in native code after running managed code keeps Mono from exiting. */
			pthread_t thread;
			if (pthread_create(&thread, NULL, call_hook, &call) == 0)
				pthread_join(thread, NULL);
		}
	}
	XRecordFreeData(recorded);
}

static void *record_thread(void *arg)
{
	Hook *hook = (Hook *)arg;
	if (!XRecordEnableContext(hook->data, hook->context, record_key, (XPointer)hook))
		sem_post(&hook->enabled);
	return NULL;
}

void *SetWindowsHookEx(int idHook, HOOKPROC lpfn, void *hMod, int dwThreadId)
{
	if (idHook != WH_KEYBOARD_LL || lpfn == NULL)
		return NULL;
	Hook *hook = calloc(1, sizeof(Hook));
	hook->proc = lpfn;
	hook->control = XOpenDisplay(NULL);
	hook->data = XOpenDisplay(NULL);
	if (hook->control == NULL || hook->data == NULL)
		goto failed;
	int min, max, per;
	XDisplayKeycodes(hook->control, &min, &max);
	KeySym *map = XGetKeyboardMapping(hook->control, min, max - min + 1, &per);
	for (int code = min; code <= max; code++)
		hook->vk[code] = keysym_to_vk(map[(code - min) * per]);
	XFree(map);
	XRecordRange *range = XRecordAllocRange();
	range->device_events.first = KeyPress;
	range->device_events.last = KeyRelease;
	XRecordClientSpec clients = XRecordAllClients;
	hook->context = XRecordCreateContext(hook->control, 0, &clients, 1, &range, 1);
	XFree(range);
	XSync(hook->control, False);
	sem_init(&hook->enabled, 0, 0);
	if (hook->context == 0 || pthread_create(&hook->thread, NULL, record_thread, hook) != 0)
		goto failed;
	/* A context disabled before it is enabled stays enabled, and its thread would never end. */
	sem_wait(&hook->enabled);
	return hook;
failed:
	if (hook->control) XCloseDisplay(hook->control);
	if (hook->data) XCloseDisplay(hook->data);
	free(hook);
	return NULL;
}

intptr_t CallNextHookEx(void *hhk, int nCode, intptr_t wParam, KBDLLHOOKSTRUCT *lParam)
{
	/* No other hook is chained in this process: nothing further to call. */
	return 0;
}

int UnhookWindowsHookEx(void *hhk)
{
	Hook *hook = (Hook *)hhk;
	if (hook == NULL)
		return 0;
	XRecordDisableContext(hook->control, hook->context);
	XSync(hook->control, False);
	pthread_join(hook->thread, NULL);
	XRecordFreeContext(hook->control, hook->context);
	XCloseDisplay(hook->data);
	XCloseDisplay(hook->control);
	sem_destroy(&hook->enabled);
	free(hook);
	return 1;
}

short GetAsyncKeyState(int vKey)
{
	int down;
	if (vKey == 0x10)
		down = key_down[0xA0] || key_down[0xA1];
	else if (vKey == 0x11)
		down = key_down[0xA2] || key_down[0xA3];
	else if (vKey == 0x12)
		down = key_down[0xA4] || key_down[0xA5];
	else
		down = vKey >= 0 && vKey < 256 && key_down[vKey];
	return down ? (short)0x8000 : 0;
}

/* --- the device broadcast ------------------------------------------------------------- */

/* One DEV_BROADCAST_VOLUME per drive, kept for the life of the process: the posted message
 * reaches the window after the send returns. They lie in the low 2 GB, at the first free
 * address there, since a client message carries 32 bits a field. */
static DEV_BROADCAST_VOLUME *volumes;

static void post_to_window(Display *display, Atom post, Window target, Window handle, long wparam, DEV_BROADCAST_VOLUME *volume)
{
	XEvent event;
	memset(&event, 0, sizeof(event));
	event.xclient.type = ClientMessage;
	event.xclient.window = target;
	event.xclient.message_type = post;
	event.xclient.format = 32;
	event.xclient.data.l[0] = (long)handle;
	event.xclient.data.l[1] = WM_DEVICECHANGE;
	event.xclient.data.l[2] = wparam;
	event.xclient.data.l[3] = (long)(intptr_t)volume;
	XSendEvent(display, target, False, 0, &event);
}

/* Sends the message to each top-level window of this process and to each of its children
 * (on X11 a form's handle is the client window inside its top-level window). */
static void broadcast(long wparam, int drive)
{
	Display *display = XOpenDisplay(NULL);
	if (display == NULL)
		return;
	Atom post = XInternAtom(display, "_SWF_PostMessageAtom", False);
	Window root, parent, *tops, *children;
	unsigned int count, inner;
	XQueryTree(display, DefaultRootWindow(display), &root, &parent, &tops, &count);
	for (unsigned int i = 0; i < count; i++) {
		/* The X-Resource extension tells which process made the window. */
		XResClientIdSpec spec = { tops[i], XRES_CLIENT_ID_PID_MASK };
		long found = 0;
		XResClientIdValue *ids = NULL;
		if (XResQueryClientIds(display, 1, &spec, &found, &ids) != Success)
			continue;
		int ours = found > 0 && XResGetClientPid(&ids[0]) == getpid();
		XResClientIdsDestroy(found, ids);
		if (!ours)
			continue;
		post_to_window(display, post, tops[i], tops[i], wparam, &volumes[drive]);
		if (XQueryTree(display, tops[i], &root, &parent, &children, &inner) && children) {
			for (unsigned int j = 0; j < inner; j++)
				post_to_window(display, post, tops[i], children[j], wparam, &volumes[drive]);
			XFree(children);
		}
	}
	if (tops)
		XFree(tops);
	XCloseDisplay(display);
}

static char fifo_path[512];

static void *broadcast_thread(void *arg)
{
	int fd = open(fifo_path, O_RDWR);
	FILE *commands = fd < 0 ? NULL : fdopen(fd, "r");
	char event[32];
	char drive;
	while (commands && fscanf(commands, "%31s %c", event, &drive) == 2) {
		drive &= ~0x20;
		if (drive < 'A' || drive > 'Z')
			continue;
		if (strcmp(event, "arrival") == 0)
			broadcast(DBT_DEVICEARRIVAL, drive - 'A');
		else if (strcmp(event, "removal") == 0)
			broadcast(DBT_DEVICEREMOVECOMPLETE, drive - 'A');
	}
	return NULL;
}

static void remove_fifo(void)
{
	unlink(fifo_path);
}

__attribute__((constructor)) static void start_broadcast_listener(void)
{
	for (uintptr_t address = 0x10000; address < 0x80000000u; address += 0x10000)
		if ((volumes = mmap((void *)address, 26 * sizeof(DEV_BROADCAST_VOLUME), PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0)) != MAP_FAILED)
			break;
	if (volumes == MAP_FAILED)
		return;
	for (int drive = 0; drive < 26; drive++) {
		volumes[drive].dbcv_size = sizeof(DEV_BROADCAST_VOLUME);
		volumes[drive].dbcv_devicetype = DBT_DEVTYP_VOLUME;
		volumes[drive].dbcv_unitmask = 1u << drive;
		volumes[drive].dbcv_flags = DBTF_MEDIA;
	}
	const char *tmp = getenv("TMPDIR");
	char dir[400];
	snprintf(dir, sizeof(dir), "%s/.devicebroadcast", tmp && *tmp ? tmp : "/tmp");
	mkdir(dir, 0777);
	snprintf(fifo_path, sizeof(fifo_path), "%s/%d", dir, (int)getpid());
	unlink(fifo_path);
	if (mkfifo(fifo_path, 0600) != 0)
		return;
	atexit(remove_fifo);
	pthread_t thread;
	pthread_create(&thread, NULL, broadcast_thread, NULL);
	pthread_detach(thread);
}
