/*
 * Registers every creatable type whose name ends in "Service" as a lazy singleton under its
 * interfaces, then loads the Plugin type after the base plugins; derived apps choose the first
 * page.
 */
using MvvmCross.IoC;
using MvvmCross.Plugin;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Selrerix.Hunt
{
    public abstract class App : MvxApplication
    {
        public override void Initialize()
        {
            CreatableTypes()
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();
        }

        public override void LoadPlugins(IMvxPluginManager pluginManager)
        {
            base.LoadPlugins(pluginManager);
            pluginManager.EnsurePluginLoaded<Plugin>(true);
        }
    }
}
