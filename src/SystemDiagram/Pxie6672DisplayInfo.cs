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
                      SmallIconPath = "pack://application:,,,/NationalInstruments.Sync.SystemDesign.Plugin;component/Resources/NineGridImages/Palette_TimingAndSync16x16.xml",
                      LargeIconPath = "pack://application:,,,/NationalInstruments.Sync.SystemDesign.Plugin;component/Resources/NineGridImages/Palette_TimingAndSync24x24.xml",
                      IconViewIconPath = "pack://application:,,,/NationalInstruments.Sync.SystemDesign.Plugin;component/Resources/NineGridImages/Palette_TimingAndSync24x24.xml",
                      PaletteIconPath = "pack://application:,,,/NationalInstruments.Sync.SystemDesign.Plugin;component/Resources/NineGridImages/Palette_TimingAndSync40x40.xml",
                      PartsViewIconPath = "pack://application:,,,/NationalInstruments.Sync.SystemDesign.Plugin;component/Resources/NineGridImages/Palette_TimingAndSync24x24.xml",
                      Weight = .1)
    ]
    public class Pxie6672DisplayInfo : DisplayInfoExport<PxiSynchronizationPaletteCategory>
    {
    }
}
