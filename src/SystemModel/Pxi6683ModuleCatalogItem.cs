using NationalInstruments.Pxi.Design.Plugin.Resources;
using NationalInstruments.Pxi.SystemModel;
using NationalInstruments.Sync.SystemDesign.Resources;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;
using System.Xml.Linq;

namespace NationalInstruments.Sync.SystemDesign.SystemModel
{
    /// <summary>
    /// Defines model of the NI PXI-6683 system catalog item.
    /// </summary>
    [ExportItemToCatalog(typeof(Pxi6683ModuleCatalogItem))]
    [WithHardwareIdentifierMetadata("National Instruments", SyncCatalogConstants.NiPxi6683DiscoveryName, VendorId.NationalInstruments, 0x10d3, SyncCatalogConstants.Pxi6683Id)]
    [WithModuleMetadata(typeof(PxiPeripheralConnectorCatalogItem))]
    [WithPlatformSupportMetadata(PlatformSupportType.WindowsPc | PlatformSupportType.LinuxRt64)]
    public class Pxi6683ModuleCatalogItem : ICatalogItemExport<SyncModuleKind>
    {
        /// <summary>
        /// Name of the PXI-6683 system catalog item.
        /// </summary>
        public static readonly XName Name = XName.Get("Pxi6683", SyncSystemModelNamespaceSchema.ParsableNamespaceName);
        /// <summary>
        /// LocalName must match the local part of Name so the built item and its catalog name
        /// agree.
        /// </summary>
        private const string LocalName = "Pxi6683";

        /// <summary>
        /// Builds the system model for the catalog item.
        /// </summary>
        /// <param name="builder">The instance populating the builder.</param>
        public void Build(ICatalogItemBuilder builder)
        {
            // A PXI-1 slot connector, matching the peripheral connector metadata; this model also
            // lists Linux RT as a platform.
            var process = SyncModuleBuilderUtilities.Build(builder, LocalName, 
                LocalizedStrings.NIPxi6683, new Pxi1SlotConnectorInfo());
            // Set after the shared build so the configuration launcher appears in the pane; the
            // symbol defaults to false for other models.
            builder.SetValue(process, SyncSymbols.SupportsConfiguration, true);
        }
    }
}
