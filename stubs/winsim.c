/*
 * Stand-in for the Windows DLLs (user32, kernel32) and the simulator's SimConnect.dll, built as
 * one shared library that the program's config file maps those DLLs to. It is not Windows and
 * flies nothing: it keeps windows, dialogs, controls, menus and hot keys in plain tables, prints
 * one line for each effect a user would see, and takes the user's keyboard and mouse from
 * standard input, one line a message: "hotkey N", "click ID", "close" (end of input closes too).
 */
#include <ctype.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

typedef int (*WNDPROC)(void *hwnd, unsigned msg, unsigned wparam, int lparam);

typedef struct { int x, y; } POINT;
typedef struct { void *hwnd; unsigned message; uintptr_t wParam; intptr_t lParam; unsigned time; POINT pt; } MSG;
typedef struct {
    unsigned cbSize, style; WNDPROC lpfnWndProc; int cbClsExtra, cbWndExtra;
    void *hInstance, *hIcon, *hCursor, *hbrBackground; const char *lpszMenuName, *lpszClassName; void *hIconSm;
} WNDCLASSEXA;

enum { WM_DESTROY = 2, WM_CLOSE = 16, WM_QUIT = 18, WM_COMMAND = 273, WM_HOTKEY = 786, BM_CLICK = 245 };

#define MAX_ITEMS 64
typedef struct Menu { int count; unsigned ids[MAX_ITEMS], enabled[MAX_ITEMS], checked[MAX_ITEMS]; } Menu;

typedef struct Window {
    int alive, id, dialog, checked;
    unsigned style, ctrlclass;
    char cls[64], text[256];
    WNDPROC proc;
    struct Window *parent;
    Menu *menu;
} Window;

static Window windows[1024];
static int window_count;
static struct { char name[64]; WNDPROC proc; } classes[16];
static int class_count;
static Menu menus[64];
static int menu_count;
static struct { Window *owner; int id; } hotkeys[256];
static int hotkey_count;
static MSG queue[32];
static int queue_count;
static int simconnect_open;

/* Everything printed since the tests last asked, for StandInOutput. */
static char output[65536];
static size_t output_length;

static void say(const char *format, ...)
{
    char line[512];
    va_list args;
    va_start(args, format);
    vsnprintf(line, sizeof line, format, args);
    va_end(args);
    printf("%s\n", line);
    fflush(stdout);
    size_t length = strlen(line);
    if (output_length + length + 2 < sizeof output) {
        memcpy(output + output_length, line, length);
        output_length += length;
        output[output_length++] = '\n';
        output[output_length] = 0;
    }
}

/* The one extra export: copies what was printed since the last call and clears it. */
int StandInOutput(char *buffer, int size)
{
    int length = (int)output_length < size - 1 ? (int)output_length : size - 1;
    memcpy(buffer, output, length);
    buffer[length] = 0;
    output_length = 0;
    return length;
}

static Window *live(void *hwnd)
{
    Window *w = hwnd;
    return w >= windows && w < windows + window_count && w->alive ? w : NULL;
}

static const char *name_of(Window *w)
{
    return w->text[0] ? w->text : w->cls;
}

static Window *new_window(const char *cls, const char *text, Window *parent)
{
    if (window_count == 1024)
        return NULL;
    Window *w = &windows[window_count++];
    memset(w, 0, sizeof *w);
    w->alive = 1;
    w->parent = parent;
    snprintf(w->cls, sizeof w->cls, "%s", cls ? cls : "");
    snprintf(w->text, sizeof w->text, "%s", text ? text : "");
    return w;
}

static void post(void *hwnd, unsigned message, uintptr_t wparam)
{
    if (queue_count < 32)
        queue[queue_count++] = (MSG){ hwnd, message, wparam, 0, 0, { 0, 0 } };
}

/* ---- windows ---- */

