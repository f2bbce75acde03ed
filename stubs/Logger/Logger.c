/*
 * Stand-in for the native Logger.dll that the utility library's Log/Logger.cs calls (cdecl):
 *   uint Create(string path, string prefix), void Dispose(uint),
 *   int Configure(uint, string key, string param), int Write(uint, int level, string message).
 * The original library is not in the project; this is a small working replacement.
 * Built by tests/Tests.csproj with gcc into the tests' output as "Logger.dll"
 * (Logger.Create looks for that exact file beside the program; Mono's DllImport loads it as is).
 *
 * Behaviour:
 *  - Create: a logger writing to <path>/<prefix>; returns a handle (> 0), 0 on failure.
 *  - Configure "Level" (0 Severe .. 6 Finest, default 2 Info) and "Files" (>= 1, default 10):
 *    0 on success, < 0 for an unknown handle/key or an invalid value.
 *  - Write: lines whose level is at or above the configured level (level number <= Level) are appended
 *    with a time stamp; others are skipped. 0 on success, < 0 on failure.
 *    The first write of a logger starts a new file, and so does a file reaching MAX_FILE_SIZE:
 *    the old ones move to <prefix>.1, <prefix>.2, ... and only "Files" files are kept.
 *    If the file cannot be opened, the line goes to "_ERROR<prefix>" in the same folder.
 *  - Dispose: closes the file and frees the handle.
 */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <sys/stat.h>

#ifdef _WIN32
#include <windows.h>
#include <direct.h>
#define EXPORT __declspec(dllexport)
#define MAKE_DIR(p) _mkdir(p)
static SRWLOCK g_lock = SRWLOCK_INIT;
static void lock(void) { AcquireSRWLockExclusive(&g_lock); }
static void unlock(void) { ReleaseSRWLockExclusive(&g_lock); }
#else
#include <pthread.h>
#include <sys/time.h>
#define EXPORT __attribute__((visibility("default")))
#define MAKE_DIR(p) mkdir(p, 0777)
static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static void lock(void) { pthread_mutex_lock(&g_lock); }
static void unlock(void) { pthread_mutex_unlock(&g_lock); }
#endif

#define MAX_LOGGERS 64
#define MAX_FILE_SIZE (10L * 1024 * 1024)
#define LEVEL_MAX 6

typedef struct {
    int used;
    char *folder;
    char *name;
    int level;
    int files;
    FILE *fp;
} LoggerEntry;

static LoggerEntry g_loggers[MAX_LOGGERS];
static const char *LEVEL_NAMES[] = { "SEVERE", "WARNING", "INFO", "CONFIG", "FINE", "FINER", "FINEST" };

static char *dup_str(const char *s)
{
    size_t n = strlen(s) + 1;
    char *d = (char *)malloc(n);
    if (d) memcpy(d, s, n);
    return d;
}

static LoggerEntry *get(unsigned int handle)
{
    if (handle == 0 || handle > MAX_LOGGERS || !g_loggers[handle - 1].used) return NULL;
    return &g_loggers[handle - 1];
}

/* folder + "/" + prefix + name (+ "." + index when index > 0) */
static void make_path(char *buf, size_t size, const LoggerEntry *lg, const char *prefix, int index)
{
    if (index > 0)
        snprintf(buf, size, "%s/%s%s.%d", lg->folder, prefix, lg->name, index);
    else
        snprintf(buf, size, "%s/%s%s", lg->folder, prefix, lg->name);
}

/* creates the folder and its parents */
static void make_dirs(const char *folder)
{
    char *p = dup_str(folder);
    char *s;
    if (!p) return;
    for (s = p + 1; *s; s++) {
        if (*s == '/' || *s == '\\') {
            char c = *s;
            *s = '\0';
            MAKE_DIR(p);
            *s = c;
        }
    }
    MAKE_DIR(p);
    free(p);
}

/* <name>.(files-2) -> <name>.(files-1), ..., <name> -> <name>.1; drops what is beyond "files" */
static void rotate(LoggerEntry *lg)
{
    char from[4096], to[4096];
    int i;
    /* the oldest kept one, and any left beyond it by an earlier, larger setting */
    for (i = lg->files - 1;; i++) {
        make_path(to, sizeof(to), lg, "", i);
        if (remove(to) != 0 && i > 0) break;
    }
    for (i = lg->files - 2; i >= 0; i--) {
        make_path(from, sizeof(from), lg, "", i);
        make_path(to, sizeof(to), lg, "", i + 1);
        rename(from, to);
    }
}

