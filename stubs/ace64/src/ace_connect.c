/* Stand-in for the Advantage Client Engine (ace64.dll): connections. Only the local server
 * exists here: a connection names an existing folder. Asking only for a remote or Internet
 * server fails with "no server". */
#include "ace64.h"
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

ACE_API int AdsCloseTable(intptr_t hTable);

ACE_API int AdsConnect26(const char *pucServerName, int usServerTypes, intptr_t *phConnect)
{
    ace_obj *c;
    char *path;
    struct stat st;
    intptr_t h;

    if (phConnect) *phConnect = 0;
    if (!(usServerTypes & ADS_LOCAL_SERVER))
        return ace_error(AE_NO_SERVER, "%s", pucServerName ? pucServerName : "");
    path = ace_resolve_path(pucServerName, 1, NULL);
    if (!path || stat(path, &st) != 0) {
        free(path);
        return ace_error(AE_FILE_NOT_FOUND, "%s", pucServerName ? pucServerName : "");
    }
    h = ace_new_handle(OBJ_CONN, &c);
    if (!h) { free(path); return ace_error(AE_IO_ERROR, "memory"); }
    c->server = path;
    c->server_type = ADS_LOCAL_SERVER;
    if (phConnect) *phConnect = h;
    return AE_SUCCESS;
}

/* closes the tables opened on the connection, then the connection */
ACE_API int AdsDisconnect(intptr_t hConnect)
{
    int i;
    if (!ace_get(hConnect, OBJ_CONN)) return ace_error(AE_INVALID_HANDLE, "connection %ld", (long)hConnect);
    for (i = 0; i < ace_handle_count(); i++) {
        intptr_t t = ace_handle_at(i, OBJ_TABLE);
        if (t && ace_get(t, OBJ_TABLE)->conn == hConnect) AdsCloseTable(t);
    }
    ace_free_handle(hConnect);
    return AE_SUCCESS;
}

ACE_API int AdsGetConnectionType(intptr_t hConnect, intptr_t *pusConnectType)
{
    ace_obj *c = ace_get(hConnect, OBJ_CONN);
    if (!c) return ace_error(AE_INVALID_HANDLE, "connection %ld", (long)hConnect);
    if (pusConnectType) *pusConnectType = c->server_type;
    return AE_SUCCESS;
}
