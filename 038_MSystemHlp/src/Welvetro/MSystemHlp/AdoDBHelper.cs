using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp
{
    /// <summary>ADO.NET tables kept in binary files (the table with its schema, binary remoting format).</summary>
    public static class AdoDBHelper
    {
        public static DataColumn CreateColumn(string name, Type type, object defaultValue)
        {
            var column = new DataColumn(name, type);
            column.DefaultValue = defaultValue;
            column.AllowDBNull = true;
            return column;
        }

        /// <summary>Reads dir\file into table; ERROR_FILE_NOT_FOUND when there is no file, ERROR_INVALID_DATA when it holds no table.</summary>
        public static SystemErrorCodes LoadBinIntoDataTable(string dir, string file, ref DataTable table)
        {
            string path = Path.Combine(dir ?? string.Empty, file);
            if (!File.Exists(path)) return SystemErrorCodes.ERROR_FILE_NOT_FOUND;
            try
            {
                using (FileStream fs = File.OpenRead(path))
                {
                    var loaded = new BinaryFormatter().Deserialize(fs) as DataTable;
                    if (loaded == null) return (SystemErrorCodes)SysCall.ERROR_INVALID_DATA;
                    table = loaded;
                    return SystemErrorCodes.ERROR_SUCCESS;
                }
            }
            catch (UnauthorizedAccessException)
            {
                return SystemErrorCodes.ERROR_ACCESS_DENIED;
            }
            catch (Exception)
            {
                return (SystemErrorCodes)SysCall.ERROR_INVALID_DATA;
            }
        }

        /// <summary>Writes table to dir\file (the folder is created when missing).</summary>
        public static SystemErrorCodes SaveDataTableToBin(string dir, string file, DataTable table)
        {
            if (table == null) return SystemErrorCodes.ERROR_INVALID_PARAMETER;
            try
            {
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                // A table in a data set takes the set's format (a different one on the table throws).
                if (table.DataSet != null)
                    table.DataSet.RemotingFormat = SerializationFormat.Binary;
                else
                    table.RemotingFormat = SerializationFormat.Binary;
                using (FileStream fs = File.Create(Path.Combine(dir ?? string.Empty, file)))
                {
                    new BinaryFormatter().Serialize(fs, table);
                }
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            catch (UnauthorizedAccessException)
            {
                return SystemErrorCodes.ERROR_ACCESS_DENIED;
            }
            catch (Exception)
            {
                return SystemErrorCodes.ERROR_GEN_FAILURE;
            }
        }
    }
}
