/*
 * Stand-in for PEAK's CAN-API 2 driver (canapi2.dll; Mono loads libcanapi2.so for it): a virtual
 * CAN bus with the exports, structs and return codes that src/CanApi2.cs declares and the program
 * calls. Each frame a client writes reaches every other client connected to the same net, in this
 * process and in other processes on this machine: a connected client owns a Unix datagram socket
 * named <bus>/<net>.<pid>.<client> and a write is sent to every other socket of that net.
 * Configuration: CANAPI2_NETS, the nets' names separated by commas (default "TestNet", net handle
 * 1 and up); CANAPI2_BUS, the folder of the sockets (default /tmp/canapi2-bus).
 */
#include <dirent.h>
#include <errno.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <unistd.h>

#define ERR_OK 0
#define ERR_QRCVEMPTY 0x20
#define ERR_ILLNET 0x1800
#define ERR_ILLCLIENT 0x1C00
#define ERR_RESOURCE 0x2000
#define ERR_ILLPARAMTYPE 0x4000
#define PARAM_NAME 3
#define PARAM_NETHW 19
#define MAX_CLIENTS 32
#define MAX_NETS 32

#pragma pack(2)
typedef struct { unsigned int ID; unsigned char MsgType; unsigned char Len; unsigned char Data[8]; } TCANMsg;
typedef struct { unsigned int millis; unsigned short millis_overflow; unsigned short micros; } TCANTimestamp;
#pragma pack()

typedef struct {
    int used;
    char name[21];
    unsigned char net;     /* 0: not connected */
    int fd;
    char path[108];
    unsigned int from, to; /* accepted IDs; from > to accepts none */
} Client;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Client clients[MAX_CLIENTS + 1];
static char nets[MAX_NETS + 1][21];
static int net_count = -1;

static const char *bus(void)
{
    const char *dir = getenv("CANAPI2_BUS");
    return dir && *dir ? dir : "/tmp/canapi2-bus";
}

static void load_nets(void)
{
    const char *cfg = getenv("CANAPI2_NETS");
    char list[512], *name, *save;
    if (net_count >= 0)
        return;
    net_count = 0;
    snprintf(list, sizeof list, "%s", cfg && *cfg ? cfg : "TestNet");
    for (name = strtok_r(list, ",", &save); name && net_count < MAX_NETS; name = strtok_r(NULL, ",", &save))
        snprintf(nets[++net_count], sizeof nets[0], "%s", name);
}

static Client *client(unsigned char h)
{
    return h >= 1 && h <= MAX_CLIENTS && clients[h].used ? &clients[h] : NULL;
}

unsigned int CAN_RegisterClient(const char *name, unsigned int hWnd, unsigned char *hClient)
{
    int h;
    (void)hWnd;
    pthread_mutex_lock(&lock);
    load_nets();
    for (h = 1; h <= MAX_CLIENTS && clients[h].used; h++)
        ;
    if (h > MAX_CLIENTS) {
        pthread_mutex_unlock(&lock);
        return ERR_RESOURCE;
    }
    memset(&clients[h], 0, sizeof clients[h]);
    clients[h].used = 1;
    clients[h].fd = -1;
    clients[h].from = 1;
    snprintf(clients[h].name, sizeof clients[h].name, "%s", name ? name : "");
    *hClient = (unsigned char)h;
    pthread_mutex_unlock(&lock);
    return ERR_OK;
}

unsigned int CAN_GetNetParam(unsigned char hNet, unsigned short wParam, void *buff, unsigned short len)
{
    pthread_mutex_lock(&lock);
    load_nets();
    pthread_mutex_unlock(&lock);
    if (hNet < 1 || hNet > net_count)
        return ERR_ILLNET;
    if (wParam == PARAM_NETHW) {
        *(int *)buff = 1;
        return ERR_OK;
    }
    if (wParam == PARAM_NAME) {
        if (len > 0)
            snprintf((char *)buff, len, "%s", nets[hNet]);
        return ERR_OK;
    }
    return ERR_ILLPARAMTYPE;
}

unsigned int CAN_ConnectToNet(unsigned char hClient, const char *netName, unsigned char *hNet)
{
    struct sockaddr_un addr;
    Client *c;
    int n;
    pthread_mutex_lock(&lock);
    load_nets();
    c = client(hClient);
    if (!c) {
        pthread_mutex_unlock(&lock);
        return ERR_ILLCLIENT;
    }
    for (n = 1; n <= net_count && strcmp(nets[n], netName ? netName : ""); n++)
        ;
    if (n > net_count) {
        pthread_mutex_unlock(&lock);
        return ERR_ILLNET;
    }
    mkdir(bus(), 0777);
    memset(&addr, 0, sizeof addr);
    addr.sun_family = AF_UNIX;
    snprintf(addr.sun_path, sizeof addr.sun_path, "%s/%s.%d.%d", bus(), nets[n], (int)getpid(), hClient);
    unlink(addr.sun_path);
    c->fd = socket(AF_UNIX, SOCK_DGRAM, 0);
    if (c->fd < 0 || bind(c->fd, (struct sockaddr *)&addr, sizeof addr) < 0) {
        if (c->fd >= 0)
            close(c->fd);
        c->fd = -1;
        pthread_mutex_unlock(&lock);
        return ERR_RESOURCE;
    }
    snprintf(c->path, sizeof c->path, "%s", addr.sun_path);
    c->net = (unsigned char)n;
    *hNet = (unsigned char)n;
    pthread_mutex_unlock(&lock);
    return ERR_OK;
}

