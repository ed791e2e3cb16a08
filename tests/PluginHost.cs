/*
 * Loads the plug-in under test into a MEF container over its assembly, exports test discovery
 * catalog and manager objects into it, and runs every exported process service builder against one
 * shared service helper. BuildCatalog turns each exported catalog item into a model name and root
 * pair. Discover builds a fresh root for one model, records its controller and discovery bag in
 * the shared Discovery and Manager objects, then lets the resource change services registered for
 * the module's kind update it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using NationalInstruments.Core;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemManagement;

namespace NationalInstruments.Sync.SystemDesign.Tests
{
    /// <summary>
    /// Loads the plug-in the way the host does: MEF over the plug-in assembly, then its service builder.
    /// </summary>
    internal sealed class PluginHost
    {
        public PluginHost()
        {
            Container = new CompositionContainer(new AssemblyCatalog(Assembly.Load("NationalInstruments.Sync.SystemDesign.Plugin")));
            // Property initializers run before this body, so Discovery, Manager and Services
            // already exist when they are exported or handed to builders.
            Container.ComposeExportedValue<IDiscoveryCatalog>(Discovery);
            Container.ComposeExportedValue<IDiscoveryManager>(Manager);
            foreach (var builder in Container.GetExportedValues<IProcessServiceBuilder>())
            {
                builder.Build(Services);
            }
        }

        public CompositionContainer Container { get; }

        public DiscoveryCatalog Discovery { get; } = new DiscoveryCatalog();

        public DiscoveryManager Manager { get; } = new DiscoveryManager();

        public ProcessServiceBuilderHelper Services { get; } = new ProcessServiceBuilderHelper();

        /// <summary>
        /// Lazy: each enumeration builds every catalog item again into a new CatalogItemBuilder, so
        /// the roots it yields are new objects each time.
        /// </summary>
        public IEnumerable<(string Model, SystemModelContent Root)> BuildCatalog() =>
            Container.GetExports<ICatalogItemExport, IDictionary<string, object>>().Select(item =>
            {
                var builder = new CatalogItemBuilder();
                item.Value.Build(builder);
                return ((string)item.Metadata["ModelName"], builder.Root);
            });

        /// <summary>
        /// The module of the given model as discovered: its own matching discovery content, in a
        /// system with the given controller alias (none when null), updated from the given discovery
        /// bag by the registered resource change services.
        /// </summary>
        public SystemModelContent Discover(string model, string controllerAlias, PropertyBag bag)
        {
            // Single throws unless exactly one catalog item carries this model name.
            var module = BuildCatalog().Single(b => b.Model == model).Root;
            module.Name = model;
            module.Curator = new Curator(new CompositionHost(Container));
            module.MatchingDiscoveryContent = module;
            module.IsRootedInTree = true;
            if (controllerAlias != null)
            {
                var controller = new SystemModelContent { Name = controllerAlias };
                controller.SetValue(DiscoverySymbols.HardwareAlias, controllerAlias);
                // Keyed by the module instance, so the controller belongs to this call's fresh
                // root only.
                Discovery.Controllers[module] = controller;
            }
            // Stored before the services run, so they can look up the bag for this module through
            // the manager.
            Manager.ResourceData[module] = bag;
            foreach (var service in Services.GetServices<SystemApiResourceChangeService>(module.Kind))
            {
                service.UpdateContent(null, module, bag, new DiscoveryModificationContext());
            }
            return module;
        }
    }
}
