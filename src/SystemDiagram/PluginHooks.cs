/*
 * Declares the palette display entries for four PXI timing and synchronization modules and
 * registers the services the system diagram uses for Sync modules. Each display export ties a
 * module catalog item to a resource-key display name, shared icon paths from
 * SyncDisplayInfoConstants and a weight. SyncServiceBuilder.Build registers context help, required
 * software, command content and SystemApi resource-change services keyed to SyncModuleKind.
 * Context help turns the module content's name into a hyphenated PXI name through
 * HyphenatePxiName.
 */
using System;
using System.Resources;
using NationalInstruments;
using NationalInstruments.Core;
using NationalInstruments.MetaDiagram.Design;
using NationalInstruments.PlatformFramework;
using NationalInstruments.Sync.SystemDesign.SystemManagement;
using NationalInstruments.Sync.SystemDesign.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemManagement;
using System.Text.RegularExpressions;
using System.ComponentModel.Composition;

namespace NationalInstruments.Sync.SystemDesign.SystemDiagram
{
    /// <summary>
    /// Pack URIs for icon assets in the Sync plugin assembly, shared by every display export below.
    /// </summary>
    internal static class SyncDisplayInfoConstants
    {
        public const string SyncSmallIcon = "pack://application:,,,/NationalInstruments.Sync.SystemDesign.Plugin;component/Resources/NineGridImages/Palette_TimingAndSync16x16.xml";
        public const string SyncPaletteIcon = "pack://application:,,,/NationalInstruments.Sync.SystemDesign.Plugin;component/Resources/NineGridImages/Palette_TimingAndSync40x40.xml";
        /// <summary>
        /// The icon view, parts view and board (large) icons all point at the same 24x24 asset;
        /// only the small and palette icons use their own sizes.
        /// </summary>
        public const string SyncIconViewIcon = "pack://application:,,,/NationalInstruments.Sync.SystemDesign.Plugin;component/Resources/NineGridImages/Palette_TimingAndSync24x24.xml";
        public const string SyncPartsViewIcon = "pack://application:,,,/NationalInstruments.Sync.SystemDesign.Plugin;component/Resources/NineGridImages/Palette_TimingAndSync24x24.xml";
        public const string SyncBoardIcon = "pack://application:,,,/NationalInstruments.Sync.SystemDesign.Plugin;component/Resources/NineGridImages/Palette_TimingAndSync24x24.xml";
    }

    /// <summary>
    /// The display name is looked up by the resource key "NIPxie6674", which matches a
    /// LocalizedStrings entry; the weight values rise from 0.2 to 0.5 across the four exports.
    /// </summary>
    [ExportDisplayInfo(
        typeof(Pxie6674DisplayInfo),
        typeof(Pxie6674ModuleCatalogItem),
        DisplayNameResourceKey = "NIPxie6674",
        SmallIconPath = SyncDisplayInfoConstants.SyncSmallIcon,
        PaletteIconPath = SyncDisplayInfoConstants.SyncPaletteIcon,
        IconViewIconPath = SyncDisplayInfoConstants.SyncIconViewIcon,
        LargeIconPath = SyncDisplayInfoConstants.SyncBoardIcon,
        PartsViewIconPath = SyncDisplayInfoConstants.SyncPartsViewIcon,
        Weight = 0.2)]
    public class Pxie6674DisplayInfo : DisplayInfoExport<PxiSynchronizationPaletteCategory>
    {
    }

    /// <summary>
    /// Same icons as the 6674 entry; only the catalog item, the resource key and the weight differ.
    /// </summary>
    [ExportDisplayInfo(
        typeof(Pxie6674TDisplayInfo),
        typeof(Pxie6674TModuleCatalogItem),
        DisplayNameResourceKey = "NIPxie6674T",
        SmallIconPath = SyncDisplayInfoConstants.SyncSmallIcon,
        PaletteIconPath = SyncDisplayInfoConstants.SyncPaletteIcon,
        IconViewIconPath = SyncDisplayInfoConstants.SyncIconViewIcon,
        LargeIconPath = SyncDisplayInfoConstants.SyncBoardIcon,
        PartsViewIconPath = SyncDisplayInfoConstants.SyncPartsViewIcon,
        Weight = 0.3)]
    public class Pxie6674TDisplayInfo : DisplayInfoExport<PxiSynchronizationPaletteCategory>
    {
    }

    [ExportDisplayInfo(
        typeof(Pxi6683DisplayInfo),
        typeof(Pxi6683ModuleCatalogItem),
        DisplayNameResourceKey = "NIPxi6683",
        SmallIconPath = SyncDisplayInfoConstants.SyncSmallIcon,
        PaletteIconPath = SyncDisplayInfoConstants.SyncPaletteIcon,
        IconViewIconPath = SyncDisplayInfoConstants.SyncIconViewIcon,
        LargeIconPath = SyncDisplayInfoConstants.SyncBoardIcon,
        PartsViewIconPath = SyncDisplayInfoConstants.SyncPartsViewIcon,
        Weight = 0.4)]
    public class Pxi6683DisplayInfo : DisplayInfoExport<PxiSynchronizationPaletteCategory>
    {
    }

