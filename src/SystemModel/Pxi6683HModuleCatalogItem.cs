using NationalInstruments.Pxi.Design.Plugin.Resources;
using NationalInstruments.Pxi.SystemModel;
using NationalInstruments.Sync.SystemDesign.Resources;
using NationalInstruments.SourceModel;
using System.Xml.Linq;

namespace NationalInstruments.Sync.SystemDesign.SystemModel
{
    /// <summary>
    /// Defines model of the NI PXI-6683H system catalog item.
    /// </summary>
    [ExportItemToCatalog(typeof(Pxi6683HModuleCatalogItem))]
    [WithHardwareIdentifierMetadata("National Instruments", SyncCatalogConstants.NiPxi6683HDiscoveryName, VendorId.NationalInstruments, 0x10d3, SyncCatalogConstants.Pxi6683HId)]
    [WithModuleMetadata(typeof(PxiHybridConnectorCatalogItem))]
    public class Pxi6683HModuleCatalogItem : ICatalogItemExport<SyncModuleKind>
    {
        /// <summary>
        /// Name of the PXI-6683H system catalog item.
        /// </summary>
        public static readonly XName Name = XName.Get("Pxi6683H", SyncSystemModelNamespaceSchema.ParsableNamespaceName);
        /// <summary>
        /// LocalName must match the local part of Name, including the trailing H.
        /// </summary>
        private const string LocalName = "Pxi6683H";

        /// <summary>
        /// Builds the system model for the catalog item.
        /// </summary>
        /// <param name="builder">The instance populating the builder.</param>
        public void Build(ICatalogItemBuilder builder)
        {
            // Same PXI-1 slot connector as the 6683, although the class metadata names the hybrid
            // connector.
            var process = SyncModuleBuilderUtilities.Build(builder, LocalName, LocalizedStrings.NIPxi6683H, new Pxi1SlotConnectorInfo());
            // Enables the configuration launcher for this model; without it the symbol stays at
            // its false default.
            builder.SetValue(process, SyncSymbols.SupportsConfiguration, true);
        }
    }
}
