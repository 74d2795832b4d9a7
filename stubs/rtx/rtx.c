/*
 * Stand-in for the real-time extension's native API (the host is missing on Linux). It exports
 * the Rt* functions that RTX.NativeMethods declares and does the work with plain Linux means:
 * named shared memory, events and mutexes live in POSIX shared memory (process-shared pthread
 * objects), timers are threads that call the routine back, processes are spawned from the file,
 * clocks read clock_gettime in 100 ns ticks. Port I/O, bus data and physical memory work over
 * simulated tables (a sparse 4 GB memory file stands for physical memory). Bools cross as 4-byte
 * ints; the last error (errno) carries Win32 codes: 183 when a named object already existed, 0 on
 * a fresh create.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <signal.h>
#include <spawn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <sys/sysinfo.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>

extern char **environ;

enum { K_EVENT = 1, K_MUTEX, K_PROCESS, K_SHM, K_TIMER, K_SHUTDOWN };
enum { E_NOT_FOUND = 2, E_ACCESS = 5, E_HANDLE = 6, E_NOMEM = 8, E_GEN = 31, E_PARAM = 87,
       E_EXISTS = 183, E_NOT_OWNER = 288, WAIT_TIMEOUT = 258, STILL_ACTIVE = 259 };
#define MAGIC 0x52545831
#define PHYS_SIZE (4ULL << 30)

/* A waitable object (event, mutex, process) or the header of a shared memory region; named ones
   live in shared memory and carry their shm path so the last user can unlink it. */
typedef struct {
    int magic, refs;
    pthread_mutex_t m;
    pthread_cond_t c;
    int signaled, manual, pulses, pulse_left; /* event (a process sets signaled on exit) */
    int owner, count;                          /* mutex: owning thread id, recursion */
    int pid, exitcode, killed, killcode;       /* process */
    long size;                                 /* shared memory */
    char path[300];
} obj_t;
#define HDR ((sizeof(obj_t) + 63) & ~(size_t)63)

typedef struct { int kind; obj_t *o; size_t maplen; } handle_t;

typedef struct {
    int kind, armed, quit, detached;
    pthread_mutex_t m;
    pthread_cond_t c;
    pthread_t th;
    void (*fn)(void *);
    void *ctx;
    struct timespec next;
    long long period;
} rtimer_t;

typedef struct { int kind; void *fn, *ctx; } shutdown_t;
typedef struct map { char *v; unsigned long long phys; size_t len; struct map *next; } map_t;
typedef struct proc { obj_t *o; struct proc *next; } proc_t;
typedef struct bus { int type, bus, slot; unsigned char data[256]; struct bus *next; } bus_t;

static pthread_mutex_t g = PTHREAD_MUTEX_INITIALIZER;
static proc_t *procs;
static map_t *maps;
static bus_t *buses;
static int phys_fd = -1;
static unsigned long long phys_next = 16 << 20;
static unsigned char ports[65536];
static long long clock_offset[5];

static int fail(int code) { errno = code; return 0; }
static void *failp(int code) { errno = code; return NULL; }
static int werr(int e) { return e == ENOENT ? E_NOT_FOUND : e == EACCES ? E_ACCESS : e == ENOMEM ? E_NOMEM : E_GEN; }

static long long now100(clockid_t id)
{
    struct timespec t;
    clock_gettime(id, &t);
    return t.tv_sec * 10000000LL + t.tv_nsec / 100;
}

static void add100(struct timespec *t, long long ticks)
{
    t->tv_sec += ticks / 10000000;
    t->tv_nsec += (ticks % 10000000) * 100;
    if (t->tv_nsec >= 1000000000) { t->tv_sec++; t->tv_nsec -= 1000000000; }
}