unsigned int CAN_SetClientFilter(unsigned char hClient, unsigned char hNet, int nExtended, unsigned int from, unsigned int to)
{
    Client *c;
    (void)nExtended;
    pthread_mutex_lock(&lock);
    c = client(hClient);
    if (!c || c->net != hNet) {
        pthread_mutex_unlock(&lock);
        return c ? ERR_ILLNET : ERR_ILLCLIENT;
    }
    if (c->from > c->to) {
        c->from = from;
        c->to = to;
    } else {
        c->from = from < c->from ? from : c->from;
        c->to = to > c->to ? to : c->to;
    }
    pthread_mutex_unlock(&lock);
    return ERR_OK;
}

unsigned int CAN_Read(unsigned char hClient, TCANMsg *msg, unsigned char *hNet, TCANTimestamp *time)
{
    Client *c;
    TCANMsg in;
    int fd;
    unsigned char net;
    unsigned int from, to;
    pthread_mutex_lock(&lock);
    c = client(hClient);
    fd = c ? c->fd : -1;
    net = c ? c->net : 0;
    from = c ? c->from : 1;
    to = c ? c->to : 0;
    pthread_mutex_unlock(&lock);
    if (!c)
        return ERR_ILLCLIENT;
    while (fd >= 0 && recv(fd, &in, sizeof in, MSG_DONTWAIT) == sizeof in) {
        if (in.ID < from || in.ID > to)
            continue;
        *msg = in;
        *hNet = net;
        memset(time, 0, sizeof *time);
        return ERR_OK;
    }
    return ERR_QRCVEMPTY;
}

unsigned int CAN_Write(unsigned char hClient, unsigned char hNet, TCANMsg *msg, TCANTimestamp *time)
{
    char prefix[32], path[108];
    struct sockaddr_un addr;
    struct dirent *entry;
    Client *c;
    DIR *dir;
    int fd;
    (void)time;
    pthread_mutex_lock(&lock);
    c = client(hClient);
    if (!c || c->net != hNet || c->fd < 0) {
        pthread_mutex_unlock(&lock);
        return c ? ERR_ILLNET : ERR_ILLCLIENT;
    }
    fd = c->fd;
    snprintf(path, sizeof path, "%s", c->path);
    snprintf(prefix, sizeof prefix, "%s.", nets[hNet]);
    pthread_mutex_unlock(&lock);
    dir = opendir(bus());
    if (!dir)
        return ERR_RESOURCE;
    while ((entry = readdir(dir)) != NULL) {
        if (strncmp(entry->d_name, prefix, strlen(prefix)))
            continue;
        memset(&addr, 0, sizeof addr);
        addr.sun_family = AF_UNIX;
        snprintf(addr.sun_path, sizeof addr.sun_path, "%s/%s", bus(), entry->d_name);
        if (!strcmp(addr.sun_path, path))
            continue;
        /* A socket whose owner has gone refuses the frame: it is cleared away. */
        if (sendto(fd, msg, sizeof *msg, MSG_DONTWAIT, (struct sockaddr *)&addr, sizeof addr) < 0 && errno == ECONNREFUSED)
            unlink(addr.sun_path);
    }
    closedir(dir);
    return ERR_OK;
}

unsigned int CAN_ResetClient(unsigned char hClient)
{
    TCANMsg in;
    Client *c;
    pthread_mutex_lock(&lock);
    c = client(hClient);
    if (c && c->fd >= 0)
        while (recv(c->fd, &in, sizeof in, MSG_DONTWAIT) > 0)
            ;
    pthread_mutex_unlock(&lock);
    return c ? ERR_OK : ERR_ILLCLIENT;
}

unsigned int CAN_DisconnectFromNet(unsigned char hClient, unsigned char hNet)
{
    Client *c;
    pthread_mutex_lock(&lock);
    c = client(hClient);
    if (!c || c->net != hNet) {
        pthread_mutex_unlock(&lock);
        return c ? ERR_ILLNET : ERR_ILLCLIENT;
    }
    close(c->fd);
    unlink(c->path);
    c->fd = -1;
    c->net = 0;
    c->from = 1;
    c->to = 0;
    pthread_mutex_unlock(&lock);
    return ERR_OK;
}

unsigned int CAN_RemoveClient(unsigned char hClient)
{
    Client *c;
    pthread_mutex_lock(&lock);
    c = client(hClient);
    if (c) {
        if (c->fd >= 0) {
            close(c->fd);
            unlink(c->path);
        }
        c->used = 0;
    }
    pthread_mutex_unlock(&lock);
    return c ? ERR_OK : ERR_ILLCLIENT;
}
