/* Stand-in of the solver GUI's native helper library Melmedex.ACT.FluentLib that the ACT add-in (083) calls: the
 * solver's toolbars and their buttons, its web panels and dialogs, and its UI thread. It draws nothing: it keeps
 * the toolbars, buttons (with the function a press calls), panels and dialogs (with the page each shows) it is
 * given, and the clipboard's text. The solver's window is the caller's thread here, so
 * invokeUIThread runs the action at once, before it returns. Strings come as UTF-16 (BSTR or LPWStr). The file
 * and folder dialogs (selectFile, selectFileToSave, selectFolder) are answered by the user's answers (answerDialog),
 * in order, and cancelled (null) where none is left. The solver's side of the window: describeGui lists what is
 * shown, answerDialog gives the answer of the next dialog, pressToolbarButton presses a button. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

typedef void (*action)(void);
typedef struct item { char kind[8], parent[128], name[128], caption[256], detail[512]; action call; struct item *next; } item;

static item *items;
static char clipboard[1024], description[16384];

static void to_utf8(const uint16_t *text, char *out, size_t size)
{
    size_t n = 0;
    for (; text && *text && n + 4 < size; text++) {
        uint32_t c = *text;
        if (c >= 0xD800 && c < 0xDC00 && text[1] >= 0xDC00 && text[1] < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (*++text - 0xDC00);
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = 0xC0 | (c >> 6); out[n++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[n++] = 0xE0 | (c >> 12); out[n++] = 0x80 | ((c >> 6) & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
        else { out[n++] = 0xF0 | (c >> 18); out[n++] = 0x80 | ((c >> 12) & 0x3F); out[n++] = 0x80 | ((c >> 6) & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
    }
    out[n] = 0;
}

static item **find(const char *kind, const char *parent, const char *name)
{
    item **i = &items;
    for (; *i; i = &(*i)->next)
        if (!strcmp((*i)->kind, kind) && !strcmp((*i)->parent, parent) && !strcmp((*i)->name, name)) break;
    return i;
}

/* Adds the item, or gives back the one of that kind and name under that parent. */
static item *add(const char *kind, const uint16_t *parent, const uint16_t *name)
{
    char p[128], n[128];
    to_utf8(parent, p, sizeof p);
    to_utf8(name, n, sizeof n);
    item **at = find(kind, p, n);
    if (!*at) {
        *at = calloc(1, sizeof(item));
        strcpy((*at)->kind, kind);
        strcpy((*at)->parent, p);
        strcpy((*at)->name, n);
    }
    return *at;
}

static void removeItem(const char *kind, const char *parent, const char *name)
{
    item **at = find(kind, parent, name);
    if (*at) { item *gone = *at; *at = gone->next; free(gone); }
}

EXPORT void invokeUIThread(action a) { a(); }

/* Where the GUI toolkit looks for its plug-ins: the stand-in loads none. */
EXPORT void addLibraryPath(const uint16_t *path) { (void)path; }

EXPORT void createToolbar(const uint16_t *name, const uint16_t *caption)
{
    to_utf8(caption, add("toolbar", NULL, name)->caption, 256);
}

EXPORT void createToolbarButton(const uint16_t *toolbar, const uint16_t *name, const uint16_t *caption,
                                const uint16_t *icon, const uint16_t *tooltip, action press)
{
    item *b = add("button", toolbar, name);
    char i[256], t[200];
    to_utf8(caption, b->caption, sizeof b->caption);
    to_utf8(icon, i, sizeof i);
    to_utf8(tooltip, t, sizeof t);
    snprintf(b->detail, sizeof b->detail, " icon \"%s\" tooltip \"%s\"", i, t);
    b->call = press;
}

EXPORT void deleteToolbarButton(const uint16_t *toolbar, const uint16_t *name)
{
    char t[128], n[128];
    to_utf8(toolbar, t, sizeof t);
    to_utf8(name, n, sizeof n);
    removeItem("button", t, n);
}

EXPORT void deleteToolbar(const uint16_t *name)
{
    char t[128];
    to_utf8(name, t, sizeof t);
    for (item *i = items, *next; i; i = next) {
        next = i->next;
        if (!strcmp(i->kind, "button") && !strcmp(i->parent, t)) removeItem("button", t, i->name);
    }
    removeItem("toolbar", "", t);
}

EXPORT void createWebBrowserPanel(const uint16_t *name) { add("panel", NULL, name); }

/* The dialog's close function is called when the dialog is closed (never here: nobody closes it). */
EXPORT void createWebBrowserDialog(const uint16_t *name, action close) { add("dialog", NULL, name)->call = close; }

EXPORT void navigateTo(const uint16_t *name, const uint16_t *page, const uint16_t *socket, int32_t port)
{
    char n[128], p[300], s[128];
    to_utf8(name, n, sizeof n);
    item **at = find("panel", "", n);
    if (!*at) at = find("dialog", "", n);
    if (!*at) return;
    to_utf8(page, p, sizeof p);
    to_utf8(socket, s, sizeof s);
    snprintf((*at)->detail, sizeof (*at)->detail, " page \"%s\" socket \"%s\" port %d", p, s, port);
}

/* A path the user gives a dialog, kept as the BSTR the dialog answers (the runtime frees it): its length in bytes,
 * then its UTF-16 text and a 0. */
static uint16_t *answers[32];
static int answered, asked;

/* The next dialog's answer, or null (cancelled). */
static uint16_t *dialog(void) { return asked < answered ? answers[asked++] : NULL; }

EXPORT uint16_t *selectFile(const uint16_t *caption, const uint16_t *dir, const uint16_t *filter)
{
    (void)caption; (void)dir; (void)filter;
    return dialog();
}

EXPORT uint16_t *selectFileToSave(const uint16_t *caption, const uint16_t *dir, const uint16_t *filter)
{
    (void)caption; (void)dir; (void)filter;
    return dialog();
}

EXPORT uint16_t *selectFolder(const uint16_t *caption, const uint16_t *dir)
{
    (void)caption; (void)dir;
    return dialog();
}

EXPORT void copyToClipboard(const uint16_t *text) { to_utf8(text, clipboard, sizeof clipboard); }

/* The solver's window, a line an item: toolbar "name" "caption", button "toolbar/name" "caption" icon "..."
 * tooltip "...", panel "name" "" page "..." socket "..." port N, clipboard "text". */
EXPORT const char *describeGui(void)
{
    size_t n = 0;
    description[0] = 0;
    for (item *i = items; i; i = i->next, n = strlen(description))
        snprintf(description + n, sizeof description - n, "%s \"%s%s%s\" \"%s\"%s\n", i->kind, i->parent,
                 *i->parent ? "/" : "", i->name, i->caption, i->detail);
    if (*clipboard) snprintf(description + n, sizeof description - n, "clipboard \"%s\"\n", clipboard);
    return description;
}

/* The user's answer of the next dialog the next press opens. */
EXPORT void answerDialog(const uint16_t *path)
{
    size_t n = 0;
    while (path[n]) n++;
    uint32_t *b = malloc(4 + 2 * (n + 1));
    *b = (uint32_t)(2 * n);
    memcpy(b + 1, path, 2 * (n + 1));
    if (answered < 32) answers[answered++] = (uint16_t *)(b + 1);
}

/* A press of the button: its function is called (0 where the toolbar has no such button); the answers its dialogs
 * did not take are dropped. */
EXPORT int pressToolbarButton(const char *toolbar, const char *name)
{
    item **at = find("button", toolbar, name);
    int pressed = *at && (*at)->call;
    if (pressed) (*at)->call();
    answered = asked = 0;
    return pressed;
}