static void sync_init(pthread_mutex_t *m, pthread_cond_t *c)
{
    pthread_mutexattr_t ma;
    pthread_condattr_t ca;
    pthread_mutexattr_init(&ma);
    pthread_mutexattr_setpshared(&ma, PTHREAD_PROCESS_SHARED);
    pthread_mutex_init(m, &ma);
    pthread_condattr_init(&ca);
    pthread_condattr_setpshared(&ca, PTHREAD_PROCESS_SHARED);
    pthread_condattr_setclock(&ca, CLOCK_MONOTONIC);
    pthread_cond_init(c, &ca);
}

/* Maps a new object (size bytes after the header). With a name it is created in, or opened from,
   shared memory; *existed tells which. create == 0 only opens. */
static handle_t *obj_map(int kind, const char *name, long size, int create, int *existed)
{
    char path[300];
    size_t len = HDR + size;
    obj_t *o;
    *existed = 0;
    if (!name) {
        o = mmap(NULL, len, PROT_READ | PROT_WRITE, MAP_SHARED | MAP_ANONYMOUS, -1, 0);
        if (o == MAP_FAILED) return failp(E_NOMEM);
        path[0] = 0;
    } else {
        snprintf(path, sizeof path, "/rtx.%d.%s", kind, name);
        for (char *p = path + 1; *p; p++) if (*p == '/') *p = '_';
        int fd = create ? shm_open(path, O_RDWR | O_CREAT | O_EXCL, 0666) : -1;
        if (fd < 0) {
            if (create && errno != EEXIST) return failp(werr(errno));
            if ((fd = shm_open(path, O_RDWR, 0)) < 0) return failp(werr(errno));
            *existed = 1;
            struct stat st;
            for (int i = 0; i < 1000 && fstat(fd, &st) == 0 && st.st_size < (off_t)HDR; i++) usleep(1000);
            len = st.st_size;
        } else if (ftruncate(fd, len)) {
            close(fd);
            shm_unlink(path);
            return failp(E_NOMEM);
        }
        o = mmap(NULL, len, PROT_READ | PROT_WRITE, MAP_SHARED, fd, 0);
        close(fd);
        if (o == MAP_FAILED) return failp(E_NOMEM);
    }
    if (*existed) {
        for (int i = 0; i < 1000 && __atomic_load_n(&o->magic, __ATOMIC_ACQUIRE) != MAGIC; i++) usleep(1000);
        __atomic_add_fetch(&o->refs, 1, __ATOMIC_ACQ_REL);
    } else {
        sync_init(&o->m, &o->c);
        o->refs = 1;
        o->size = size;
        strcpy(o->path, path);
        __atomic_store_n(&o->magic, MAGIC, __ATOMIC_RELEASE);
    }
    handle_t *h = malloc(sizeof *h);
    h->kind = kind;
    h->o = o;
    h->maplen = len;
    return h;
}

static void obj_unmap(obj_t *o, size_t len)
{
    if (__atomic_sub_fetch(&o->refs, 1, __ATOMIC_ACQ_REL) == 0 && o->path[0]) shm_unlink(o->path);
    munmap(o, len);
}

static void proc_unref(obj_t *o)
{
    pthread_mutex_lock(&g);
    if (--o->refs == 0) {
        for (proc_t **p = &procs; *p; p = &(*p)->next)
            if ((*p)->o == o) { proc_t *d = *p; *p = d->next; free(d); break; }
        free(o);
    }
    pthread_mutex_unlock(&g);
}

/* ---- environment and clocks ---- */

int RtInitializeManagedSupport(void) { return 1; }

int RtQueryLocalMemory(int *total, int *avail, int *contig)
{
    struct sysinfo si;
    if (sysinfo(&si)) return fail(E_GEN);
    unsigned long long t = (unsigned long long)si.totalram * si.mem_unit, a = (unsigned long long)si.freeram * si.mem_unit;
    *total = t > 0x7fffffff ? 0x7fffffff : (int)t;
    *avail = *contig = a > 0x7fffffff ? 0x7fffffff : (int)a;
    errno = 0;
    return 1;
}

