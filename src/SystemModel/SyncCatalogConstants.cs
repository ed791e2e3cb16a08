using NationalInstruments.Core;

namespace NationalInstruments.Sync.SystemDesign.SystemModel
{
    /// <summary>
    /// This class defines global constants that are shared amongst the Sync system model and Designer extensions.
    /// </summary>
    public static class SyncCatalogConstants
    {
        /// <summary>
        /// The Pxie-6672 product NI identifier.
        /// </summary>
        public const int Pxie6672Id = 29435;

        /// <summary>
        /// The NI formatted discovery name of the PXIe-6672 carrier.
        /// </summary>
        internal const string NiPxie6672DiscoveryName = "NI PXIe-6672";

        /// <summary>
        /// The Pxie-6674 product NI identifier.
        /// </summary>
        public const int Pxie6674Id = 29702;

        /// <summary>
        /// The NI formatted discovery name of the PXIe-6674 carrier.
        /// </summary>
        internal const string NiPxie6674DiscoveryName = "NI PXIe-6674";

        /// <summary>
        /// The Pxie-6674T product NI identifier.
        /// </summary>
        public const int Pxie6674TId = 29701;

        /// <summary>
        /// The NI formatted discovery name of the PXIe-6674T carrier
        /// </summary>
        internal const string NiPxie6674TDiscoveryName = "NI PXIe-6674T";

        /// <summary>
        /// The Pxi-6683 product NI identifier
        /// </summary>
        public const int Pxi6683Id = 30181;

        /// <summary>
        /// The NI formatted discovery name of the PXI-6683 carrier.
        /// </summary>
        internal const string NiPxi6683DiscoveryName = "NI PXI-6683";

        /// <summary>
        /// The Pxi-6683H product NI identifier
        /// </summary>
        public const int Pxi6683HId = 30182;

        /// <summary>
        /// The NI formatted discovery name of the PXI-6683H carrier.
        /// </summary>
        internal const string NiPxi6683HDiscoveryName = "NI PXI-6683H";

        /// <summary>
        /// The package name for PXI-Sync devices.
        /// </summary>
        internal const string SyncPackageName = "ni-sync";
    }
}
