using NationalInstruments.Pxi.SystemModel;
using NationalInstruments.Sync.SystemDesign.Resources;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;
using System.Xml.Linq;

namespace NationalInstruments.Sync.SystemDesign.SystemModel
{
    /// <summary>
    /// Defines model of the NI PXIe-6672 system catalog item.
    /// </summary>
    [ExportItemToCatalog(typeof(Pxie6672ModuleCatalogItem))]
    [WithHardwareIdentifierMetadata("National Instruments", SyncCatalogConstants.NiPxie6672DiscoveryName, VendorId.NationalInstruments, 0x10d3, SyncCatalogConstants.Pxie6672Id)]
    [WithModuleMetadata(typeof(PxieTimingConnectorCatalogItem))]
    [WithPlatformSupportMetadata(PlatformSupportType.WindowsPc)]
    public class Pxie6672ModuleCatalogItem : ICatalogItemExport<SyncModuleKind>
    {
        /// <summary>
        /// Name of the PXIe-6672 system catalog item.
        /// </summary>
        public static readonly XName Name = XName.Get("Pxie6672", SyncSystemModelNamespaceSchema.ParsableNamespaceName);
        /// <summary>
        /// LocalName must match the local part of Name so the built item and its catalog name
        /// agree.
        /// </summary>
        private const string LocalName = "Pxie6672";

        /// <summary>
        /// Builds the system model for the catalog item.
        /// </summary>
        /// <param name="builder">The instance populating the builder.</param>
        public void Build(ICatalogItemBuilder builder)
        {
            // Uses the timing connector, matching the WithModuleMetadata attribute on this class;
            // changing one without the other leaves them inconsistent.
            SyncModuleBuilderUtilities.Build(builder, LocalName,
                LocalizedStrings.NIPxie6672, new SlotConnectorInfo("PxieTimingConnector", PxieTimingConnectorCatalogItem.Name));
        }
    }
}