/* Nothing here pages the kernel or lets a user process mask interrupts: these succeed as no-ops. */
int RtLockKernel(int sections) { errno = 0; return 1; }
int RtUnlockKernel(int sections) { errno = 0; return 1; }
int RtEnableInterrupts(void) { return 1; }
int RtDisableInterrupts(void) { errno = 0; return 1; }
int RtLockProcess(int sections) { errno = 0; return 1; }
int RtUnlockProcess(int sections) { errno = 0; return 1; }
int RtIsInRtss(void) { return 0; }

static int clock_index(int clock) { return clock == 0xFFFF ? 0 : clock >= 1 && clock <= 4 ? clock : -1; }

int RtGetProcessorClockTime(long long *t)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC_RAW, &ts);
    *t = ts.tv_sec * 1000000000LL + ts.tv_nsec;
    errno = 0;
    return 1;
}

int RtGetClockTime(int clock, long long *t)
{
    int i = clock_index(clock);
    if (i < 0) return fail(E_PARAM);
    *t = now100(CLOCK_MONOTONIC) + clock_offset[i];
    errno = 0;
    return 1;
}

int RtSetClockTime(int clock, long long *t)
{
    int i = clock_index(clock);
    if (i < 0) return fail(E_PARAM);
    clock_offset[i] = *t - now100(CLOCK_MONOTONIC);
    errno = 0;
    return 1;
}

int RtGetClockResolution(int clock, long long *t)
{
    if (clock_index(clock) < 0) return fail(E_PARAM);
    *t = 1; /* one 100 ns tick */
    errno = 0;
    return 1;
}

int RtGetClockTimerPeriod(int clock, long long *t) { return RtGetClockResolution(clock, t); }

/* No real-time subsystem shuts down here, so attached handlers are only kept until released. */
void *RtAttachShutdownHandler(void *attr, void *routine, void *ctx, int prio)
{
    if (!routine) return failp(E_PARAM);
    shutdown_t *s = malloc(sizeof *s);
    s->kind = K_SHUTDOWN;
    s->fn = routine;
    s->ctx = ctx;
    errno = 0;
    return s;
}

int RtReleaseShutdownHandler(void *h) { free(h); errno = 0; return 1; }

/* ---- events, mutexes and waits ---- */

void *RtCreateEvent(void *attr, int manual, int initial, const char *name)
{
    int existed;
    handle_t *h = obj_map(K_EVENT, name, 0, 1, &existed);
    if (!h) return NULL;
    if (!existed) { h->o->manual = manual; h->o->signaled = initial; }
    errno = existed ? E_EXISTS : 0;
    return h;
}

void *RtOpenEvent(int access, int inherit, const char *name)
{
    int existed;
    if (!name) return failp(E_PARAM);
    return obj_map(K_EVENT, name, 0, 0, &existed);
}

static int event_op(handle_t *h, int op)
{
    if (!h || h->kind != K_EVENT) return fail(E_HANDLE);
    obj_t *o = h->o;
    pthread_mutex_lock(&o->m);
    if (op == 0) o->signaled = 1;
    else if (op == 1) o->signaled = 0;
    else { o->signaled = 0; o->pulses++; o->pulse_left = o->manual ? 0x7fffffff : 1; }
    pthread_cond_broadcast(&o->c);
    pthread_mutex_unlock(&o->m);
    errno = 0;
    return 1;
}

int RtSetEvent(void *h) { return event_op(h, 0); }
int RtResetEvent(void *h) { return event_op(h, 1); }
int RtPulseEvent(void *h) { return event_op(h, 2); }

void *RtCreateMutex(void *attr, int owned, const char *name)
{
    int existed;
    handle_t *h = obj_map(K_MUTEX, name, 0, 1, &existed);
    if (!h) return NULL;
    if (!existed && owned) { h->o->owner = gettid(); h->o->count = 1; }
    errno = existed ? E_EXISTS : 0;
    return h;
}

