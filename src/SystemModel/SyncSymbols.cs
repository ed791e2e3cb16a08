using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using System.Xml.Linq;

namespace NationalInstruments.Sync.SystemDesign.SystemModel
{
    /// <summary>
    /// Defines dynamic symbols for the system model.
    /// </summary>
    [ExportSymbols(SyncSystemModelNamespaceSchema.ParsableNamespaceName)]
    public sealed class SyncSymbols : SymbolsExport
    {
        /// <summary>
        /// XML namespace for Sync symbols.
        /// </summary>
        private static readonly XNamespace _xmlNamespace = SyncSystemModelNamespaceSchema.ParsableNamespaceName;
        /// <summary>
        /// The Main.viml Resource Name symbol.  The value of this symbols indicate
        /// how to connect to and retrieve ViaInfo from the module.
        /// </summary>
        public static readonly DynamicPropertySymbol<string> ResourceName = 
            DynamicPropertySymbol.CreateBuilder<string>("Process.ResourceName", _xmlNamespace).AsNonPersistent().ToSymbol();
        /// <summary>
        /// Indicates if a model supports configuration via software.
        /// </summary>
        public static readonly DynamicPropertySymbol<bool> SupportsConfiguration =
            DynamicPropertySymbol.CreateBuilder<bool>("Sync_SupportsConfiguration", _xmlNamespace).WithSerializer(PropertySerializers.BooleanSerializer).WithDefaultValue(false).ToSymbol();
        /// <summary>
        /// Indicates if this module supports the test panel.
        /// </summary>
        public static readonly DynamicPropertySymbol<bool> IsTestPanelSupported = 
            DynamicPropertySymbol.CreateBuilder<bool>("IsTestPanelSupported", _xmlNamespace).WithDefaultValue(false).WithSerializer( PropertySerializers.BooleanSerializer).ToSymbol();
    }
}