unsigned short RegisterClassExA(const WNDCLASSEXA *wc)
{
    for (int i = 0; i < class_count; i++)
        if (strcmp(classes[i].name, wc->lpszClassName) == 0)
            return 0; /* already registered */
    if (class_count == 16)
        return 0;
    snprintf(classes[class_count].name, 64, "%s", wc->lpszClassName);
    classes[class_count].proc = wc->lpfnWndProc;
    return (unsigned short)++class_count;
}

void *CreateWindowExA(unsigned exstyle, const char *cls, const char *title, unsigned style, int x, int y,
                      int cx, int cy, void *parent, void *menu, void *instance, void *param)
{
    for (int i = 0; i < class_count; i++) {
        if (strcmp(classes[i].name, cls) == 0) {
            Window *w = new_window(cls, title, live(parent));
            if (!w)
                return NULL;
            w->proc = classes[i].proc;
            w->style = style;
            w->menu = menu;
            say("window \"%s\" created, class %s", title ? title : "", cls);
            return w;
        }
    }
    return NULL;
}

int ShowWindow(void *hwnd, int show)
{
    Window *w = live(hwnd);
    if (!w)
        return 0;
    int was = (w->style & 0x10000000u) != 0;
    w->style = show ? w->style | 0x10000000u : w->style & ~0x10000000u;
    say("window \"%s\" %s", name_of(w), show ? "shown" : "hidden");
    return was;
}

void *FindWindowA(const char *cls, const char *title)
{
    for (int i = 0; i < window_count; i++) {
        Window *w = &windows[i];
        if (w->alive && !w->parent && (!cls || strcmp(w->cls, cls) == 0) && (!title || strcmp(w->text, title) == 0))
            return w;
    }
    return NULL;
}

int SetForegroundWindow(void *hwnd)
{
    Window *w = live(hwnd);
    if (w)
        say("window \"%s\" brought to the front", name_of(w));
    return w != NULL;
}

int DestroyWindow(void *hwnd)
{
    Window *w = live(hwnd);
    if (!w)
        return 0;
    if (w->proc)
        w->proc(w, WM_DESTROY, 0, 0);
    for (int i = 0; i < window_count; i++)
        if (windows[i].parent == w)
            windows[i].alive = 0;
    w->alive = 0;
    say("window \"%s\" destroyed", name_of(w));
    return 1;
}

int DefWindowProcA(void *hwnd, unsigned msg, unsigned wparam, int lparam)
{
    if (msg == WM_CLOSE)
        DestroyWindow(hwnd);
    return 0;
}

void PostQuitMessage(int code)
{
    say("quit, code %d", code);
    post(NULL, WM_QUIT, (uintptr_t)(unsigned)code);
}

int MessageBoxA(void *hwnd, const char *text, const char *caption, unsigned type)
{
    say("message box \"%s\": %s", caption ? caption : "Error", text ? text : "");
    return 1; /* IDOK */
}

/* ---- dialogs and controls ---- */

static const char *class_name(unsigned ordinal)
{
    static const char *names[] = { "button", "edit", "static", "listbox", "scrollbar", "combobox" };
    return ordinal >= 0x80 && ordinal <= 0x85 ? names[ordinal - 0x80] : "control";
}

/* Reads a menu, class or title field: 0 for none, 0xFFFF and an ordinal, or a wide string. */
static const uint16_t *read_field(const uint16_t *p, char *text, size_t size, unsigned *ordinal)
{
    *ordinal = 0;
    text[0] = 0;
    if (*p == 0xFFFF) {
        *ordinal = p[1];
        return p + 2;
    }
    size_t n = 0;
    for (; *p; p++)
        if (n + 1 < size)
            text[n++] = (char)*p;
    text[n] = 0;
    return p + 1;
}

