/*
 * Maps Explorer interfaces to concrete types in the Unity container held by the supplied
 * ApplicationServices. RegisterAll runs discovery registration first and UI registration second.
 * Mappings given a ContainerControlledLifetimeManager resolve to one shared instance per
 * container. The rest get a new object on each resolve. The services object's Container must exist
 * before any Register method is called.
 */
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs.DriverUpdate;
using Unity; using Unity.Lifetime;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Registers Explorer UI components and dependencies with IoC.
    /// </summary>
    public class RegisterSystemComponents
    {
        /// <summary>
        /// Supplies the container that every Register method writes into.
        /// </summary>
        ApplicationServices m_services;

        public RegisterSystemComponents(ApplicationServices services)
        {
            m_services = services;
        }
        /// <summary>
        /// Registers standard IoC components with IOC container
        /// </summary>
        public void RegisterAll()
        {
            RegisterStandardDiscoveryServices();
            RegisterStandardUIComponents();
        }
        /// <summary>
        /// Registers standard resource discovery objects
        /// </summary>
        public void RegisterStandardDiscoveryServices()
        {
            // A ContainerControlledLifetimeManager makes the container create the config manager
            // once and hand that same instance to every later resolve.
            m_services.Container.RegisterType<IConfigDataManager, ConfigDataManagerRegistry>(new ContainerControlledLifetimeManager());
            m_services.Container.RegisterType<IConfigAgentDiscovery, ConfigAgentDiscoveryIntfcfg>(new ContainerControlledLifetimeManager());
            // With no lifetime manager, Unity's default builds a fresh PXI discovery object on
            // each resolve.
            m_services.Container.RegisterType<IDiscoverPxiResources, DiscoverPxiResources>(); 
            m_services.Container.RegisterType<IFrameworkInstallations, FrameworkInstallations>(); 
        }

        /// <summary>
        /// Registers standard UI objects
        /// </summary>
        public void RegisterStandardUIComponents()
        {
            // The controller, context view and explorer view are shared singletons, so all
            // consumers see one UI state.
            m_services.Container.RegisterType<IContextController, IocContextController>(new ContainerControlledLifetimeManager());
            m_services.Container.RegisterType<IContextView, IocContextView>(new ContainerControlledLifetimeManager()); 
            m_services.Container.RegisterType<IInstrumentExplorerView, InstrumentExplorerView>(new ContainerControlledLifetimeManager());
            // The dialogs are transient, so each resolve yields a new dialog instance rather than
            // reusing a closed one.
            m_services.Container.RegisterType<IDriverUpdateDialog, DriverUpdateDialog>(); 
            m_services.Container.RegisterType<IIolsVersionUpdateDialog, IolsVersionUpdateDialog>(); 
        }

    }
}
