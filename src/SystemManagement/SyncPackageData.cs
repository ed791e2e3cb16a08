/*
 * Describes the required sync driver package once for each supported platform. Every entry shares
 * the same package name and display name but carries its own minimum version.
 */
using NationalInstruments.Sync.SystemDesign.Resources;
using NationalInstruments.Sync.SystemDesign.SystemModel;
using NationalInstruments.SystemManagement;

namespace NationalInstruments.Sync.SystemDesign.SystemManagement
{
    internal static class SyncPackageData
    {
        /// <summary>
        /// Windows PC needs at least version 17.5.0.
        /// </summary>
        public static readonly HardwareDriverPackageInfo WindowsDriverPackage =
            HardwareDriverPackageInfo.CreateBuilder(SyncCatalogConstants.SyncPackageName, LocalizedStrings.niSyncPackageDisplayName).AsRequired()
            .WithMinimumRequiredVersion("17.5.0").WithSupportedPlatforms(PlatformSupportType.WindowsPc).Build();
        /// <summary>
        /// 64-bit Linux Real-Time needs at least version 21.3.0.
        /// </summary>
        public static readonly HardwareDriverPackageInfo LinuxRealTimeDriverPackage =
            HardwareDriverPackageInfo.CreateBuilder(SyncCatalogConstants.SyncPackageName, LocalizedStrings.niSyncPackageDisplayName).AsRequired()
            .WithMinimumRequiredVersion("21.3.0").WithSupportedPlatforms(PlatformSupportType.LinuxRt64).Build();
        /// <summary>
        /// 64-bit Linux hosts need at least version 22.8.0.
        /// </summary>
        public static readonly HardwareDriverPackageInfo LinuxHostDriverPackage =
            HardwareDriverPackageInfo.CreateBuilder(SyncCatalogConstants.SyncPackageName, LocalizedStrings.niSyncPackageDisplayName).AsRequired()
            .WithMinimumRequiredVersion("22.8.0").WithSupportedPlatforms(PlatformSupportType.Linux64).Build();
    }
}
