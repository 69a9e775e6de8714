/* Stand-in of the native Qt web view wrapper Melmedex.ACT.WinQt.dll that the ACT browser
 * (077, Melmedex.ACT.Browser.exe) drives. It renders nothing: it runs the browser's UI event
 * loop (the callbacks handed to invokeUIThread, in order, on the thread that calls
 * startEventLoop, until closeDll), creates panels with a window id of their own and hands that id
 * to the creation callback, keeps each panel's size and page, and writes a snapshot as a blank
 * PPM image of the panel's size whose comment line names the page shown. */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

typedef void (*ui_action)(void);
typedef void (*created_callback)(int64_t window, int64_t parent);

typedef struct task { ui_action action; struct task *next; } task;
typedef struct panel { char name[128]; char page[512]; int width, height; int64_t window; struct panel *next; } panel;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t wake = PTHREAD_COND_INITIALIZER;
static task *first, *last;
static panel *panels;
static int closed;
static int web_mode;
static int64_t next_window = 0x1000;

/* Strings come as BSTR: UTF-16, zero-terminated. */
static void to_utf8(const uint16_t *text, char *out, size_t size)
{
    size_t n = 0;
    for (; text && *text && n + 4 < size; text++) {
        uint32_t c = *text;
        if (c >= 0xD800 && c < 0xDC00 && text[1] >= 0xDC00 && text[1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (*++text - 0xDC00);
        }
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = 0xC0 | (c >> 6); out[n++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[n++] = 0xE0 | (c >> 12); out[n++] = 0x80 | ((c >> 6) & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
        else { out[n++] = 0xF0 | (c >> 18); out[n++] = 0x80 | ((c >> 12) & 0x3F); out[n++] = 0x80 | ((c >> 6) & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
    }
    out[n] = 0;
}

static panel *find_panel(const uint16_t *name)
{
    char key[128];
    to_utf8(name, key, sizeof key);
    for (panel *p = panels; p; p = p->next)
        if (strcmp(p->name, key) == 0) return p;
    return NULL;
}

EXPORT void initializeDll(void) { closed = 0; }

EXPORT void addLibraryPath(const uint16_t *path) { (void)path; }

/* The app launcher (076) switches the toolkit's windows from the desktop to web pages. */
EXPORT void initializeWeb(void) { web_mode = 1; }

EXPORT void invokeUIThread(ui_action action)
{
    task *t = malloc(sizeof *t);
    t->action = action;
    t->next = NULL;
    pthread_mutex_lock(&lock);
    if (last) last->next = t; else first = t;
    last = t;
    pthread_cond_signal(&wake);
    pthread_mutex_unlock(&lock);
}

EXPORT void startEventLoop(void)
{
    pthread_mutex_lock(&lock);
    while (!closed) {
        if (!first) { pthread_cond_wait(&wake, &lock); continue; }
        task *t = first;
        first = t->next;
        if (!first) last = NULL;
        pthread_mutex_unlock(&lock);
        t->action();
        free(t);
        pthread_mutex_lock(&lock);
    }
    pthread_mutex_unlock(&lock);
}

EXPORT void closeDll(void)
{
    pthread_mutex_lock(&lock);
    closed = 1;
    pthread_cond_signal(&wake);
    pthread_mutex_unlock(&lock);
}

EXPORT void createWebBrowserPanel(const uint16_t *name, int64_t parent, created_callback created)
{
    panel *p = find_panel(name);
    if (!p) {
        p = calloc(1, sizeof *p);
        to_utf8(name, p->name, sizeof p->name);
        p->width = 640;
        p->height = 480;
        p->window = next_window++;
        p->next = panels;
        panels = p;
    }
    created(p->window, parent);
}

EXPORT void navigateTo(const uint16_t *name, const uint16_t *page, const uint16_t *socket, int port)
{
    panel *p = find_panel(name);
    char host[256];
    if (!p) return;
    to_utf8(socket, host, sizeof host);
    to_utf8(page, p->page, sizeof p->page - 300);
    snprintf(p->page + strlen(p->page), 300, " (socket %s:%d)", host, port);
}

EXPORT void resizePanel(const uint16_t *name, int width, int height)
{
    panel *p = find_panel(name);
    if (!p) return;
    p->width = width;
    p->height = height;
}

EXPORT void updatePanel(const uint16_t *name) { (void)name; }

EXPORT void snapshot(const uint16_t *name, const uint16_t *filename)
{
    panel *p = find_panel(name);
    char path[1024];
    if (!p) return;
    to_utf8(filename, path, sizeof path);
    FILE *f = fopen(path, "wb");
    if (!f) return;
    fprintf(f, "P6\n# %s\n%d %d\n255\n", p->page, p->width, p->height);
    for (long i = 0; i < 3L * p->width * p->height; i++) fputc(255, f);
    fclose(f);
}
