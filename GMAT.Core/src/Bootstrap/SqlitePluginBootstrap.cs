/*
 * Makes MvvmCross load the community SQLite plugin at startup by naming its PluginLoader.
 */
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.ViewModels;

namespace GMAT.Core.Bootstrap
{
	public class SqlitePluginBootstrap
		: MvxPluginBootstrapAction<Cirrious.MvvmCross.Community.Plugins.Sqlite.PluginLoader>
	{
	}
}