void *RtOpenMutex(int access, int inherit, const char *name)
{
    int existed;
    if (!name) return failp(E_PARAM);
    return obj_map(K_MUTEX, name, 0, 0, &existed);
}

int RtReleaseMutex(void *hh)
{
    handle_t *h = hh;
    if (!h || h->kind != K_MUTEX) return fail(E_HANDLE);
    obj_t *o = h->o;
    int ok = 0;
    pthread_mutex_lock(&o->m);
    if (o->count > 0 && o->owner == gettid()) {
        ok = 1;
        if (--o->count == 0) { o->owner = 0; pthread_cond_broadcast(&o->c); }
    }
    pthread_mutex_unlock(&o->m);
    return ok ? (errno = 0, 1) : fail(E_NOT_OWNER);
}

/* With the object locked: is it signalled for this thread (a pulse since *gen counts), and if
   take, consume it (auto-reset event, mutex ownership). */
static int ready(handle_t *h, int take, int *gen)
{
    obj_t *o = h->o;
    if (h->kind == K_MUTEX) {
        if (o->count > 0 && o->owner != gettid()) return 0;
        if (take) { o->owner = gettid(); o->count++; }
        return 1;
    }
    if (o->signaled) {
        if (take && h->kind == K_EVENT && !o->manual) o->signaled = 0;
        return 1;
    }
    if (gen && *gen != o->pulses) {
        *gen = o->pulses;
        if (o->pulse_left > 0) { if (take) o->pulse_left--; return 1; }
    }
    return 0;
}

static int waitable(handle_t *h) { return h && (h->kind == K_EVENT || h->kind == K_MUTEX || h->kind == K_PROCESS); }

int RtWaitForSingleObject(void *hh, int ms)
{
    handle_t hc, *h = &hc;
    if (!hh) { errno = E_HANDLE; return -1; }
    /* A process handle may be closed by another thread while this one waits: the wait holds the object. */
    pthread_mutex_lock(&g);
    hc = *(handle_t *)hh;
    if (hc.kind == K_PROCESS) hc.o->refs++;
    pthread_mutex_unlock(&g);
    if (!waitable(h)) { errno = E_HANDLE; return -1; }
    obj_t *o = h->o;
    struct timespec end;
    clock_gettime(CLOCK_MONOTONIC, &end);
    add100(&end, (long long)ms * 10000);
    int r = 0;
    pthread_mutex_lock(&o->m);
    int gen = o->pulses;
    while (!ready(h, 1, &gen) && r != ETIMEDOUT)
        r = ms < 0 ? pthread_cond_wait(&o->c, &o->m) : pthread_cond_timedwait(&o->c, &o->m, &end);
    pthread_mutex_unlock(&o->m);
    if (h->kind == K_PROCESS) proc_unref(o);
    errno = 0;
    return r == ETIMEDOUT ? WAIT_TIMEOUT : 0;
}

/* Polls the objects every half millisecond; waiting for all takes them only when all are ready. */
int RtWaitForMultipleObjects(int n, void **hs, int all, int ms)
{
    int gens[64];
    if (n < 1 || n > 64) { errno = E_PARAM; return -1; }
    for (int i = 0; i < n; i++) {
        if (!waitable(hs[i])) { errno = E_HANDLE; return -1; }
        gens[i] = ((handle_t *)hs[i])->o->pulses;
    }
    long long end = now100(CLOCK_MONOTONIC) + (long long)ms * 10000;
    for (;;) {
        if (!all) {
            for (int i = 0; i < n; i++) {
                obj_t *o = ((handle_t *)hs[i])->o;
                pthread_mutex_lock(&o->m);
                int r = ready(hs[i], 1, &gens[i]);
                pthread_mutex_unlock(&o->m);
                if (r) { errno = 0; return i; }
            }
        } else {
            int locked = 0, ok = 1;
            while (locked < n && pthread_mutex_trylock(&((handle_t *)hs[locked])->o->m) == 0) locked++;
            for (int i = 0; i < n && ok; i++) ok = locked == n && ready(hs[i], 0, NULL);
            for (int i = 0; i < n && ok; i++) ready(hs[i], 1, NULL);
            while (locked > 0) pthread_mutex_unlock(&((handle_t *)hs[--locked])->o->m);
            if (ok) { errno = 0; return 0; }
        }
        if (ms >= 0 && now100(CLOCK_MONOTONIC) >= end) { errno = 0; return WAIT_TIMEOUT; }
        usleep(500);
    }
}

