/*
 * Checks what composing the Sync plugin exports: the namespace schema, the module kind, the symbol
 * fields, the catalog items with the modules they build, and the display infos that place each
 * module in the palette. Each test makes its own PluginHost, and the display test also loads the
 * plugin assembly by name to read its manifest resources and localized strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using NationalInstruments.Pxi.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.Sync.SystemDesign.SystemModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;
using Xunit;

namespace NationalInstruments.Sync.SystemDesign.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// The XML namespace that the schema declares and that qualifies the module kind name.
        /// </summary>
        private const string Namespace = "http://www.ni.com/niSync.LabVIEW.Extensions/SystemModel";

        [Fact]
        public void ComposingThePluginYieldsItsSchemaKindAndSymbols()
        {
            var container = new PluginHost().Container;

            // The composed catalog holds fourteen parts, so adding or removing an export changes
            // this count.
            Assert.Equal(14, container.Catalog.Parts.Count());
            var schema = container.GetExportedValue<NamespaceSchema>();
            Assert.Equal(Namespace, schema.NamespaceName);
            Assert.Equal("Timing and Synchronization", schema.FeatureSetName);
            // The revision is 3 * 16384 = 49152.
            Assert.Equal(new Version(5, 2, 0, 3 * 16384), schema.Version);
            Assert.Equal(new Version(4, 5, 0, 0), schema.OldestCompatibleVersion);
            Assert.IsType<SyncModuleKind>(container.GetExportedValue<PxiModuleKind>());
            // Every public static field of the symbols export is cast to DynamicPropertySymbol, so
            // a field of another type throws here. The result maps each symbol's local name to its
            // default value, and it must hold exactly these three entries.
            var symbols = container.GetExportedValue<SymbolsExport>().GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(f => (DynamicPropertySymbol)f.GetValue(null))
                .ToDictionary(s => s.Name.LocalName, s => s.DefaultValue);
            Assert.Equal(new Dictionary<string, object> { ["Process.ResourceName"] = null, ["Sync_SupportsConfiguration"] = false, ["IsTestPanelSupported"] = false }, symbols);
        }

        [Fact]
        public void EveryCatalogItemBuildsItsModuleWithItsConnector()
        {
            // For each model name, this gives the catalog item name its root should carry, the
            // connector catalog item it gets, and whether it supports configuration; only the two
            // 6683 models do.
            var expected = new Dictionary<string, (string CatalogItem, XName Connector, bool SupportsConfiguration)>
            {
                ["NI PXIe-6672"] = ("Pxie6672", PxieTimingConnectorCatalogItem.Name, false),
                ["NI PXIe-6674"] = ("Pxie6674", PxiePeripheralConnectorCatalogItem.Name, false),
                ["NI PXIe-6674T"] = ("Pxie6674T", PxieTimingConnectorCatalogItem.Name, false),
                ["NI PXI-6683"] = ("Pxi6683", PxiPeripheralConnectorCatalogItem.Name, true),
                ["NI PXI-6683H"] = ("Pxi6683H", PxiPeripheralConnectorCatalogItem.Name, true),
            };

            var built = new PluginHost().BuildCatalog().ToList();

            // Comparing the sorted model names first makes a missing or extra model fail here
            // rather than as a missing key inside the loop.
            Assert.Equal(expected.Keys.OrderBy(k => k), built.Select(b => b.Model).OrderBy(k => k));
            foreach (var (model, root) in built)
            {
                var (catalogItem, connector, supportsConfiguration) = expected[model];
                // Every module shares one kind, one alias and the same reset and self-test modes,
                // whatever its model. The model name, catalog item, single connector and
                // configuration flag differ from model to model.
                Assert.Equal(KindName.Get("niSyncModule.niSyncModule", Namespace), root.Kind);
                Assert.Equal("TimingAndSync", root.AliasName);
                Assert.Equal(catalogItem, root.CatalogItemName);
                Assert.Equal(model, root.GetValue(Symbols.ModelName));
                Assert.Equal((int)ResetModes.InternalModule, root.GetValue(DiscoverySymbols.SupportedResetModes));
                Assert.Equal((int)SelfTestModes.InternalModule, root.GetValue(DiscoverySymbols.SupportedSelfTestModes));
                Assert.Equal(connector, Assert.Single(root.Connectors).ConnectorCatalogItemName);
                Assert.Equal(supportsConfiguration, root.CheckValueIsTrue(SyncSymbols.SupportsConfiguration));
            }
        }

        [Fact]
        public void DisplayInfosPlaceTheModulesInTheSynchronizationPaletteInWeightOrder()
        {
            var plugin = Assembly.Load("NationalInstruments.Sync.SystemDesign.Plugin");
            var resources = plugin.GetManifestResourceNames();
            var strings = new ResourceManager("NationalInstruments.Sync.SystemDesign.Resources.LocalizedStrings", plugin);

            // The Weight metadata is unboxed as double, so a weight stored as another type throws.
            // Sorting by it gives the palette order asserted below.
            var infos = new PluginHost().Container.GetExports<DisplayInfoExport, IDictionary<string, object>>()
                .OrderBy(i => (double)i.Metadata["Weight"]).ToList();

            // Each catalog item type name has ModuleCatalogItem removed before the comparison.
            Assert.Equal(new[] { "Pxie6672", "Pxie6674", "Pxie6674T", "Pxi6683", "Pxi6683H" },
                infos.Select(i => ((Type)i.Metadata["CatalogItemType"]).Name.Replace("ModuleCatalogItem", "")));
            // Display names come from looking up each resource key in the plugin's localized
            // strings, in the same weight order.
            Assert.Equal(new[] { "NI PXIe-6672", "NI PXIe-6674", "NI PXIe-6674T", "NI PXI-6683", "NI PXI-6683H" },
                infos.Select(i => strings.GetString((string)i.Metadata["DisplayNameResourceKey"])));
            Assert.All(infos, info =>
            {
                Assert.Equal(typeof(PxiSynchronizationPaletteCategory), info.Value.PaletteCategory);
                foreach (var key in new[] { "SmallIconPath", "LargeIconPath", "IconViewIconPath", "PaletteIconPath", "PartsViewIconPath" })
                {
                    // Only the part after component/ is looked up among the manifest resource
                    // names, so a path ending in component/Images/x.png must appear there as
                    // Images/x.png.
                    var path = (string)info.Metadata[key];
                    Assert.Contains(path.Substring(path.IndexOf("component/") + "component/".Length), resources);
                }
            });
        }
    }
}
