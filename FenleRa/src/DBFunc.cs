/*
 * Wraps DAO database and recordset calls so that any failure becomes null, or false when closing,
 * instead of an exception, and callers test for that. The close methods clear the caller's
 * variable through ref, so closing twice or closing null does nothing.
 */
using System.IO;
using DAO;

namespace TVDccl
{
    /// <summary>
    /// Opens, creates and closes DAO databases and recordsets. A failure gives null, or false
    /// when closing.
    /// </summary>
    public static class DBFunc
    {
        public static Database GetDB(string strPath, int iMode = 0)
        {
            try
            {
                return File.Exists(strPath) ? new DBEngine().OpenDatabase(strPath) : null;
            }
            catch
            {
                return null;
            }
        }

        public static Database CreateDB(string strPath)
        {
            try
            {
                // dbLangJapanese
                return new DBEngine().CreateDatabase(strPath, ";LANGID=0x0411;CP=932;COUNTRY=0");
            }
            catch
            {
                return null;
            }
        }

        public static Recordset GetRecordset(ref Database db, string strSQL)
        {
            try
            {
                // db must be open; with a null db the exception is caught inside the try and the
                // result is null.
                return db.OpenRecordset(strSQL);
            }
            catch
            {
                return null;
            }
        }

        public static bool CloseRecordset(ref Recordset rs)
        {
            try
            {
                // If Close throws, the method returns false and rs is left set, because the
                // assignment to null is skipped.
                rs?.Close();
                rs = null;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool CloseDB(ref Database db)
        {
            try
            {
                db?.Close();
                db = null;
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
