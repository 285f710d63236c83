/* Stand-in for SQLite.Interop.dll, shipped for x64 only: System.Data.SQLite's own calls that the example makes,
   over Debian's libsqlite3. Example.csproj builds it. */
#include <sqlite3.h>

/* Length -1: System.Data.SQLite finds the end itself. */
#define TEXT(name) const void *sqlite3_##name##_interop(sqlite3_stmt *stmt, int i, int *len) { *len = -1; return sqlite3_##name(stmt, i); }
TEXT(bind_parameter_name)
TEXT(column_name)
TEXT(column_decltype)
TEXT(column_text)

const char *sqlite3_errmsg_interop(sqlite3 *db, int *len)
{
    *len = -1;
    return sqlite3_errmsg(db);
}

int sqlite3_prepare_interop(sqlite3 *db, const char *sql, int bytes, sqlite3_stmt **stmt, const char **tail, int *remain)
{
    int rc = sqlite3_prepare_v2(db, sql, bytes, stmt, tail);
    *remain = bytes - (*tail - sql);
    return rc;
}

/* EF6 checks its writes with last_rows_affected(). */
static void last_rows_affected(sqlite3_context *context, int count, sqlite3_value **values)
{
    sqlite3_result_int(context, sqlite3_changes(sqlite3_context_db_handle(context)));
}

int sqlite3_open_interop(const char *file, const char *vfs, int flags, int extFuncs, sqlite3 **db)
{
    int rc = sqlite3_open_v2(file, db, flags, vfs);
    return rc ? rc : sqlite3_create_function(*db, "last_rows_affected", 0, SQLITE_UTF8, 0, last_rows_affected, 0, 0);
}
