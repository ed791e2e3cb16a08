using NationalInstruments.Pxi.SystemModel;
using NationalInstruments.Sync.SystemDesign.Resources;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;
using System.Xml.Linq;

namespace NationalInstruments.Sync.SystemDesign.SystemModel
{
    /// <summary>
    /// Defines model of the NI PXIe-6674 system catalog item.
    /// </summary>
    [ExportItemToCatalog(typeof(Pxie6674ModuleCatalogItem))]
    [WithHardwareIdentifierMetadata("National Instruments", SyncCatalogConstants.NiPxie6674DiscoveryName, VendorId.NationalInstruments, 0x10d3, SyncCatalogConstants.Pxie6674Id)]
    [WithModuleMetadata(typeof(PxiePeripheralConnectorCatalogItem))]
    [WithPlatformSupportMetadata(PlatformSupportType.WindowsPc)]
    public class Pxie6674ModuleCatalogItem : ICatalogItemExport<SyncModuleKind>
    {
        /// <summary>
        /// Name of the PXIe-6674 system catalog item.
        /// </summary>
        public static readonly XName Name = XName.Get("Pxie6674", SyncSystemModelNamespaceSchema.ParsableNamespaceName);
        /// <summary>
        /// LocalName must match the local part of Name so the built item and its catalog name
        /// agree.
        /// </summary>
        private const string LocalName = "Pxie6674";

        /// <summary>
        /// Builds the system model for the catalog item.
        /// </summary>
        /// <param name="builder">The instance populating the builder.</param>
        public void Build(ICatalogItemBuilder builder)
        {
            // Uses the plain PXIe slot connector, matching the peripheral connector named in the
            // class metadata.
            SyncModuleBuilderUtilities.Build(builder, LocalName, LocalizedStrings.NIPxie6674, new PxieSlotConnectorInfo());
        }    
    }
}
