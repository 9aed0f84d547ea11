// Replacement for the MvvmCross community SQLite plugin (Cirrious.MvvmCross.Community.Plugins.Sqlite)
// and for SQLiteNetExtensions, neither of which a registry serves. The work is handed to
// sqlite-net-pcl: one connection per database file in the data folder, shared by every thread.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Community.Plugins.Sqlite;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace Cirrious.MvvmCross.Community.Plugins.Sqlite
{
    // sqlite-net knows PrimaryKey and AutoIncrement only by its own types, so a property named Id
    // is made the auto-increment key through CreateFlags; Ignore and Indexed are honoured as
    // subclasses.
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute
    {
    }

    public class IndexedAttribute : SQLite.IndexedAttribute
    {
    }

    public class IgnoreAttribute : SQLite.IgnoreAttribute
    {
    }

    public interface ISQLiteConnectionFactory
    {
        ISQLiteConnection Create(string address);
    }

    public interface ISQLiteConnection
    {
        int CreateTable<T>();
        int DropTable<T>();
        void RunInTransaction(Action action);
        int Insert(object obj);
        int InsertAll(IEnumerable objects);
        int Update(object obj);
        int UpdateAll(IEnumerable objects);
        int Execute(string query, params object[] args);
        int Delete(object objectToDelete);
        TableQuery<T> Table<T>() where T : new();
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
            Mvx.RegisterSingleton<ISQLiteConnectionFactory>(new SQLiteConnectionFactory());
        }
    }

    /// <summary>Opens the file in the data folder: the home folder, which on Android is the app's own.</summary>
    public class SQLiteConnectionFactory : ISQLiteConnectionFactory
    {
        public ISQLiteConnection Create(string address)
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            Directory.CreateDirectory(folder);
            return new SQLiteConnectionWrapper(new SQLiteConnection(Path.Combine(folder, address)));
        }
    }

    /// <summary>Every call holds the connection's lock, so threads don't interleave transactions.</summary>
    public class SQLiteConnectionWrapper : ISQLiteConnection
    {
        private const CreateFlags Flags = CreateFlags.ImplicitPK | CreateFlags.AutoIncPK;

        public SQLiteConnectionWrapper(SQLiteConnection connection)
        {
            Connection = connection;
        }

        public SQLiteConnection Connection { get; private set; }

        private T Locked<T>(Func<SQLiteConnection, T> call)
        {
            lock (Connection) return call(Connection);
        }

        public int CreateTable<T>() { return Locked(c => (int)c.CreateTable<T>(Flags)); }
        public int DropTable<T>() { return Locked(c => c.DropTable<T>()); }
        public void RunInTransaction(Action action) { Locked(c => { c.RunInTransaction(action); return 0; }); }
        public int Insert(object obj) { return Locked(c => c.Insert(obj)); }
        public int InsertAll(IEnumerable objects) { return Locked(c => c.InsertAll(objects)); }
        public int Update(object obj) { return Locked(c => c.Update(obj)); }
        public int UpdateAll(IEnumerable objects) { return Locked(c => c.UpdateAll(objects)); }
        public int Execute(string query, params object[] args) { return Locked(c => c.Execute(query, args)); }
        public int Delete(object objectToDelete) { return Locked(c => c.Delete(objectToDelete)); }
        public TableQuery<T> Table<T>() where T : new() { return Locked(c => c.Table<T>()); }
    }
}

namespace SQLiteNetExtensions.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ForeignKeyAttribute : Attribute
    {
        public ForeignKeyAttribute(Type foreignType)
        {
            ForeignType = foreignType;
        }

        public Type ForeignType { get; private set; }
    }

    /// <summary>A list of child rows, not a column.</summary>
    public class OneToManyAttribute : SQLite.IgnoreAttribute
    {
    }
}

namespace SQLiteNetExtensions.Extensions
{
    public static class ReadOperations
    {
        /// <summary>
        /// Fills each [OneToMany] list of the element with the rows whose [ForeignKey] to the
        /// element's type holds the element's primary key.
        /// </summary>
        public static void GetChildren<T>(this Cirrious.MvvmCross.Community.Plugins.Sqlite.ISQLiteConnection conn, T element)
        {
            var connection = ((SQLiteConnectionWrapper)conn).Connection;
            var key = connection.GetMapping(typeof(T)).PK.GetValue(element);
            foreach (var property in typeof(T).GetProperties().Where(p => p.IsDefined(typeof(OneToManyAttribute), true)))
            {
                var childType = property.PropertyType.GetGenericArguments()[0];
                var foreignKey = childType.GetProperties().Single(p => p.GetCustomAttributes(typeof(ForeignKeyAttribute), true).Cast<ForeignKeyAttribute>().Any(a => a.ForeignType == typeof(T)));
                var childMapping = connection.GetMapping(childType);
                var query = string.Format("select * from \"{0}\" where \"{1}\" = ?", childMapping.TableName, childMapping.FindColumnWithPropertyName(foreignKey.Name).Name);
                var list = (IList)Activator.CreateInstance(property.PropertyType);
                lock (connection)
                    foreach (var child in connection.Query(childMapping, query, key))
                        list.Add(child);
                property.SetValue(element, list);
            }
        }
    }
}
