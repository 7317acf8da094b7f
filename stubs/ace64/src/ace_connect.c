/* Stand-in for the Advantage Client Engine (ace64.dll): connections. Only the local server
 * exists here: a connection names an existing folder. Asking only for a remote or Internet
 * server fails with "no server". A data dictionary is a plain text file with the lines
 * "USER <name> <password>" and "VIEW <name> <sql>". */
#include "ace64.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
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

/* the rest of the dictionary line "<kind> <name> ..." for that name (any case), or NULL */
static char *dict_line(const char *dict, const char *kind, const char *name)
{
    FILE *fp = fopen(dict, "r");
    char line[4096], *found = NULL;
    size_t k = strlen(kind), n = strlen(name);
    if (!fp) return NULL;
    while (!found && fgets(line, sizeof line, fp)) {
        line[strcspn(line, "\r\n")] = 0;
        if (strncmp(line, kind, k) == 0 && line[k] == ' ' && strncasecmp(line + k + 1, name, n) == 0
            && (line[k + 1 + n] == ' ' || !line[k + 1 + n]))
            found = strdup(line + k + 1 + n + (line[k + 1 + n] ? 1 : 0));
    }
    fclose(fp);
    return found;
}

/* a folder: as AdsConnect26; a dictionary file: the user and password have to be in it */
ACE_API int AdsConnect60(const char *pucServerPath, int usServerTypes, const char *pucUserName, const char *pucPassword,
                         int ulOptions, intptr_t *phConnect)
{
    char *path, *pw, *slash;
    struct stat st;
    ace_obj *c;
    intptr_t h;
    int ok;
    (void)ulOptions;

    if (phConnect) *phConnect = 0;
    if (!(usServerTypes & ADS_LOCAL_SERVER))
        return ace_error(AE_NO_SERVER, "%s", pucServerPath ? pucServerPath : "");
    path = ace_resolve_path(pucServerPath, 1, NULL);
    if (!path || stat(path, &st) != 0) {
        free(path);
        return ace_error(AE_FILE_NOT_FOUND, "%s", pucServerPath ? pucServerPath : "");
    }
    if (S_ISDIR(st.st_mode)) {
        free(path);
        return AdsConnect26(pucServerPath, usServerTypes, phConnect);
    }
    pw = dict_line(path, "USER", pucUserName ? pucUserName : "");
    ok = pw && strcmp(pw, pucPassword ? pucPassword : "") == 0;
    free(pw);
    if (!ok) {
        free(path);
        return ace_error(AE_LOGIN_FAILED, "%s", pucUserName ? pucUserName : "");
    }
    h = ace_new_handle(OBJ_CONN, &c);
    if (!h) { free(path); return ace_error(AE_IO_ERROR, "memory"); }
    c->dict = path;
    c->server = strdup(path);
    if ((slash = strrchr(c->server, '/')) != NULL) *slash = 0;
    c->server_type = ADS_LOCAL_SERVER;
    if (phConnect) *phConnect = h;
    return AE_SUCCESS;
}

/* property 700: the SQL of the view */
ACE_API int AdsDDGetViewProperty(intptr_t hConnect, const char *pucViewName, int usPropertyID, uint8_t *pvProperty, int32_t *pusPropertyLen)
{
    ace_obj *c = ace_get(hConnect, OBJ_CONN);
    char *sql;
    int rc;
    if (!c || !c->dict) return ace_error(AE_INVALID_HANDLE, "no data dictionary connection");
    if (usPropertyID != 700) return ace_error(AE_INVALID_OPTION, "view property %d", usPropertyID);
    sql = dict_line(c->dict, "VIEW", pucViewName ? pucViewName : "");
    if (!sql) return ace_error(AE_NOT_IN_DICTIONARY, "view %s", pucViewName ? pucViewName : "");
    rc = ace_put_string(sql, strlen(sql), pvProperty, pusPropertyLen);
    free(sql);
    return rc;
}

ACE_API int AdsGetConnectionType(intptr_t hConnect, intptr_t *pusConnectType)
{
    ace_obj *c = ace_get(hConnect, OBJ_CONN);
    if (!c) return ace_error(AE_INVALID_HANDLE, "connection %ld", (long)hConnect);
    if (pusConnectType) *pusConnectType = c->server_type;
    return AE_SUCCESS;
}
