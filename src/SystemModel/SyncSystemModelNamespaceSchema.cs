using System.ComponentModel.Composition;
using NationalInstruments.DynamicProperties;
using NationalInstruments.Sync.SystemDesign.Resources;
using NationalInstruments.SourceModel.Persistence;
using Foundation;

namespace NationalInstruments.Sync.SystemDesign.SystemModel
{
    /// <summary>
    /// Defines the namespace used for defining the extensions created by this layer, such as import/export
    /// symbols, catalog items, and kinds.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [ParsableNamespaceSchema(ParsableNamespaceName, CurrentVersion)]
    [Preserve(AllMembers = true)]
    public sealed class SyncSystemModelNamespaceSchema : NamespaceSchema
    {
        /// <summary>
        /// The namespace registered to LabVIEW that will be used when exporting user names for a Diagram item
        /// </summary>
        public const string ParsableNamespaceName = "http://www.ni.com/niSync.LabVIEW.Extensions/SystemModel";
        /// <summary>
        /// The LabVIEW Extensions layer this namespace is part of.
        /// </summary>
        public const string NamespaceSchemaLayerName = "http://www.ni.com/niSync.LabVIEW.Extensions";
        /// <summary>
        /// The version of this instance of the namespace; should be updated when symbols, kinds, or catalog items 
        /// are added, removed, or modified.
        /// </summary>
        public const string CurrentVersion = "5.2.0f0";

        /// <summary>
        /// Creates a new instance of <see cref="SyncSystemModelNamespaceSchema"/>.
        /// </summary>
        public SyncSystemModelNamespaceSchema() : base(typeof(SyncSystemModelNamespaceSchema).Assembly)
        {
            // Version is parsed from CurrentVersion so the attribute and the runtime value cannot
            // drift apart.
            Version = VersionExtensions.Parse(CurrentVersion);
            // Files saved with a namespace version older than this are treated as incompatible;
            // raise it only when older content can no longer be read.
            OldestCompatibleVersion = VersionExtensions.Parse("4.5.0d0");
        }

        /// <summary>
        /// The name to identify the corresponding feature set in the Feature Palette.
        /// </summary>
        public override string FeatureSetName
        {
            // Localized so the feature palette shows the name in the user's language.
            get { return LocalizedStrings.NamespaceFeatureSetName; }
        }

        /// <summary>
        /// The name of this <see cref="ParsableNamespaceAttribute"/>
        /// </summary>
        public override string NamespaceName
        {
            // Returns the same constant used by the attribute and all symbols so they resolve to
            // one namespace.
            get { return ParsableNamespaceName; }
        }
    }
}