/* ---- timers (periods in 100 ns ticks) ---- */

static void *timer_main(void *p)
{
    rtimer_t *t = p;
    pthread_mutex_lock(&t->m);
    while (!t->quit) {
        if (!t->armed) { pthread_cond_wait(&t->c, &t->m); continue; }
        if (pthread_cond_timedwait(&t->c, &t->m, &t->next) != ETIMEDOUT || !t->armed || t->quit) continue;
        if (t->period > 0) add100(&t->next, t->period);
        else t->armed = 0;
        pthread_mutex_unlock(&t->m);
        t->fn(t->ctx);
        pthread_mutex_lock(&t->m);
    }
    int self_free = t->detached;
    pthread_mutex_unlock(&t->m);
    if (self_free) free(t);
    return NULL;
}

void *RtCreateTimer(void *attr, int flags, void (*routine)(void *), void *ctx, unsigned prio, int clock)
{
    if (!routine || clock_index(clock) < 0) return failp(E_PARAM);
    rtimer_t *t = calloc(1, sizeof *t);
    t->kind = K_TIMER;
    t->fn = routine;
    t->ctx = ctx;
    sync_init(&t->m, &t->c);
    if (pthread_create(&t->th, NULL, timer_main, t)) { free(t); return failp(E_NOMEM); }
    errno = 0;
    return t;
}

int RtSetTimerRelative(void *h, long long *due, long long *period)
{
    rtimer_t *t = h;
    if (!t || t->kind != K_TIMER || *due < 0 || *period < 0) return fail(E_PARAM);
    pthread_mutex_lock(&t->m);
    clock_gettime(CLOCK_MONOTONIC, &t->next);
    add100(&t->next, *due);
    t->period = *period;
    t->armed = 1;
    pthread_cond_broadcast(&t->c);
    pthread_mutex_unlock(&t->m);
    errno = 0;
    return 1;
}

int RtCancelTimer(void *h, long long *remain)
{
    rtimer_t *t = h;
    if (!t || t->kind != K_TIMER) return fail(E_HANDLE);
    pthread_mutex_lock(&t->m);
    long long left = t->armed ? (t->next.tv_sec * 10000000LL + t->next.tv_nsec / 100) - now100(CLOCK_MONOTONIC) : 0;
    if (remain) *remain = left > 0 ? left : 0;
    t->armed = 0;
    pthread_cond_broadcast(&t->c);
    pthread_mutex_unlock(&t->m);
    errno = 0;
    return 1;
}

int RtDeleteTimer(void *h)
{
    rtimer_t *t = h;
    if (!t || t->kind != K_TIMER) return fail(E_HANDLE);
    int self = pthread_equal(pthread_self(), t->th);
    pthread_mutex_lock(&t->m);
    t->quit = 1;
    t->detached = self;
    pthread_cond_broadcast(&t->c);
    pthread_mutex_unlock(&t->m);
    if (self) pthread_detach(t->th);
    else { pthread_join(t->th, NULL); free(t); }
    errno = 0;
    return 1;
}

/* ---- processes ---- */