static FILE *open_log(LoggerEntry *lg)
{
    char path[4096];
    FILE *fp;
    make_dirs(lg->folder);
    rotate(lg);
    make_path(path, sizeof(path), lg, "", 0);
    fp = fopen(path, "a");
    if (!fp) {
        make_path(path, sizeof(path), lg, "_ERROR", 0);
        fp = fopen(path, "a");
    }
    return fp;
}

EXPORT unsigned int Create(const char *path, const char *prefix)
{
    unsigned int handle = 0;
    size_t n;
    int i;
    if (!path || !prefix || !*prefix) return 0;
    lock();
    for (i = 0; i < MAX_LOGGERS; i++) {
        if (!g_loggers[i].used) {
            LoggerEntry *lg = &g_loggers[i];
            lg->folder = dup_str(path);
            lg->name = dup_str(prefix);
            if (!lg->folder || !lg->name) {
                free(lg->folder);
                free(lg->name);
                break;
            }
            /* the caller may end the folder with a separator */
            n = strlen(lg->folder);
            while (n > 1 && (lg->folder[n - 1] == '\\' || lg->folder[n - 1] == '/')) lg->folder[--n] = '\0';
            lg->level = 2;
            lg->files = 10;
            lg->fp = NULL;
            lg->used = 1;
            handle = (unsigned int)(i + 1);
            break;
        }
    }
    unlock();
    return handle;
}

EXPORT void Dispose(unsigned int handle)
{
    LoggerEntry *lg;
    lock();
    lg = get(handle);
    if (lg) {
        if (lg->fp) fclose(lg->fp);
        free(lg->folder);
        free(lg->name);
        memset(lg, 0, sizeof(*lg));
    }
    unlock();
}

EXPORT int Configure(unsigned int handle, const char *key, const char *param)
{
    LoggerEntry *lg;
    char *end;
    long value;
    int ret = -1;
    if (!key || !param) return -1;
    errno = 0;
    value = strtol(param, &end, 10);
    if (errno != 0 || end == param || *end != '\0') return -2;
    lock();
    lg = get(handle);
    if (lg) {
        if (strcmp(key, "Level") == 0 && value >= 0 && value <= LEVEL_MAX) {
            lg->level = (int)value;
            ret = 0;
        } else if (strcmp(key, "Files") == 0 && value >= 1 && value <= 1000) {
            lg->files = (int)value;
            ret = 0;
        } else {
            ret = -2;
        }
    }
    unlock();
    return ret;
}

EXPORT int Write(unsigned int handle, int level, const char *message)
{
    LoggerEntry *lg;
    int ret = -1;
    char stamp[96];
    int msec;
    struct tm tmv;
    time_t now;
#ifdef _WIN32
    SYSTEMTIME st;
    GetLocalTime(&st);
    snprintf(stamp, sizeof(stamp), "%04d/%02d/%02d %02d:%02d:%02d.%03d",
             st.wYear, st.wMonth, st.wDay, st.wHour, st.wMinute, st.wSecond, st.wMilliseconds);
    (void)tmv; (void)now; (void)msec;
#else
    struct timeval tv;
    gettimeofday(&tv, NULL);
    now = tv.tv_sec;
    msec = (int)(tv.tv_usec / 1000);
    localtime_r(&now, &tmv);
    snprintf(stamp, sizeof(stamp), "%04d/%02d/%02d %02d:%02d:%02d.%03d",
             tmv.tm_year + 1900, tmv.tm_mon + 1, tmv.tm_mday, tmv.tm_hour, tmv.tm_min, tmv.tm_sec, msec);
#endif
    if (level < 0 || level > LEVEL_MAX) return -2;
    lock();
    lg = get(handle);
    if (lg) {
        if (level > lg->level) {
            ret = 0;
        } else {
            if (lg->fp && ftell(lg->fp) >= MAX_FILE_SIZE) {
                fclose(lg->fp);
                lg->fp = NULL;
            }
            if (!lg->fp) lg->fp = open_log(lg);
            if (!lg->fp) {
                ret = -3;
            } else if (fprintf(lg->fp, "%s [%s] %s\n", stamp, LEVEL_NAMES[level], message ? message : "") < 0
                       || fflush(lg->fp) != 0) {
                ret = -4;
            } else {
                ret = 0;
            }
        }
    }
    unlock();
    return ret;
}
