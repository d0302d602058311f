/*
 * Stand-in for Windows' netapi32.dll, share connections only: NetUseAdd (level 2) and NetUseDel, as
 * zClassUNCConnect's UNCAccess calls them. Windows networking cannot be had here; this library keeps
 * the connections of the process in a table instead of connecting anything. Built by netapi32.targets
 * (gcc) as netapi32.dll.so beside the program: on Linux .NET tries <name>.so first for DllImport("netapi32.dll").
 *
 * NetUseAdd: 0 and the use counted; 87 for a level other than 2 or no remote name, 67 for a remote name
 * that is not \\server\share (or //server/share, as a program builds it on Linux), 1219 when the server is
 * already connected under another user.
 * NetUseDel: 0 and the use removed; 2250 when the name is not connected.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wchar16;   /* .NET hands CharSet.Unicode strings over as UTF-16 */

typedef struct {
    wchar16 *ui2_local, *ui2_remote, *ui2_password;
    uint32_t ui2_status, ui2_asg_type, ui2_refcount, ui2_usecount;
    wchar16 *ui2_username, *ui2_domainname;
} USE_INFO_2;

typedef struct Use {
    wchar16 *remote, *user, *domain;
    uint32_t count;
    struct Use *next;
} Use;

static Use *uses;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static size_t len16(const wchar16 *s) { size_t n = 0; while (s && s[n]) n++; return n; }

static wchar16 *copy16(const wchar16 *s)
{
    size_t n = len16(s);
    wchar16 *c = calloc(n + 1, sizeof(wchar16));
    if (s) memcpy(c, s, n * sizeof(wchar16));
    return c;
}

static const wchar16 empty[1] = { 0 };

static wchar16 lower(wchar16 c) { return c >= 'A' && c <= 'Z' ? c + 32 : c; }

/* Compares the first n characters (all when n is 0), case-insensitive as Windows does for names. */
static int same(const wchar16 *a, const wchar16 *b, size_t n)
{
    size_t i = 0;
    if (!a) a = empty;
    if (!b) b = empty;
    for (; (n == 0 || i < n) && a[i] && b[i]; i++) if (lower(a[i]) != lower(b[i])) return 0;
    return n ? i == n : a[i] == b[i];
}

/* A separator of a share name: Windows' \ or, as a program builds the name on Linux, / . */
static int sep(wchar16 c) { return c == '\\' || c == '/'; }

/* Length of "\\server" in "\\server\share" (or //server/share), 0 when the name has not that form. */
static size_t server_part(const wchar16 *r)
{
    size_t n = len16(r), i = 2;
    if (n < 5 || !sep(r[0]) || !sep(r[1])) return 0;
    while (i < n && !sep(r[i])) i++;
    return i > 2 && i + 1 < n ? i : 0;
}

static Use *find(const wchar16 *remote)
{
    for (Use *u = uses; u; u = u->next) if (same(u->remote, remote, 0)) return u;
    return NULL;
}

uint32_t NetUseAdd(const wchar16 *server, uint32_t level, USE_INFO_2 *buf, uint32_t *parm_err)
{
    (void)server;
    if (parm_err) *parm_err = 0;
    if (level != 2 || !buf || len16(buf->ui2_remote) == 0) { if (parm_err) *parm_err = 2; return 87; }
    size_t srv = server_part(buf->ui2_remote);
    if (srv == 0) return 67;
    pthread_mutex_lock(&lock);
    uint32_t ret = 0;
    Use *u = find(buf->ui2_remote);
    for (Use *o = uses; o; o = o->next)
        if (same(o->remote, buf->ui2_remote, srv) && server_part(o->remote) == srv
            && (!same(o->user, buf->ui2_username, 0) || !same(o->domain, buf->ui2_domainname, 0))) ret = 1219;
    if (ret == 0 && u) u->count++;
    else if (ret == 0) {
        u = calloc(1, sizeof(Use));
        u->remote = copy16(buf->ui2_remote);
        u->user = copy16(buf->ui2_username);
        u->domain = copy16(buf->ui2_domainname);
        u->count = 1;
        u->next = uses;
        uses = u;
    }
    pthread_mutex_unlock(&lock);
    return ret;
}

uint32_t NetUseDel(const wchar16 *server, const wchar16 *use_name, uint32_t force)
{
    (void)server; (void)force;
    pthread_mutex_lock(&lock);
    uint32_t ret = 2250;
    for (Use **p = &uses; *p; p = &(*p)->next) {
        if (!same((*p)->remote, use_name, 0)) continue;
        Use *u = *p;
        *p = u->next;
        free(u->remote); free(u->user); free(u->domain); free(u);
        ret = 0;
        break;
    }
    pthread_mutex_unlock(&lock);
    return ret;
}