static void *proc_watch(void *p)
{
    obj_t *o = p;
    int st, code;
    if (waitpid(o->pid, &st, 0) == o->pid)
        code = WIFEXITED(st) ? WEXITSTATUS(st) : o->killed ? o->killcode : 128 + WTERMSIG(st);
    else {
        while (kill(o->pid, 0) == 0 || errno == EPERM) usleep(10000);
        code = o->killed ? o->killcode : 0; /* not our child: its status is not ours to read */
    }
    pthread_mutex_lock(&o->m);
    o->exitcode = code;
    o->signaled = 1;
    pthread_cond_broadcast(&o->c);
    pthread_mutex_unlock(&o->m);
    proc_unref(o);
    return NULL;
}

/* A handle on process pid: shared with the one already watched, else a new watched object. */
static handle_t *proc_handle(int pid)
{
    obj_t *o = NULL;
    pthread_mutex_lock(&g);
    for (proc_t *p = procs; p; p = p->next) if (p->o->pid == pid) { o = p->o; o->refs++; break; }
    if (!o) {
        pthread_t th;
        o = calloc(1, sizeof *o);
        sync_init(&o->m, &o->c);
        o->pid = pid;
        o->refs = 2; /* the handle and the watcher */
        proc_t *p = malloc(sizeof *p);
        p->o = o;
        p->next = procs;
        procs = p;
        pthread_create(&th, NULL, proc_watch, o);
        pthread_detach(th);
    }
    pthread_mutex_unlock(&g);
    handle_t *h = malloc(sizeof *h);
    h->kind = K_PROCESS;
    h->o = o;
    h->maplen = 0;
    return h;
}

typedef struct { void *hProcess, *hThread; int pid, tid; } procinfo_t;

/* Runs the file with the arguments split at blanks; a file that is no binary runs through sh. */
int RtCreateProcess(const char *app, const char *cmd, void *pa, void *ta, int inherit, unsigned flags,
                    void *env, void *dir, void *si, procinfo_t *pi)
{
    char buf[4096], *argv[66], *save;
    int n = 1;
    pid_t pid;
    memset(pi, 0, sizeof *pi);
    if (!app) return fail(E_PARAM);
    snprintf(buf, sizeof buf, "%s", cmd ? cmd : "");
    argv[0] = (char *)app;
    for (char *t = strtok_r(buf, " \t", &save); t && n < 64; t = strtok_r(NULL, " \t", &save)) argv[n++] = t;
    argv[n] = NULL;
    int r = posix_spawn(&pid, app, NULL, NULL, argv, environ);
    if (r == ENOEXEC || r == EACCES) {
        memmove(argv + 1, argv, (n + 1) * sizeof *argv);
        argv[0] = "sh";
        r = posix_spawn(&pid, "/bin/sh", NULL, NULL, argv, environ);
    }
    if (r) return fail(werr(r));
    pi->hProcess = proc_handle(pid);
    pi->pid = pi->tid = pid;
    errno = 0;
    return 1;
}

void *RtOpenProcess(int access, int inherit, int pid)
{
    if (pid <= 0 || (kill(pid, 0) && errno != EPERM)) return failp(E_PARAM);
    errno = 0;
    return proc_handle(pid);
}

int RtGetExitCodeProcess(void *hh, int *code)
{
    handle_t *h = hh;
    if (!h || h->kind != K_PROCESS) return fail(E_HANDLE);
    pthread_mutex_lock(&h->o->m);
    *code = h->o->signaled ? h->o->exitcode : STILL_ACTIVE;
    pthread_mutex_unlock(&h->o->m);
    errno = 0;
    return 1;
}

int RtTerminateProcess(void *hh, int code)
{
    handle_t *h = hh;
    if (!h || h->kind != K_PROCESS) return fail(E_HANDLE);
    pthread_mutex_lock(&h->o->m);
    h->o->killed = 1;
    h->o->killcode = code;
    pthread_mutex_unlock(&h->o->m);
    if (kill(h->o->pid, SIGKILL)) return fail(E_ACCESS);
    errno = 0;
    return 1;
}

