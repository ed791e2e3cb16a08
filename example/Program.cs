// Example host: plays the host application's part, composing the plug-in with MEF and running its jobs.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Resources;
using NationalInstruments.Core;
using NationalInstruments.MetaDiagram.Design;
using NationalInstruments.PlatformFramework;
using NationalInstruments.Pxi.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemManagement;

namespace NationalInstruments.Sync.SystemDesign.Example
{
    /// <summary>
    /// Console host that loads the plug-in assembly into a MEF container and prints what it
    /// exports. It then takes the catalog item whose model name matches the model option, attaches
    /// host-side discovery data built from the other options, and runs the plug-in's process
    /// services against it.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Tag id under which the driver's discovery reports test panel support.
        /// </summary>
        private static readonly AttributeTag SupportTestPanelTag = new AttributeTag(0x02006000, PropertyType.Boolean);

        /// <summary>
        /// Returns 2 when no model option is given, 1 when no catalog item carries that model name,
        /// and 0 after the services have run; other failures surface as exceptions.
        /// </summary>
        public static int Main(string[] args)
        {
            // Each argument splits at its first '=' only, so "visa=a=b" gives key visa and value
            // "a=b", and a bare "remote" gives an empty value. Keys are case-sensitive, and a
            // repeated key makes ToDictionary throw.
            var options = args.Select(a => a.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : string.Empty);
            if (!options.TryGetValue("model", out var model))
            {
                Console.Error.WriteLine("usage: model=\"NI PXIe-6674T\" [controller=PXI1] [visa=PXI1Slot2] [driver=Sync0] [testpanel=true] [remote=false] [max=installed]");
                return 2;
            }
            var plugin = Assembly.Load("NationalInstruments.Sync.SystemDesign.Plugin");
            // The catalog holds only the plug-in's own parts, so the two discovery services are
            // added below as ready-made values. The same instances are kept and filled in later,
            // which is how host data reaches any plug-in part that imports them.
            var container = new CompositionContainer(new AssemblyCatalog(plugin));
            var discoveryCatalog = new DiscoveryCatalog();
            var discoveryManager = new DiscoveryManager();
            container.ComposeExportedValue<IDiscoveryCatalog>(discoveryCatalog);
            container.ComposeExportedValue<IDiscoveryManager>(discoveryManager);

            PrintPlugin(container);
            var builds = BuildCatalog(container);
            PrintPalette(container, plugin);

            // Model names compare without regard to case, and the first match wins. When nothing
            // matches, FirstOrDefault yields the default tuple, whose Module is null, and that is
            // what the next check tests.
            var match = builds.FirstOrDefault(b => string.Equals((string)b.Metadata["ModelName"], model, StringComparison.OrdinalIgnoreCase));
            if (match.Module is null)
            {
                Console.WriteLine($"No catalog item matches the model \"{model}\".");
                return 1;
            }
            var module = match.Module;
            // The name is the option as typed, so "ni pxie-6674t" keeps its lower case even though
            // it matched a catalog entry written differently.
            module.Name = model;
            // The curator's host resolves exports from this same container.
            module.Curator = new Curator(new CompositionHost(container));
            // The module is its own discovery content, so commands that prefer discovery content
            // read values from this object.
            module.MatchingDiscoveryContent = module;
            module.IsRootedInTree = true;
            // Only the exact lower-case "true" turns this on; a missing option gives null and so
            // false.
            module.IsInRemoteSystem = options.GetValueOrDefault("remote") == "true";
            // This is a static setting, so it holds for the rest of the process, and only the
            // exact value "installed" sets it.
            NiMaxLauncherUtilities.IsInstalled = options.GetValueOrDefault("max") == "installed";
            if (options.TryGetValue("controller", out var alias))
            {
                var controller = new SystemModelContent { Name = alias };
                controller.SetValue(DiscoverySymbols.HardwareAlias, alias);
                discoveryCatalog.Controllers[module] = controller;
            }
            var bag = new PropertyBag();
            if (options.TryGetValue("visa", out var visa))
            {
                bag.AddItemName("ni-visa", visa);
            }
            if (options.TryGetValue("driver", out var driver))
            {
                bag.SetProperty(AttributeTag.DriverItemName0, driver);
            }
            if (options.TryGetValue("testpanel", out var testPanel))
            {
                // bool.Parse accepts true or false in any case, unlike the remote option, and
                // throws FormatException for anything else.
                bag.SetProperty(SupportTestPanelTag, bool.Parse(testPanel));
            }
            // The same bag is stored for the module in the discovery manager and also handed
            // straight to the resource change services.
            discoveryManager.ResourceData[module] = bag;
            RunServices(container, module, bag);
            return 0;
        }