void *CreateDialogIndirectParamA(void *instance, const void *template, void *parent, WNDPROC proc, int param)
{
    const uint8_t *t = template;
    unsigned style, ordinal, count = *(const uint16_t *)(t + 8);
    char text[256];
    memcpy(&style, t, 4);
    const uint16_t *p = (const uint16_t *)(t + 18);
    p = read_field(p, text, sizeof text, &ordinal); /* menu */
    p = read_field(p, text, sizeof text, &ordinal); /* class */
    p = read_field(p, text, sizeof text, &ordinal); /* title */
    Window *dialog = new_window("#32770", text, live(parent));
    if (!dialog)
        return NULL;
    dialog->dialog = 1;
    dialog->style = style;
    dialog->proc = proc;
    if (style & 0x40) { /* DS_SETFONT: point size and face name */
        char face[64];
        p = read_field(p + 1, face, sizeof face, &ordinal);
    }
    say("dialog \"%s\" created with %u controls", text, count);
    for (unsigned i = 0; i < count; i++) {
        const uint8_t *item = (const uint8_t *)(((uintptr_t)p + 3) & ~(uintptr_t)3);
        unsigned item_style;
        memcpy(&item_style, item, 4);
        unsigned id = *(const uint16_t *)(item + 16);
        char cls[64];
        p = read_field((const uint16_t *)(item + 18), cls, sizeof cls, &ordinal);
        if (ordinal)
            snprintf(cls, sizeof cls, "%s", class_name(ordinal));
        p = read_field(p, text, sizeof text, &ordinal);
        p = (const uint16_t *)((const uint8_t *)(p + 1) + *p); /* creation data */
        Window *control = new_window(cls, text, dialog);
        if (!control)
            return NULL;
        control->id = (int)id;
        control->style = item_style;
        say("  control %u: %s \"%s\"", id, cls, text);
    }
    return dialog;
}

static Window *control_of(Window *dialog, int id)
{
    for (int i = 0; dialog && i < window_count; i++)
        if (windows[i].alive && windows[i].parent == dialog && windows[i].id == id)
            return &windows[i];
    return NULL;
}

void *GetDlgItem(void *dialog, int id)
{
    return control_of(live(dialog), id);
}

unsigned IsDlgButtonChecked(void *dialog, int id)
{
    Window *control = control_of(live(dialog), id);
    return control ? (unsigned)control->checked : 0;
}

int SetDlgItemTextA(void *dialog, int id, const char *text)
{
    Window *control = control_of(live(dialog), id);
    if (!control)
        return 0;
    snprintf(control->text, sizeof control->text, "%s", text ? text : "");
    say("control %d text \"%s\"", id, control->text);
    return 1;
}

/* BM_CLICK: an auto check box (style 3) or auto radio button (9) toggles; the dialog gets WM_COMMAND. */
static int click(Window *control)
{
    unsigned kind = control->style & 0xF;
    if (kind == 3 || kind == 9) {
        control->checked = !control->checked;
        say("control %d clicked, %s", control->id, control->checked ? "checked" : "unchecked");
    } else
        say("control %d clicked", control->id);
    Window *dialog = control->parent;
    if (dialog && dialog->proc)
        dialog->proc(dialog, WM_COMMAND, (unsigned)control->id, 0);
    return 0;
}

int SendMessageA(void *hwnd, unsigned msg, unsigned wparam, int lparam)
{
    Window *w = live(hwnd);
    if (!w)
        return 0;
    if (msg == BM_CLICK && w->parent && w->parent->dialog)
        return click(w);
    return w->proc ? w->proc(w, msg, wparam, lparam) : 0;
}

/* ---- menus ---- */

void *CreatePopupMenu(void)
{
    return menu_count < 64 ? &menus[menu_count++] : NULL;
}

int AppendMenuA(void *hmenu, unsigned flags, unsigned id, const char *text)
{
    Menu *m = hmenu;
    if (!m || m->count == MAX_ITEMS)
        return 0;
    m->ids[m->count] = id;
    m->enabled[m->count] = flags & 3;
    m->checked[m->count] = flags & 8;
    m->count++;
    say("menu item %u added", id);
    return 1;
}