int RtCloseHandle(void *hh)
{
    handle_t *h = hh;
    if (!h) return fail(E_HANDLE);
    if (h->kind == K_TIMER) return RtDeleteTimer(h);
    if (h->kind == K_SHUTDOWN) return RtReleaseShutdownHandler(h);
    if (h->kind == K_PROCESS) {
        /* The handle itself is kept, marked closed: a wait that has just read it finds it so. */
        pthread_mutex_lock(&g);
        h->kind = 0;
        pthread_mutex_unlock(&g);
        proc_unref(h->o);
        errno = 0;
        return 1;
    }
    else if (h->kind == K_EVENT || h->kind == K_MUTEX) obj_unmap(h->o, h->maplen);
    else if (h->kind != K_SHM) return fail(E_HANDLE);
    free(h); /* a shared memory view stays until RtUnmapSharedMemory */
    errno = 0;
    return 1;
}

/* ---- shared memory ---- */

void *RtCreateSharedMemory(int protect, int high, int size, const char *name, void **location)
{
    int existed;
    if (size <= 0 || high) return failp(E_PARAM);
    handle_t *h = obj_map(K_SHM, name, size, 1, &existed);
    if (!h) return NULL;
    *location = (char *)h->o + HDR;
    errno = existed ? E_EXISTS : 0;
    return h;
}

void *RtOpenSharedMemory(int access, int inherit, const char *name, void **location)
{
    int existed;
    if (!name) return failp(E_PARAM);
    handle_t *h = obj_map(K_SHM, name, 0, 0, &existed);
    if (!h) return NULL;
    *location = (char *)h->o + HDR;
    errno = 0;
    return h;
}

int RtUnmapSharedMemory(void *location)
{
    if (!location) return fail(E_PARAM);
    obj_t *o = (obj_t *)((char *)location - HDR);
    obj_unmap(o, HDR + o->size);
    errno = 0;
    return 1;
}

/* ---- simulated physical memory ---- */

static void *phys_map(unsigned long long phys, size_t len)
{
    long pg = sysconf(_SC_PAGESIZE);
    unsigned long long base = phys & ~(unsigned long long)(pg - 1);
    if (len == 0 || phys + len > PHYS_SIZE) return failp(E_PARAM);
    pthread_mutex_lock(&g);
    if (phys_fd < 0 && (phys_fd = memfd_create("rtx-physical", 0)) >= 0 && ftruncate(phys_fd, PHYS_SIZE)) {
        close(phys_fd);
        phys_fd = -1;
    }
    char *v = phys_fd < 0 ? MAP_FAILED
        : mmap(NULL, phys + len - base, PROT_READ | PROT_WRITE, MAP_SHARED, phys_fd, base);
    map_t *m = NULL;
    if (v != MAP_FAILED) {
        m = malloc(sizeof *m);
        m->v = v + (phys - base);
        m->phys = phys;
        m->len = len;
        m->next = maps;
        maps = m;
    }
    pthread_mutex_unlock(&g);
    if (!m) return failp(E_NOMEM);
    errno = 0;
    return m->v;
}

static int phys_unmap(void *v)
{
    long pg = sysconf(_SC_PAGESIZE);
    map_t *m = NULL;
    pthread_mutex_lock(&g);
    for (map_t **p = &maps; *p; p = &(*p)->next)
        if ((*p)->v == v) { m = *p; *p = m->next; break; }
    pthread_mutex_unlock(&g);
    if (!m) return fail(E_PARAM);
    size_t off = m->phys & (pg - 1);
    munmap(m->v - off, m->len + off);
    free(m);
    errno = 0;
    return 1;
}

void *RtMapMemory(unsigned long long phys, unsigned len, int cache) { return phys_map(phys, len); }
int RtUnmapMemory(void *v) { return phys_unmap(v); }

