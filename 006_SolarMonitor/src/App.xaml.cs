/*
 * Boots the Prism application: start-up refuses a second running instance, points the
 * "|DataDirectory|" token at the executable's folder, registers the shared services and resolves
 * the shell window. Once the shell exists, OnInitialized takes the unit of work and logger from
 * the container, sends unhandled dispatcher and app-domain exceptions to the logger, and rebuilds
 * the application's merged resource dictionaries from the stored UsedResource rows. On exit the
 * rows are rewritten to match the dictionaries merged at that moment, then saved and disposed, so
 * the next start loads the same set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Domin.Abstract;
using Domin.Concrete;
using Domin.Entities;
using Infrastructure.Abstract;
using Infrastructure.Concrete;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Unity;
using Services.Abstract;
using Services.Concrete;

namespace SolarMonitor
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Assigned in OnInitialized and null before it, which is why OnExit tests it when start-up
        /// ended early.
        /// </summary>
        private UnitOfWork _uw;
        private ILogger _logger;

        protected override void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
            base.ConfigureModuleCatalog(moduleCatalog);
        }

        /// <summary>
        /// Singletons throughout: the callers share the database context, the current user, the
        /// converter's trigger and the port service's readers.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<UnitOfWork>();
            containerRegistry.RegisterSingleton<ILogger, Logger>();
            containerRegistry.RegisterSingleton<IModbusDataHandler, ModbusDataHandler>();
            containerRegistry.RegisterSingleton<IPortCommService, PortCommService>();
            containerRegistry.RegisterSingleton<IUserStore, UserStore>();
            containerRegistry.RegisterSingleton<IModelConverter, ModelConverter>();
            containerRegistry.RegisterSingleton<IExtractor, Extractor>();
            containerRegistry.RegisterSingleton<ISpecificExport, SpecificExporter>();
        }

        protected override Window CreateShell()
        {
            return Container.Resolve<ShellView>();
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            _uw = Container.Resolve<UnitOfWork>();
            _logger = Container.Resolve<ILogger>();
            Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            GetDataBaseThemeSetToApp();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; anything else is not logged.
            Exception exception = e.ExceptionObject as Exception;
            if (exception != null)
            {
                _logger.Fatal(exception);
            }
        }

        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            _logger.Fatal(e.Exception);
            // Marking the exception handled keeps the dispatcher running instead of letting the
            // process terminate.
            e.Handled = true;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                // The count includes the current process, so more than one means another instance
                // of the same executable name is already open.
                if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
                {
                    MessageBox.Show("Application is already running.");
                    Current.Shutdown();
                    return;
                }
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                // Set before base.OnStartup, whose CreateShell makes the first database query, so
                // "|DataDirectory|" in the connection string resolves to the executable's folder.
                AppDomain.CurrentDomain.SetData("DataDirectory", baseDirectory);
                base.OnStartup(e);
            }
            catch (Exception ex)
            {
                // _logger is assigned in OnInitialized, so it is still null when start-up fails earlier.
                _logger?.Info(ex.Message);
                _logger?.Info(ex.StackTrace);
                MessageBox.Show(ex.Message);
                Current.Shutdown();
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            if (_uw != null)
            {
                UpdateDatabaseWithUsedResources();
            }
            // Save follows the reconciliation so its updates, deletions and creations are
            // committed before the context is disposed.
            _uw?.Save();
            _uw?.Dispose();
            base.OnExit(e);
        }

        /// <summary>
        /// Reuses rows whose URI is no longer merged instead of deleting and recreating them.
        /// Example: rows A, B, C and current URIs B, D: B is kept, the queue holds D, A is renamed
        /// to D, C is deleted because the queue is then empty, and nothing remains to create.
        /// </summary>
        private void UpdateDatabaseWithUsedResources()
        {
            List<string> currentResources = Infrastructure.Helper.GetResourcUri(Current.Resources.MergedDictionaries).Distinct().ToList();
            List<UsedResource> staleResources = _uw.UsedResourceRepository.Retrieve(s => !currentResources.Contains(s.Uri), null, null).ToList();
            List<UsedResource> keptResources = _uw.UsedResourceRepository.Retrieve(s => currentResources.Contains(s.Uri), null, null).ToList();
            // Duplicates were removed above, so each new URI is queued once.
            Queue<string> newUris = new Queue<string>(currentResources.Except(keptResources.Select(s => s.Uri)).ToList());

            foreach (UsedResource resource in staleResources)
            {
                if (newUris.Any())
                {
                    resource.Uri = newUris.Dequeue();
                    _uw.UsedResourceRepository.Update(resource);
                }
                else
                {
                    _uw.UsedResourceRepository.Delete((int)resource.Id);
                }
            }

            // Only reached with items when there are more new URIs than stale rows; each leftover
            // gets a fresh row.
            while (newUris.Any())
            {
                UsedResource resource = new UsedResource { Uri = newUris.Dequeue() };
                _uw.UsedResourceRepository.Create(resource);
            }
        }

        private void GetDataBaseThemeSetToApp()
        {
            List<UsedResource> resources = _uw.UsedResourceRepository.Retrieve(null, null, null).ToList();
            // The converted dictionaries are nested in one parent, so the application ends up with
            // a single merged entry whose order follows the retrieved rows.
            ResourceDictionary dictionary = new ResourceDictionary();
            foreach (UsedResource resource in resources)
            {
                dictionary.MergedDictionaries.Add(Infrastructure.Helper.ConvertStringToResourceDictionary(resource.Uri));
            }
            // Any dictionaries already merged are discarded, leaving the stored rows as the only
            // source of these resources.
            Current.Resources.MergedDictionaries.Clear();
            Current.Resources.MergedDictionaries.Add(dictionary);
        }
    }
}