        /// <summary>
        /// GetExportedValue throws when a contract has no export or more than one, so the plug-in
        /// must export exactly one schema, one kind and one symbols set.
        /// </summary>
        private static void PrintPlugin(CompositionContainer container)
        {
            var schema = container.GetExportedValue<NamespaceSchema>();
            Console.WriteLine("== Plug-in");
            Console.WriteLine($"Namespace: {schema.NamespaceName}");
            Console.WriteLine($"Feature set: {schema.FeatureSetName}");
            Console.WriteLine($"Version: {schema.Version}, oldest compatible: {schema.OldestCompatibleVersion}");
            Console.WriteLine($"Kind: {container.GetExportedValue<PxiModuleKind>().GetType().FullName}");
            var symbols = container.GetExportedValue<SymbolsExport>();
            // Every public static field of the symbols export's runtime type is read as a symbol;
            // a field of any other type makes the cast below throw.
            foreach (var field in symbols.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var symbol = (DynamicPropertySymbol)field.GetValue(null);
                Console.WriteLine($"Symbol {symbol.Name}: default {symbol.DefaultValue ?? "(none)"}{(symbol.IsPersistent ? "" : ", not persisted")}");
            }
        }

        /// <summary>
        /// Each catalog export builds into its own fresh builder, so roots never mix. The root it
        /// creates is kept with the export's MEF metadata, and Main later uses and changes that
        /// very object.
        /// </summary>
        private static List<(SystemModelContent Module, IDictionary<string, object> Metadata)> BuildCatalog(CompositionContainer container)
        {
            Console.WriteLine("== Catalog");
            var builds = new List<(SystemModelContent, IDictionary<string, object>)>();
            foreach (var item in container.GetExports<ICatalogItemExport, IDictionary<string, object>>())
            {
                var builder = new CatalogItemBuilder();
                item.Value.Build(builder);
                var root = builder.Root;
                var metadata = item.Metadata;
                // CatalogItemType, VendorName, ModelName, ProductId and ModuleConnectorType
                // metadata are required here, while SupportedPlatforms is optional. ProductId
                // prints in lower-case hex, so 255 shows as 0xff.
                Console.WriteLine($"{((Type)metadata["CatalogItemType"]).Name}: {metadata["VendorName"]} {metadata["ModelName"]} (product 0x{metadata["ProductId"]:x}), "
                    + $"module connector {((Type)metadata["ModuleConnectorType"]).Name}, platforms {(metadata.TryGetValue("SupportedPlatforms", out var platforms) ? platforms : "(none)")}");
                Console.WriteLine($"  kind {root.Kind.LocalName}, alias {root.AliasName}, catalog item {root.CatalogItemName}, "
                    + $"connector {string.Join(", ", root.Connectors.Select(c => $"{c.Name} -> {c.ConnectorCatalogItemName.LocalName}"))}");
                Console.WriteLine($"  values: {string.Join(", ", root.Values.Select(v => $"{v.Key.Name.LocalName}={v.Value}"))}");
                builds.Add((root, metadata));
            }
            return builds;
        }

        private static void PrintPalette(CompositionContainer container, Assembly plugin)
        {
            Console.WriteLine("== Palette");
            var resourceNames = plugin.GetManifestResourceNames();
            // Exactly one manifest resource may end in LocalizedStrings.resources, or Single
            // throws. Removing ".resources" turns A.B.LocalizedStrings.resources into the base
            // name A.B.LocalizedStrings, which is what ResourceManager expects.
            var strings = new ResourceManager(resourceNames.Single(n => n.EndsWith("LocalizedStrings.resources")).Replace(".resources", ""), plugin);
            foreach (var info in container.GetExports<DisplayInfoExport, IDictionary<string, object>>().OrderBy(i => (double)i.Metadata["Weight"]))
            {
                var metadata = info.Metadata;
                // Icons count as found only if all five paths, cut after "component/", equal a
                // manifest resource name; a path ending in component/Resources/a.png must match
                // Resources/a.png exactly.
                var icons = new[] { "SmallIconPath", "LargeIconPath", "IconViewIconPath", "PaletteIconPath", "PartsViewIconPath" }
                    .Select(key => (string)metadata[key])
                    .All(path => resourceNames.Contains(path.Substring(path.IndexOf("component/") + "component/".Length)));
                // GetString returns null for an unknown key, which prints as (missing name).
                Console.WriteLine($"{metadata["Weight"]}: {strings.GetString((string)metadata["DisplayNameResourceKey"]) ?? "(missing name)"} "
                    + $"in {info.Value.PaletteCategory.Name} for {((Type)metadata["CatalogItemType"]).Name}, icons {(icons ? "found" : "missing")}");
            }
        }

