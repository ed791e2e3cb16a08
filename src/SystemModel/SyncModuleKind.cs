using NationalInstruments.Sync.SystemDesign.Resources;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.Pxi.Design.Plugin.Resources;
using NationalInstruments.Pxi.SystemModel;

namespace NationalInstruments.Sync.SystemDesign.SystemModel
{
    /// <summary>
    /// The Model of computation defines the host of the definition of the kind.
    /// </summary>
    [ExportKind(typeof(SyncModuleKind))]
    public class SyncModuleKind : PxiModuleKind
    {
        /// <summary>
        /// Name of the kind
        /// </summary>
        public static readonly KindName Name = KindName.Get("niSyncModule.niSyncModule", SyncSystemModelNamespaceSchema.ParsableNamespaceName);
    }
}
