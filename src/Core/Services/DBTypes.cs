/*
 * Database kinds as distinct single-bit values that can be OR-ed together; None is zero.
 */
namespace PrineVik.Core.Services
{
    public enum DBTypes
    {
        None = 0,
        MSSql = 1 << 0,
        PostGre = 1 << 1,
        Firebird = 1 << 2,
        MySql = 1 << 3,
        SQLite = 1 << 4,
        Oracle = 1 << 5,
        SqlServerCe = 1 << 6
    }
}
