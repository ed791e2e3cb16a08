/*
 * Provides the shared root-building step used by the sync catalog items. It creates a root process
 * of the sync module kind, sets its model name and internal-module reset and self-test modes, and
 * attaches the given slot connector. It returns the process so callers can set extra values, such
 * as SupportsConfiguration.
 */
using NationalInstruments.Pxi.SystemModel;
using NationalInstruments.Sync.SystemDesign.Resources;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Sync.SystemDesign.SystemModel
{
    internal class SyncModuleBuilderUtilities
    {
        public static IProcess Build(ICatalogItemBuilder builder, string catalogItemName, string modelName, SlotConnectorInfo connector)
        {
            var helper = builder.GetHighLevelHelper<IModuleHighLevelHelper>();
            // The alias name is the same for every sync module; only the catalog item name
            // differs.
            var process = helper.CreateRoot(SyncModuleKind.Name, LocalizedStrings.TimingAndSyncAliasName, catalogItemName);
            builder.SetValue(process, Symbols.ModelName, modelName);
            // The enum values are cast to int before they are stored.
            builder.SetValue(process, DiscoverySymbols.SupportedResetModes, (int)ResetModes.InternalModule);
            builder.SetValue(process, DiscoverySymbols.SupportedSelfTestModes, (int)SelfTestModes.InternalModule);
            helper.AddModuleConnector(process, connector);
            return process;
        }
    }
}