/* Local, locked and contiguous memory all come from fresh pages of the simulated physical memory. */
static void *phys_alloc(long size, unsigned long long max)
{
    long pg = sysconf(_SC_PAGESIZE);
    if (size <= 0) return failp(E_PARAM);
    pthread_mutex_lock(&g);
    unsigned long long phys = phys_next;
    phys_next += (size + pg - 1) & ~(pg - 1);
    pthread_mutex_unlock(&g);
    if (phys + size - 1 > max) return failp(E_NOMEM);
    return phys_map(phys, size);
}

void *RtAllocateLocalMemory(int size) { return phys_alloc(size, PHYS_SIZE - 1); }
void *RtAllocateLockedMemory(int size) { return phys_alloc(size, PHYS_SIZE - 1); }
void *RtAllocateContiguousMemory(int size, unsigned long long max) { return phys_alloc(size, max); }
int RtFreeLocalMemory(void *v) { return phys_unmap(v); }
int RtFreeLockedMemory(void *v) { return phys_unmap(v); }
int RtFreeContiguousMemory(void *v) { return phys_unmap(v); }

unsigned long long RtGetPhysicalAddress(unsigned long long *virt)
{
    unsigned long long r = 0;
    pthread_mutex_lock(&g);
    for (map_t *m = maps; m; m = m->next)
        if (*virt >= (unsigned long long)m->v && *virt < (unsigned long long)m->v + m->len)
            r = m->phys + (*virt - (unsigned long long)m->v);
    pthread_mutex_unlock(&g);
    errno = r ? 0 : E_PARAM;
    return r;
}

/* ---- simulated ports and bus data ---- */

int RtEnablePortIo(void *start, unsigned count) { errno = 0; return 1; }
int RtDisablePortIo(void *start, unsigned count) { errno = 0; return 1; }
void RtWritePortUchar(unsigned char port, unsigned char v) { ports[port] = v; }
void RtWritePortBufferUchar(unsigned char port, const unsigned char *buf, int count) { while (count-- > 0) ports[port] = *buf++; }
unsigned char RtReadPortUchar(unsigned char port) { return ports[port]; }

int RtTranslateBusAddress(int iface, int bus, long long addr, int *io, unsigned long long *phys)
{
    if (iface < 0 || bus < 0) return fail(E_PARAM);
    *phys = (unsigned long long)addr; /* the simulated buses map one to one */
    errno = 0;
    return 1;
}

/* The 256 data bytes of a bus slot, zero until written. */
static unsigned char *slot_data(int type, int bus, int slot)
{
    bus_t *b;
    pthread_mutex_lock(&g);
    for (b = buses; b && !(b->type == type && b->bus == bus && b->slot == slot); b = b->next) {}
    if (!b) {
        b = calloc(1, sizeof *b);
        b->type = type;
        b->bus = bus;
        b->slot = slot;
        b->next = buses;
        buses = b;
    }
    pthread_mutex_unlock(&g);
    return b->data;
}

static int bus_copy(int type, int bus, int slot, unsigned char *buf, int offset, int len, int write)
{
    if (type < 0 || bus < 0 || slot < 0 || offset < 0 || offset >= 256 || len <= 0) return fail(E_PARAM);
    unsigned char *d = slot_data(type, bus, slot) + offset;
    int n = len < 256 - offset ? len : 256 - offset;
    if (write) memcpy(d, buf, n);
    else memcpy(buf, d, n);
    errno = 0;
    return n;
}

int RtGetBusDataByOffset(int type, int bus, int slot, unsigned char *buf, int offset, int len)
{
    return bus_copy(type, bus, slot, buf, offset, len, 0);
}

int RtSetBusDataByOffset(int type, int bus, int slot, unsigned char *buf, int offset, int len)
{
    return bus_copy(type, bus, slot, buf, offset, len, 1);
}
