// Stand-in for DAO, Microsoft's Jet/Access database engine, which can't be had on this machine.
// It hands the work to SQLite through Mono.Data.Sqlite: a database file (.mdb) is a SQLite file.
// Only the members FenleRa calls are here, with what Jet does that the code relies on: COUNTER
// numbers rows 1, 2, 3... in insert order, names and text comparisons ignore case, integer
// columns read back as Int32.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace DAO
{
    public enum UpdateTypeEnum
    {
        dbUpdateRegular = 1
    }

    public class DBEngine
    {
        public Database OpenDatabase(string Name)
        {
            if (!File.Exists(Name))
                throw new FileNotFoundException(Name);
            return new Database(Name);
        }

        public Database CreateDatabase(string Name, string Locale)
        {
            // The Locale argument is ignored here, while DAO uses it to set how the new database
            // sorts and compares text.
            if (File.Exists(Name))
                throw new IOException(Name + " already exists");
            return new Database(Name);
        }
    }

    public class Database
    {
        private readonly SqliteConnection conn;

        internal Database(string Name)
        {
            // SQLite opens the file natively, so the Windows separators become this machine's.
            conn = new SqliteConnection("Data Source=" + Name.Replace('\\', '/'));
            conn.Open();
        }

        /// <summary>Runs a statement; Jet's column types in CREATE and ALTER become SQLite's.</summary>
        public void Execute(string Query, object Options = null)
        {
            if (Regex.IsMatch(Query, @"^\s*(CREATE|ALTER)\s", RegexOptions.IgnoreCase))
            {
                Query = Regex.Replace(Query, @"\bCOUNTER\b", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
                Query = Regex.Replace(Query, @"\bLONG\b", "INTEGER", RegexOptions.IgnoreCase);
                Query = Regex.Replace(Query, @"\bTEXT\b", "TEXT COLLATE NOCASE", RegexOptions.IgnoreCase);
            }
            // Options is ignored, so a flag such as dbFailOnError changes nothing in this stub,
            // while DAO uses it to raise an error and roll back a failed statement.
            using (SqliteCommand cmd = Command(Query))
                cmd.ExecuteNonQuery();
        }

        internal SqliteCommand Command(string Sql, params object[] Values)
        {
            SqliteCommand cmd = new SqliteCommand(Sql, conn);
            for (int i = 0; i < Values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, Values[i]);
            return cmd;
        }

        public Recordset OpenRecordset(string Name)
        {
            return new Recordset(this, Name);
        }

        public void Close()
        {
            conn.Dispose();
        }
    }

    /// <summary>
    /// The rows of a table, or of "SELECT * FROM table [WHERE ...]", read when it opens. Each row
    /// keeps its SQLite rowid first; AddNew / Edit and Update write through to the table.
    /// </summary>
    public class Recordset
    {
        private readonly Database db;
        private readonly string table;
        private readonly List<string> names = new List<string>();
        private readonly List<object[]> rows = new List<object[]>();
        private int pos;
        private object[] buffer;
        private bool adding;

        internal Recordset(Database Db, string Source)
        {
            db = Db;
            Match m = Regex.Match(Source, @"^\s*SELECT\s+\*\s+FROM\s+(\w+)(.*?);?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            table = m.Success ? m.Groups[1].Value : Source.Trim();
            using (SqliteCommand cmd = db.Command("SELECT rowid, * FROM " + table + (m.Success ? m.Groups[2].Value : "")))
            using (SqliteDataReader rd = cmd.ExecuteReader())
            {
                for (int i = 1; i < rd.FieldCount; i++)
                    names.Add(rd.GetName(i));
                while (rd.Read())
                    rows.Add(ReadRow(rd));
            }
            Fields = new Fields(this);
        }

        private static object[] ReadRow(SqliteDataReader rd)
        {
            object[] row = new object[rd.FieldCount];
            for (int i = 0; i < row.Length; i++)
            {
                object v = rd.GetValue(i);
                row[i] = v is long l && l >= int.MinValue && l <= int.MaxValue ? (int)l : v;
            }
            return row;
        }

        public Fields Fields { get; }
        /// <summary>
        /// All rows are read when the recordset opens, so this is always the full count, while a
        /// DAO dynaset counts only the rows reached until MoveLast.
        /// </summary>
        public int RecordCount { get { return rows.Count; } }
        public bool EOF { get { return pos >= rows.Count; } }
        public bool NoMatch { get; private set; }

        public void MoveFirst() { pos = 0; }
        public void MoveNext() { pos++; }

        public void FindFirst(string Criteria) { Find(Criteria, 0); }
        public void FindNext(string Criteria) { Find(Criteria, pos + 1); }

        /// <summary>Moves to the first row from start on that meets the criteria; else stays.</summary>
        private void Find(string Criteria, int start)
        {
            HashSet<long> hits = new HashSet<long>();
            using (SqliteCommand cmd = db.Command("SELECT rowid FROM " + table + " WHERE " + Criteria))
            using (SqliteDataReader rd = cmd.ExecuteReader())
                while (rd.Read())
                    hits.Add(rd.GetInt64(0));
            for (int i = start; i < rows.Count; i++)
            {
                if (hits.Contains(Convert.ToInt64(rows[i][0])))
                {
                    pos = i;
                    NoMatch = false;
                    return;
                }
            }
            NoMatch = true;
        }

        public void AddNew()
        {
            buffer = new object[names.Count + 1];
            for (int i = 0; i < buffer.Length; i++)
                buffer[i] = DBNull.Value;
            adding = true;
        }

        public void Edit()
        {
            buffer = (object[])rows[pos].Clone();
            adding = false;
        }

        public void Update(int UpdateType = (int)UpdateTypeEnum.dbUpdateRegular, bool Force = false)
        {
            // UpdateType and Force are ignored, so every call writes at once, unlike DAO, where
            // they govern batch updates and overwriting others' changes.
            List<string> cols = new List<string>();
            List<string> marks = new List<string>();
            List<object> values = new List<object>();
            for (int i = 1; i < buffer.Length; i++)
            {
                if (adding && buffer[i] == DBNull.Value)
                    continue;
                cols.Add(names[i - 1]);
                marks.Add("@p" + values.Count);
                values.Add(buffer[i]);
            }
            long rowid;
            if (adding)
            {
                string sql = cols.Count == 0 ? "INSERT INTO " + table + " DEFAULT VALUES"
                    : "INSERT INTO " + table + " (" + string.Join(", ", cols) + ") VALUES (" + string.Join(", ", marks) + ")";
                using (SqliteCommand cmd = db.Command(sql, values.ToArray()))
                    cmd.ExecuteNonQuery();
                using (SqliteCommand cmd = db.Command("SELECT last_insert_rowid()"))
                    rowid = Convert.ToInt64(cmd.ExecuteScalar());
            }
            else
            {
                rowid = Convert.ToInt64(buffer[0]);
                values.Add(rowid);
                string sets = string.Join(", ", cols.Select((c, i) => c + " = " + marks[i]));
                using (SqliteCommand cmd = db.Command("UPDATE " + table + " SET " + sets + " WHERE rowid = @p" + cols.Count, values.ToArray()))
                    cmd.ExecuteNonQuery();
            }
            // The row is read back, so it holds what the table stored (the COUNTER, numbers).
            using (SqliteCommand cmd = db.Command("SELECT rowid, * FROM " + table + " WHERE rowid = @p0", rowid))
            using (SqliteDataReader rd = cmd.ExecuteReader())
            {
                rd.Read();
                if (adding)
                    rows.Add(ReadRow(rd));
                else
                    rows[pos] = ReadRow(rd);
            }
            buffer = null;
        }

        /// <summary>Deletes the current row; MoveNext then goes on to the row after it.</summary>
        public void Delete()
        {
            using (SqliteCommand cmd = db.Command("DELETE FROM " + table + " WHERE rowid = @p0", rows[pos][0]))
                cmd.ExecuteNonQuery();
            rows.RemoveAt(pos--);
        }

        public void Close()
        {
            // This only drops the cached rows, so later calls fail in other ways or act on an
            // empty set, while DAO raises its own error for any use of a closed recordset.
            rows.Clear();
        }

        internal int Index(string Name)
        {
            int i = names.FindIndex(n => string.Equals(n, Name, StringComparison.OrdinalIgnoreCase));
            if (i < 0)
                throw new IndexOutOfRangeException("Item not found in this collection: " + Name);
            return i;
        }

        internal object this[int Index]
        {
            get { return (buffer ?? rows[pos])[Index + 1]; }
            // Setting a value without AddNew or Edit first throws NullReferenceException here,
            // while DAO raises its own update error.
            set { buffer[Index + 1] = value; }
        }
    }

    public class Fields
    {
        private readonly Recordset rs;

        internal Fields(Recordset Rs)
        {
            rs = Rs;
        }

        public Field this[string Name] { get { return new Field(rs, rs.Index(Name)); } }
        public Field this[int Index] { get { return new Field(rs, Index); } }
    }

    public class Field
    {
        private readonly Recordset rs;
        private readonly int index;

        internal Field(Recordset Rs, int Index)
        {
            rs = Rs;
            index = Index;
        }

        public dynamic Value
        {
            get { return rs[index]; }
            set { rs[index] = value; }
        }
    }
}