void *GetMenu(void *hwnd)
{
    Window *w = live(hwnd);
    return w ? w->menu : NULL;
}

static int item_of(Menu *m, unsigned id)
{
    for (int i = 0; m && i < m->count; i++)
        if (m->ids[i] == id)
            return i;
    return -1;
}

/* Both return the item's previous state, or -1 when the menu has no such item. */
int EnableMenuItem(void *hmenu, unsigned id, unsigned enable)
{
    Menu *m = hmenu;
    int i = item_of(m, id);
    if (i < 0)
        return -1;
    unsigned was = m->enabled[i];
    m->enabled[i] = enable & 3;
    if (was != m->enabled[i])
        say("menu item %u %s", id, m->enabled[i] ? "greyed" : "enabled");
    return (int)was;
}

unsigned CheckMenuItem(void *hmenu, unsigned id, unsigned check)
{
    Menu *m = hmenu;
    int i = item_of(m, id);
    if (i < 0)
        return (unsigned)-1;
    unsigned was = m->checked[i];
    m->checked[i] = check & 8;
    if (was != m->checked[i])
        say("menu item %u %s", id, m->checked[i] ? "checked" : "unchecked");
    return was;
}

/* ---- hot keys and the message loop ---- */

int RegisterHotKey(void *hwnd, int id, unsigned modifiers, unsigned vk)
{
    for (int i = 0; i < hotkey_count; i++)
        if (hotkeys[i].id == id && hotkeys[i].owner == hwnd)
            return 0;
    if (hotkey_count == 256)
        return 0;
    hotkeys[hotkey_count].owner = live(hwnd);
    hotkeys[hotkey_count++].id = id;
    say("hot key %d registered", id);
    return 1;
}

static Window *main_window(void)
{
    for (int i = 0; i < window_count; i++)
        if (windows[i].alive && !windows[i].parent && windows[i].proc && !windows[i].dialog)
            return &windows[i];
    return NULL;
}

static Window *dialog_control(int id)
{
    Window *control = NULL;
    for (int i = window_count - 1; i >= 0 && !control; i--)
        if (windows[i].alive && windows[i].dialog)
            control = control_of(&windows[i], id);
    return control;
}

/* Takes the next posted message, else turns the next input line into one. */
int GetMessageA(MSG *msg, void *hwnd, unsigned min, unsigned max)
{
    char line[256];
    for (;;) {
        if (queue_count) {
            *msg = queue[0];
            memmove(queue, queue + 1, --queue_count * sizeof *queue);
            return msg->message != WM_QUIT;
        }
        int n;
        if (!fgets(line, sizeof line, stdin)) {
            Window *w = main_window();
            if (!w) {
                *msg = (MSG){ NULL, WM_QUIT, 0, 0, 0, { 0, 0 } };
                return 0;
            }
            say("input ended");
            post(w, WM_CLOSE, 0);
        } else if (sscanf(line, "hotkey %d", &n) == 1) {
            int found = 0;
            for (int i = 0; i < hotkey_count && !found; i++)
                if (hotkeys[i].id == n && live(hotkeys[i].owner)) {
                    say("hot key %d pressed", n);
                    post(hotkeys[i].owner, WM_HOTKEY, (uintptr_t)n);
                    found = 1;
                }
            if (!found)
                say("no hot key %d", n);
        } else if (sscanf(line, "click %d", &n) == 1) {
            Window *control = dialog_control(n);
            if (control)
                post(control, BM_CLICK, 0);
            else
                say("no control %d", n);
        } else if (strncmp(line, "close", 5) == 0) {
            Window *w = main_window();
            if (w)
                post(w, WM_CLOSE, 0);
        } else if (line[strspn(line, " \t\r\n")]) {
            line[strcspn(line, "\r\n")] = 0;
            say("unknown input \"%s\"", line);
        }
    }
}

