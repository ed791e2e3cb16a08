using NationalInstruments.Pxi.SystemModel;
using NationalInstruments.Sync.SystemDesign.Resources;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;
using System.Xml.Linq;

namespace NationalInstruments.Sync.SystemDesign.SystemModel
{
    /// <summary>
    /// Defines model of the NI PXIe-6674T system catalog item.
    /// </summary>
    [ExportItemToCatalog(typeof(Pxie6674TModuleCatalogItem))]
    [WithHardwareIdentifierMetadata("National Instruments", SyncCatalogConstants.NiPxie6674TDiscoveryName, VendorId.NationalInstruments, 0x10d3, SyncCatalogConstants.Pxie6674TId)]
    [WithModuleMetadata(typeof(PxieTimingConnectorCatalogItem))]
    public class Pxie6674TModuleCatalogItem : ICatalogItemExport<SyncModuleKind>
    {
        /// <summary>
        /// Name of the PXIe-6674T system catalog item.
        /// </summary>
        public static readonly XName Name = XName.Get("Pxie6674T", SyncSystemModelNamespaceSchema.ParsableNamespaceName);
        /// <summary>
        /// Kept equal to the local part of Name, including the trailing T that separates it from
        /// the 6674.
        /// </summary>
        private const string LocalName = "Pxie6674T";

        /// <summary>
        /// Builds the system model for the catalog item.
        /// </summary>
        /// <param name="builder">The instance populating the builder.</param>
        public void Build(ICatalogItemBuilder builder)
        {
            // Uses the timing connector like the 6672; this item declares no platform support
            // metadata, unlike its siblings.
            SyncModuleBuilderUtilities.Build(builder, LocalName, LocalizedStrings.NIPxie6674T, new SlotConnectorInfo("PxieTimingConnector", PxieTimingConnectorCatalogItem.Name));
        }
    }
}
