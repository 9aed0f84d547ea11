/*
 * Ties the SQLite community plugin's PluginLoader into MvvmCross plugin bootstrapping. The generic
 * base class does all the work, so the body is empty.
 */
using Android.App;
using Android.Content;
using Cirrious.CrossCore.IoC;
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Community.Plugins.Sqlite;

namespace GMAT.Android.Bootstrap
{
    public class SqlitePluginBootstrap
        : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