int TranslateMessage(const MSG *msg)
{
    return 0;
}

int DispatchMessageA(const MSG *msg)
{
    return SendMessageA(msg->hwnd, msg->message, (unsigned)msg->wParam, (int)msg->lParam);
}

/* Handles a message for the dialog or one of its controls. */
int IsDialogMessageA(void *dialog, MSG *msg)
{
    Window *d = live(dialog), *w = live(msg->hwnd);
    if (!d || !w || (w != d && w->parent != d))
        return 0;
    DispatchMessageA(msg);
    return 1;
}

/* ---- kernel ---- */

void Sleep(unsigned milliseconds)
{
    usleep(milliseconds * 1000u);
}

/* Code page 0: each byte widened. With cch 0, the length needed; too small a buffer gives 0. */
int MultiByteToWideChar(unsigned codepage, unsigned flags, const char *text, int cb, uint16_t *wide, int cch)
{
    int length = cb < 0 ? (int)strlen(text) + 1 : cb;
    if (cch == 0)
        return length;
    if (cch < length)
        return 0;
    for (int i = 0; i < length; i++)
        wide[i] = (unsigned char)text[i];
    return length;
}

static char *trimmed(char *s)
{
    while (*s == ' ' || *s == '\t')
        s++;
    size_t n = strlen(s);
    while (n && isspace((unsigned char)s[n - 1]))
        s[--n] = 0;
    return s;
}

unsigned GetPrivateProfileStringA(const char *section, const char *key, const char *fallback, char *out,
                                  unsigned size, const char *path)
{
    char line[1024], *value = NULL;
    int in_section = 0;
    FILE *file = fopen(path, "r");
    while (file && !value && fgets(line, sizeof line, file)) {
        char *s = trimmed(line), *eq = strchr(s, '=');
        if (*s == '[') {
            char *end = strchr(s, ']');
            if (end)
                *end = 0;
            in_section = strcasecmp(s + 1, section) == 0;
        } else if (in_section && eq) {
            *eq = 0;
            if (strcasecmp(trimmed(s), key) == 0)
                value = trimmed(eq + 1);
        }
    }
    if (file)
        fclose(file);
    if (!value)
        value = (char *)(fallback ? fallback : "");
    if (size == 0)
        return 0;
    unsigned n = (unsigned)strlen(value);
    if (n > size - 1)
        n = size - 1;
    memmove(out, value, n);
    out[n] = 0;
    return n;
}

int SetCurrentDirectoryA(const char *path)
{
    return chdir(path) == 0;
}

/* The length copied, or the size needed with its terminator when the buffer is too small. */
unsigned GetCurrentDirectoryA(unsigned size, char *buffer)
{
    char path[4096];
    if (!getcwd(path, sizeof path))
        return 0;
    unsigned n = (unsigned)strlen(path);
    if (n + 1 > size)
        return n + 1;
    memcpy(buffer, path, n + 1);
    return n;
}

/* ---- the simulator ---- */

int SimConnect_Open(void **handle, const char *name, void *hwnd, unsigned message, void *event, unsigned config)
{
    simconnect_open = 1;
    *handle = &simconnect_open;
    say("simulator connected: \"%s\"", name ? name : "");
    if (!FindWindowA("FS98MAIN", NULL))
        new_window("FS98MAIN", "", NULL);
    return 0;
}

int SimConnect_Close(void *handle)
{
    if (handle != &simconnect_open || !simconnect_open)
        return (int)0x80004005; /* E_FAIL */
    simconnect_open = 0;
    say("simulator disconnected");
    return 0;
}

int SimConnect_TransmitClientEvent(void *handle, unsigned object, unsigned event, unsigned data, unsigned group,
                                   unsigned flags)
{
    if (handle != &simconnect_open || !simconnect_open)
        return (int)0x80004005;
    say("simulator event %u data %d", event, (int)data);
    return 0;
}
