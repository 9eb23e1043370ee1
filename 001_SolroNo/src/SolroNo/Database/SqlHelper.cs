using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SolroNo.Forms;

namespace SolroNo.Database {
    /// <summary>
    /// Static helpers over cons.db in the executable's folder. Each call opens its own connection.
    /// </summary>
    class SqlHelper {
        /// <summary>
        /// {0} becomes the executable's directory.
        /// </summary>
        private const string ConnectionString = @"Data Source = {0}/cons.db";

        /// <summary>
        /// Returns points keyed by page, in read order. The dictionary is empty when the file has
        /// no rows.
        /// </summary>
        public static Dictionary<int, List<Point>> GetSignatureLocationsByFileName(string fileName) {
            var args = new Dictionary<string, object>() {
                {"@fileName", fileName}
            };
            var data = ExecuteReader("SELECT PageId, CoordX, CoordY FROM Signature WHERE FileName = @fileName", args);
            var ret = new Dictionary<int, List<Point>>();
            if(data?.Rows != null) {
                foreach(DataRow row in data.Rows) {
                    var key = Convert.ToInt32(row["PageId"]);
                    var coordX = Convert.ToInt32(row["CoordX"]);
                    var coordY = Convert.ToInt32(row["CoordY"]);
                    // The first row for a page creates its list.
                    if(!ret.Keys.Contains(key)) {
                        ret.Add(key, new List<Point>());
                    }
                    ret[key].Add(new Point(coordX, coordY));
                }
            }
            return ret;
        }

        /// <summary>
        /// Replaces every row for the file: one delete, then one insert per location. Each
        /// statement opens its own connection, so a failure part way leaves only the rows written
        /// so far.
        /// </summary>
        public static void SaveSignatureLocations(string fileName, List<PdfPreviewForm.SignatureLocationInfo> signatureLocations) {
            ExecuteNonQuery("DELETE FROM Signature WHERE FileName = @fileName", new Dictionary<string, object>() { { "@fileName", fileName } });
            foreach(PdfPreviewForm.SignatureLocationInfo loc in signatureLocations) {
                var args = new Dictionary<string, object>() { 
                    { "@fileName", fileName },
                    { "@pageId", loc.PageIndex },
                    { "@coordX", loc.Left },
                    { "@coordY", loc.Top },
                };
                ExecuteNonQuery("INSERT INTO Signature (FileName, PageId, CoordX, CoordY) VALUES (@fileName, @pageId, @coordX, @coordY)", args);
            }
        }

        public static void SetBackupPath(string path) {
            var args = new Dictionary<string, object>() {
                {"@key", "Backup"},
                {"@value", path}
            };
            try {
                // This overwrites the value only when key is a unique or primary key column.
                ExecuteNonQuery("INSERT OR REPLACE INTO Config(key,value) VALUES (@key,  @value)", args);
            } catch(Exception e) {

                // Any failure is rethrown as SQLiteException carrying only the message.
                throw new SQLiteException(e.Message);
            }
        }

        public static String GetBackupPath() {
            var args = new Dictionary<string, object>() {
                {"@key", "Backup"}
            };
            DataTable config;
            try {
                config = ExecuteReader("SELECT * FROM Config WHERE key = @key LIMIT 1", args);
            } catch(Exception e) {
                throw new SQLiteException(e.Message);
            }

            // Stays null when no Backup row exists.
            string ret = null;
            if(config?.Rows != null && config.Rows.Count > 0) {
                ret = Convert.ToString(config.Rows[0]["value"]);
            }

            return ret;
        }

        private static string GetConnectionString() {
            return string.Format(ConnectionString, Path.GetDirectoryName(Application.ExecutablePath));
        }

        private static void ExecuteNonQuery(string query, Dictionary<string, object> args = null) {
            using(var dbConnection = new SQLiteConnection(GetConnectionString())) {
                dbConnection.Open();

                // SQLite enforces foreign keys per connection, so this runs on each new
                // connection. Only the write path does it.
                using(SQLiteCommand foreignKeyCommand = new SQLiteCommand("PRAGMA foreign_keys=on;", dbConnection)) {
                    foreignKeyCommand.ExecuteNonQuery();
                }

                using(SQLiteCommand command = new SQLiteCommand(query, dbConnection)) {
                    if(args != null)
                        foreach(KeyValuePair<string, object> arg in args) {
                            command.Parameters.AddWithValue(arg.Key, arg.Value);
                        }
                    command.ExecuteNonQuery();
                }
                dbConnection.Close();
            }
        }

        private static DataTable ExecuteReader(string query, Dictionary<string, object> args = null) {
            var data = new DataTable();
            using(var dbConnection = new SQLiteConnection(GetConnectionString())) {
                using(SQLiteCommand command = new SQLiteCommand(query, dbConnection)) {
                    if(args != null) {
                        foreach(KeyValuePair<string, object> arg in args) {
                            command.Parameters.AddWithValue(arg.Key, arg.Value);
                        }
                    }
                    // Fill opens and closes the connection itself.
                    var adapter = new SQLiteDataAdapter(command);
                    adapter.Fill(data);
                }
            }
            return data;
        }
    }
}
