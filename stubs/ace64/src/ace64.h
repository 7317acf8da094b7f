/* Stand-in for the Advantage Client Engine (ace64.dll): declarations shared by the
 * stand-in's sources. Tables are plain dBASE/FoxPro DBF files; handles are small numbers. */
#ifndef ACE64_H
#define ACE64_H

#include <stdint.h>
#include <stddef.h>

#define ACE_API __attribute__((visibility("default")))

/* error codes (the C# side checks 5005 and 5072; 7016 is never returned) */
#define AE_SUCCESS              0
#define AE_INSUFFICIENT_BUFFER  5005
#define AE_INVALID_HANDLE       5018
#define AE_NO_CURRENT_RECORD    5022
#define AE_INVALID_FIELD        5026
#define AE_INVALID_OPTION       5029
#define AE_NO_FILTER            5049
#define AE_INVALID_VALUE        5062
#define AE_TABLE_READONLY       5072
#define AE_INVALID_DATE         5095
#define AE_NO_SERVER            6420
#define AE_FILE_NOT_FOUND       7041
#define AE_TABLE_IN_USE         7030
#define AE_BAD_TABLE            7021
#define AE_IO_ERROR             7010
#define AE_TAG_NOT_FOUND        7022
#define AE_NO_INDEX             5004
#define AE_NO_AOF               5037
#define AE_LOGIN_FAILED         7078
#define AE_NOT_IN_DICTIONARY    5132
#define AE_SQL_ERROR            7200

/* server types */
#define ADS_LOCAL_SERVER   1
#define ADS_REMOTE_SERVER  2
#define ADS_AIS_SERVER     4

/* open options */
#define ADS_EXCLUSIVE 1
#define ADS_READONLY  2

/* field type codes */
#define ADS_LOGICAL 1
#define ADS_NUMERIC 2
#define ADS_DATE    3
#define ADS_STRING  4
#define ADS_MEMO    5
#define ADS_DOUBLE  10
#define ADS_INTEGER 11

/* index options */
#define ADS_UNIQUE     1
#define ADS_COMPOUND   2
#define ADS_DESCENDING 8

/* record count options */
#define ADS_RESPECTFILTERS 1
#define ADS_IGNOREFILTERS  2
#define ADS_RESPECTSCOPES  3

typedef struct dbf_field {
    char name[12];
    char type;
    uint32_t offset;        /* from the start of the record (byte 0 = deleted flag) */
    int len, dec;
} dbf_field;

/* one shared object per file: every handle on the same path sees the same data */
typedef struct dbf_file {
    char *path;             /* resolved path */
    int fd;
    int refs, excl;         /* open handles, 1 when held exclusively */
    int writable;
    uint32_t nrec;
    uint16_t hdrlen, reclen;
    int nfields;
    dbf_field *fields;
    int encrypted;          /* header byte 15 */
    uint32_t gen;           /* counts writes: index orders are rebuilt when it moves */
    struct dbf_file *next;
} dbf_file;

enum obj_kind { OBJ_FREE = 0, OBJ_CONN, OBJ_TABLE, OBJ_INDEX, OBJ_STMT };

typedef struct ace_obj {
    int kind;
    intptr_t user_long;
    /* connection */
    char *server;
    int server_type;
    char *dict;             /* data dictionary file (AdsConnect60) */
    /* table */
    dbf_file *dbf;
    intptr_t conn;
    char alias[64];
    char *given_name;
    int readonly;
    uint32_t recno;         /* 1..nrec, nrec+1 at EOF */
    int bof, eof;
    char *key;              /* encryption key once set: records stay unreadable */
    char *locate_expr;      /* for AdsContinue */
    char *filter, *aof;     /* AdsSetFilter and AdsSetAOF conditions */
    intptr_t *ix;           /* open index orders, in tag order */
    int nix;
    intptr_t stmt;          /* SQL cursor: the statement that made it */
    /* index order: keys built in memory from the expression */
    intptr_t table;
    char tag[32];
    char *expr;
    int options;            /* ADS_UNIQUE, ADS_DESCENDING */
    uint32_t n;             /* positions in the order */
    uint32_t *order;        /* record at each position */
    uint32_t *pos_of;       /* position of each record (by record number - 1) */
    char **keys;            /* key at each position */
    int built;
    uint32_t built_gen, built_nrec;
    char *scope[2];         /* top and bottom scope */
    int scope_len[2];
    /* SQL statement */
    char *sql;
} ace_obj;

/* handles.c */
intptr_t ace_new_handle(int kind, ace_obj **out);
ace_obj *ace_get(intptr_t h, int kind);
void ace_free_handle(intptr_t h);
int ace_handle_count(void);
intptr_t ace_handle_at(int i, int kind);
int ace_error(int code, const char *fmt, ...);
const char *ace_error_text(int code);
int ace_put_string(const char *s, size_t n, uint8_t *buf, int32_t *len);
const char *ace_barg(const void *p);
extern int g_show_deleted;
extern int g_epoch;
extern char g_date_format[32];

/* numbers in DBF files and expressions always use '.', whatever the host's locale */
double ace_strtod(const char *s, char **end);
int ace_fmt_fixed(char *out, size_t outsz, int width, int dec, double v);

/* paths.c */
char *ace_resolve_path(const char *given, int must_exist, const char *default_ext);

/* dbf.c */
int dbf_open(const char *path, int exclusive, int readonly, dbf_file **out);
int dbf_create(const char *path, const char *fields, int memo_block, dbf_file **out);
void dbf_release(dbf_file *f);
int dbf_read(dbf_file *f, uint32_t rec, uint8_t *buf);
int dbf_write(dbf_file *f, uint32_t rec, const uint8_t *buf);
int dbf_append(dbf_file *f);
int dbf_field_index(dbf_file *f, const char *name);
int dbf_is_deleted(dbf_file *f, uint32_t rec);

/* ace_table.c */
ace_obj *ace_table(intptr_t h);                 /* a table or cursor; an index handle gives its table */
ace_obj *ace_table_order(intptr_t h, ace_obj **ix);   /* the table, and the index when h is one */
int ace_visible(ace_obj *t, uint32_t rec);
int ace_visible_opt(ace_obj *t, uint32_t rec, int filters);
void ace_go_top(ace_obj *t, ace_obj *ix);
void ace_skip(ace_obj *t, ace_obj *ix, int32_t n);
int ace_new_table(intptr_t hConnect, dbf_file *f, const char *given, const char *alias, int readonly, intptr_t *phTable);

/* ace_index.c */
int ix_refresh(ace_obj *ix);
int ix_in_scope(ace_obj *ix, uint32_t pos);
int ix_add(intptr_t hTable, const char *tag, const char *expr, int options, intptr_t *phIndex);
void ix_load_tags(intptr_t hTable, const char *dbf_path);
void ix_close_all(ace_obj *t);

/* ace_field.c */
int ace_field_text(ace_obj *t, const uint8_t *rec, int fi, char *out, size_t outsz);
int ace_format_date(const char *yyyymmdd, char *out);
int ace_parse_date(const char *s, size_t n, char *ymd);

/* expr.c: xBase expressions evaluated against one record */
int expr_eval_bool(ace_obj *t, uint32_t recno, const uint8_t *rec, const char *expr, int *result);
int expr_eval_key(ace_obj *t, uint32_t recno, const uint8_t *rec, const char *expr, char *out, size_t outsz, int *len);
int expr_check(ace_obj *t, const char *expr, int want_bool);

#endif
