// Stand-in for the host framework (not on these machines): kinds, symbols, content, catalog items and namespace schemas.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Xml.Linq;
using NationalInstruments.Core;
using NationalInstruments.Pxi.SystemModel;

namespace NationalInstruments.SourceModel
{
    public sealed record KindName(string LocalName, string NamespaceName)
    {
        public static KindName Get(string localName, string namespaceName) => new KindName(localName, namespaceName);
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportKindAttribute : ExportAttribute
    {
        public ExportKindAttribute(Type kindType) : base(typeof(PxiModuleKind)) => KindType = kindType;

        public Type KindType { get; }
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportSymbolsAttribute : ExportAttribute
    {
        public ExportSymbolsAttribute(string symbolsNamespace) : base(typeof(SymbolsExport)) => SymbolsNamespace = symbolsNamespace;

        public string SymbolsNamespace { get; }
    }

    public abstract class SymbolsExport
    {
    }

    public abstract class DynamicPropertySymbol
    {
        public XName Name { get; internal set; }

        public object DefaultValue { get; internal set; }

        public bool IsPersistent { get; internal set; } = true;

        public Func<object, string> Serializer { get; internal set; }

        public static DynamicPropertySymbolBuilder<T> CreateBuilder<T>(string name, XNamespace xmlNamespace) =>
            new DynamicPropertySymbolBuilder<T>(xmlNamespace + name);
    }

    public sealed class DynamicPropertySymbol<T> : DynamicPropertySymbol
    {
    }

    public sealed class DynamicPropertySymbolBuilder<T>
    {
        private readonly DynamicPropertySymbol<T> _symbol = new DynamicPropertySymbol<T>();

        internal DynamicPropertySymbolBuilder(XName name)
        {
            _symbol.Name = name;
            _symbol.DefaultValue = default(T);
        }

        public DynamicPropertySymbolBuilder<T> AsNonPersistent()
        {
            _symbol.IsPersistent = false;
            return this;
        }

        public DynamicPropertySymbolBuilder<T> WithSerializer(Func<object, string> serializer)
        {
            _symbol.Serializer = serializer;
            return this;
        }

        public DynamicPropertySymbolBuilder<T> WithDefaultValue(T value)
        {
            _symbol.DefaultValue = value;
            return this;
        }

        public DynamicPropertySymbol<T> ToSymbol() => _symbol;
    }

    public sealed class Curator
    {
        public Curator(ICompositionHost host) => Host = host;

        public ICompositionHost Host { get; }
    }

    public interface ISystemModelContent
    {
        string Name { get; }

        Curator Curator { get; }

        bool TryGetValue<T>(DynamicPropertySymbol<T> symbol, out T value);

        bool IsValueSet(DynamicPropertySymbol symbol);
    }

    public interface IProcess : ISystemModelContent
    {
    }

    public class SystemModelContent : IProcess
    {
        public string Name { get; set; }

        public Curator Curator { get; set; }

        public KindName Kind { get; set; }

        public string AliasName { get; set; }

        public string CatalogItemName { get; set; }

        public List<SlotConnectorInfo> Connectors { get; } = new List<SlotConnectorInfo>();

        public Dictionary<DynamicPropertySymbol, object> Values { get; } = new Dictionary<DynamicPropertySymbol, object>();

        public ISystemModelContent MatchingDiscoveryContent { get; set; }

        public bool IsRootedInTree { get; set; }

        public bool IsInRemoteSystem { get; set; }

        public void SetValue<T>(DynamicPropertySymbol<T> symbol, T value) => Values[symbol] = value;

        public object GetValue(DynamicPropertySymbol symbol) =>
            Values.TryGetValue(symbol, out var value) ? value : symbol.DefaultValue;

        public bool TryGetValue<T>(DynamicPropertySymbol<T> symbol, out T value)
        {
            value = (T)GetValue(symbol);
            return IsValueSet(symbol);
        }

        public bool IsValueSet(DynamicPropertySymbol symbol) => Values.ContainsKey(symbol);
    }

    public static class SystemModelContentExtensions
    {
        public static bool CheckValueIsTrue(this ISystemModelContent content, DynamicPropertySymbol<bool> symbol) =>
            content.TryGetValue(symbol, out bool value) && value;

        public static bool IsRooted(this ISystemModelContent content) =>
            content is SystemModelContent { IsRootedInTree: true };
    }

    public interface ICatalogItemExport
    {
        void Build(ICatalogItemBuilder builder);
    }

    public interface ICatalogItemExport<TKind> : ICatalogItemExport
    {
    }

    public interface ICatalogItemBuilder
    {
        T GetHighLevelHelper<T>();

        void SetValue<T>(IProcess process, DynamicPropertySymbol<T> symbol, T value);
    }

    public sealed class CatalogItemBuilder : ICatalogItemBuilder, IModuleHighLevelHelper
    {
        public SystemModelContent Root { get; private set; }

        public T GetHighLevelHelper<T>() => (T)(object)this;

        public void SetValue<T>(IProcess process, DynamicPropertySymbol<T> symbol, T value) =>
            ((SystemModelContent)process).SetValue(symbol, value);

        public IProcess CreateRoot(KindName kind, string aliasName, string catalogItemName) =>
            Root = new SystemModelContent { Kind = kind, AliasName = aliasName, CatalogItemName = catalogItemName };

        public void AddModuleConnector(IProcess process, SlotConnectorInfo connector) =>
            ((SystemModelContent)process).Connectors.Add(connector);
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportItemToCatalogAttribute : ExportAttribute
    {
        public ExportItemToCatalogAttribute(Type catalogItemType) : base(typeof(ICatalogItemExport)) => CatalogItemType = catalogItemType;

        public Type CatalogItemType { get; }
    }

    public enum VendorId
    {
        NationalInstruments = 1,
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class WithHardwareIdentifierMetadataAttribute : Attribute
    {
        public WithHardwareIdentifierMetadataAttribute(string vendorName, string modelName, VendorId vendorId, int pciVendorId, int productId)
        {
            VendorName = vendorName;
            ModelName = modelName;
            VendorId = vendorId;
            PciVendorId = pciVendorId;
            ProductId = productId;
        }

        public string VendorName { get; }

        public string ModelName { get; }

        public VendorId VendorId { get; }

        public int PciVendorId { get; }

        public int ProductId { get; }
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class WithModuleMetadataAttribute : Attribute
    {
        public WithModuleMetadataAttribute(Type connectorCatalogItemType) => ModuleConnectorType = connectorCatalogItemType;

        public Type ModuleConnectorType { get; }
    }
}

namespace NationalInstruments.SourceModel.Persistence
{
    public abstract class NamespaceSchema
    {
        protected NamespaceSchema(Assembly assembly) => Assembly = assembly;

        public Assembly Assembly { get; }

        public Version Version { get; protected set; }

        public Version OldestCompatibleVersion { get; protected set; }

        public abstract string FeatureSetName { get; }

        public abstract string NamespaceName { get; }
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ParsableNamespaceSchemaAttribute : ExportAttribute
    {
        public ParsableNamespaceSchemaAttribute(string namespaceName, string version) : base(typeof(NamespaceSchema))
        {
            ParsableNamespaceName = namespaceName;
            SchemaVersion = version;
        }

        public string ParsableNamespaceName { get; }

        public string SchemaVersion { get; }
    }

    public static class PropertySerializers
    {
        public static readonly Func<object, string> BooleanSerializer = value => (bool)value ? "true" : "false";
    }
}

namespace NationalInstruments.SystemModel
{
    public static class Symbols
    {
        public static readonly SourceModel.DynamicPropertySymbol<string> ModelName =
            SourceModel.DynamicPropertySymbol.CreateBuilder<string>("ModelName", "urn:host-stand-in:system-model").ToSymbol();
    }
}