        private static void RunServices(CompositionContainer container, SystemModelContent module, PropertyBag bag)
        {
            Console.WriteLine($"== Services for {module.Name}");
            // One helper collects the registrations from every service builder export, and the
            // queries below pick services by the module's kind.
            var helper = new ProcessServiceBuilderHelper();
            foreach (var builder in container.GetExportedValues<IProcessServiceBuilder>())
            {
                builder.Build(helper);
            }
            // Help services are looked up by the pair of module kind and process kind, so a
            // service registered for the module kind alone is not returned here.
            foreach (var help in helper.GetServices<IContextHelpProcessService>(module.Kind, ProcessKind.Name))
            {
                Console.WriteLine($"Help key: {help.GetHelpKey(module)}");
            }
            foreach (var software in helper.GetServices<RequiredSoftwareService>(module.Kind))
            {
                foreach (var platform in Enum.GetValues<PlatformSupportType>())
                {
                    var packages = software.GetRequiredPackages(platform).Select(p => $"{p.PackageName} ({p.DisplayName}) {(p.IsRequired ? "required" : "optional")}, minimum {p.MinimumRequiredVersion}");
                    Console.WriteLine($"Software for {platform}: {string.Join("; ", packages)}");
                }
            }
            foreach (var service in helper.GetServices<SystemApiResourceChangeService>(module.Kind))
            {
                // The first argument is null and the modification context is fresh; whatever the
                // service writes into the module shows in the content line printed after this
                // loop.
                service.UpdateContent(null, module, bag, new DiscoveryModificationContext());
                // The query is lazy, so SupportsDeployment runs again for Any and for Join.
                var deployable = Enum.GetValues<ResourceChangeMode>().Where(service.SupportsDeployment);
                Console.WriteLine($"{service.GetType().Name} ran; deployment modes: {(deployable.Any() ? string.Join(", ", deployable) : "none")}");
            }
            Console.WriteLine($"Content after discovery: {string.Join(", ", module.Values.Select(v => $"{v.Key.Name.LocalName}={v.Value}"))}");
            foreach (var commands in helper.GetServices<CommandContentService>(module.Kind))
            {
                var context = new CommandPresentationContext(module);
                commands.CreateConfigurationPaneCommandContent(context, module);
                context.Lines.ForEach(line => Console.WriteLine("| " + line));
                // Only commands with an action can launch anything; plain text entries have none.
                var launchers = context.Commands.OfType<Command>().Where(c => c.Action != null).ToList();
                if (launchers.Count == 0)
                {
                    Console.WriteLine("No command to launch in the pane.");
                }
                foreach (var command in launchers)
                {
                    // Disabled commands are reported and skipped before Execute, which would skip
                    // them too.
                    if (command.IsDisabled(module))
                    {
                        Console.WriteLine($"{command.LabelTitle}: disabled");
                        continue;
                    }
                    command.Execute(module, null);
                    // A command with a registry path is reported from the utility launcher's
                    // recorded values, and any other command from the configuration utility's.
                    // Both sets are static and keep the last recorded call, so they describe this
                    // command only if its action recorded one.
                    Console.WriteLine(command.RegistryPath != null
                        ? $"{command.LabelTitle}: launched {UtilityLauncher.LastRegistryPath} with \"{UtilityLauncher.LastArguments}\""
                        : $"{command.LabelTitle}: launched the configuration utility with \"{NiMaxLauncherUtilities.LastArgument}\", time limit {NiMaxLauncherUtilities.LastTimeLimit}");
                }
            }
        }
    }
}
