using NationalInstruments.SourceModel;
using NationalInstruments.Sync.SystemDesign.SystemModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Sync.SystemDesign.SystemDiagram
{
    /// <summary>
    /// Defines display information for the NI PXIe-6672 system catalog item.
    /// </summary>
    [ExportDisplayInfo(typeof(Pxie6672DisplayInfo), typeof(Pxie6672ModuleCatalogItem),
                      DisplayNameResourceKey = "NIPxie6672",
                      SmallIconPath = SyncDisplayInfoConstants.SyncSmallIcon,
                      LargeIconPath = SyncDisplayInfoConstants.SyncBoardIcon,
                      IconViewIconPath = SyncDisplayInfoConstants.SyncIconViewIcon,
                      PaletteIconPath = SyncDisplayInfoConstants.SyncPaletteIcon,
                      PartsViewIconPath = SyncDisplayInfoConstants.SyncPartsViewIcon,
                      Weight = .1)
    ]
    public class Pxie6672DisplayInfo : DisplayInfoExport<PxiSynchronizationPaletteCategory>
    {
    }
}