    [ExportDisplayInfo(
        typeof(Pxi6683HDisplayInfo),
        typeof(Pxi6683HModuleCatalogItem),
        DisplayNameResourceKey = "NIPxi6683H",
        SmallIconPath = SyncDisplayInfoConstants.SyncSmallIcon,
        PaletteIconPath = SyncDisplayInfoConstants.SyncPaletteIcon,
        IconViewIconPath = SyncDisplayInfoConstants.SyncIconViewIcon,
        LargeIconPath = SyncDisplayInfoConstants.SyncBoardIcon,
        PartsViewIconPath = SyncDisplayInfoConstants.SyncPartsViewIcon,
        Weight = 0.5)]
    public class Pxi6683HDisplayInfo : DisplayInfoExport<PxiSynchronizationPaletteCategory>
    {
    }

    /// <summary>
    /// NonShared gives each import a new builder instance; the attribute keys the builder to the
    /// Sync system model namespace.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [ProcessServiceBuilder(SyncSystemModelNamespaceSchema.ParsableNamespaceName)]
    public class SyncServiceBuilder : IProcessServiceBuilder
    {

        /// <summary>
        /// Registers the Sync services using the given IProcessServiceBuilderHelper.
        /// </summary>
        /// <param name="helper">Helper instance that is used to register the services.</param>
        public void Build(IProcessServiceBuilderHelper helper)
        {
            // Registered for double dispatch on the pair of SyncModuleKind and ProcessKind.
            helper.RegisterServiceForDoubleDispatch<IContextHelpProcessService>(
                SyncModuleKind.Name,
                ProcessKind.Name,
                new ContextHelpProcessService((string domain, ISystemModelContent content) =>
                {
                    // The domain argument is not used; help is keyed by the content's hyphenated,
                    // properly capitalized name, e.g. "pxie6674" gives "PXIe-6674".
                    return HyphenatePxiName(content.Name, true);
                },
                    "Model"));

            // One service instance carries the Windows, Linux real-time and Linux host driver
            // packages.
            SimpleRequiredSoftwareService requiredSoftware = new SimpleRequiredSoftwareService(SyncPackageData.WindowsDriverPackage, SyncPackageData.LinuxRealTimeDriverPackage, SyncPackageData.LinuxHostDriverPackage);
            helper.RegisterService<RequiredSoftwareService>(SyncModuleKind.Name, requiredSoftware);

            helper.RegisterService<CommandContentService, SyncModuleKind>(new SyncDeviceCommandContentService());

            // Add the SystemApi resource change services.
            // It's important to add a service to handle the affects of a resource change on the SystemApi artifacts. Without this
            // the SystemApi assets in your view aren't deployed to the target on a device change.
            SystemApiKindServiceUtilities.RegisterSystemApiResourceChangeService<SyncModuleKind>(helper, new SyncResourceChangeService());
            // A second resource-change service is registered for the same kind alongside
            // SyncResourceChangeService.
            SystemApiKindServiceUtilities.RegisterSystemApiResourceChangeService<SyncModuleKind>(helper, new SharedDriverSpecificSystemApiResourceChangeService());
        }

        /// <summary>
        /// Hyphenates the name of a PXI module.
        /// </summary>
        /// <param name="name">The module's name.</param>
        /// <param name="toProperCase">Whether or not to use proper PXIe capitalization rules.</param>
        /// <returns>The hyphenated name.</returns>
        private static string HyphenatePxiName(string name, bool toProperCase)
        {
            // Searches anywhere in the name, so a prefix is skipped: "NI PXIe-6674T" matches
            // "PXIe" and "6674T" and returns "PXIe-6674T". The optional hyphen lets names with and
            // without one give the same result, and \w+ stops at the first space or hyphen.
            var match = Regex.Match(name, @"(pxie?)-?(\w+)", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                // Names without "pxi" are returned unchanged.
                return name;
            }

            // Group 1 is "pxi" or "pxie" in whatever case the input used.
            string form = match.Groups[1].ToString();
            if (toProperCase)
            {
                // The form may be lower case in old visa alias names.
                form = Regex.Replace(form, @"pxie", "PXIe", RegexOptions.IgnoreCase);
                // Running after the first replace, this turns "PXIe" into "PXI" plus "e", so
                // "PXIe" survives; a bare "pxi" becomes "PXI".
                form = Regex.Replace(form, @"pxi", "PXI", RegexOptions.IgnoreCase);
            }

            string num = match.Groups[2].ToString();
            // Any text after the matched number is dropped, e.g. "PXI1Slot2 extra" gives
            // "PXI-1Slot2".
            return form + '-' + num;
        }
    }
}
