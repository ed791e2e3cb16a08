// Stand-in for the host framework (not on these machines): display infos, process services and PXI connectors.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using NationalInstruments.MetaDiagram.Design;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;

namespace NationalInstruments.SystemDiagram.Design
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportDisplayInfoAttribute : ExportAttribute
    {
        public ExportDisplayInfoAttribute(Type displayInfoType, Type catalogItemType) : base(typeof(DisplayInfoExport))
        {
            DisplayInfoType = displayInfoType;
            CatalogItemType = catalogItemType;
        }

        public Type DisplayInfoType { get; }

        public Type CatalogItemType { get; }

        public string DisplayNameResourceKey { get; set; }

        public string SmallIconPath { get; set; }

        public string LargeIconPath { get; set; }

        public string IconViewIconPath { get; set; }

        public string PaletteIconPath { get; set; }

        public string PartsViewIconPath { get; set; }

        public double Weight { get; set; }
    }

    public abstract class DisplayInfoExport
    {
        public abstract Type PaletteCategory { get; }
    }

    public abstract class DisplayInfoExport<TPaletteCategory> : DisplayInfoExport
    {
        public override Type PaletteCategory => typeof(TPaletteCategory);
    }

    public sealed class PxiSynchronizationPaletteCategory
    {
    }

    public static class DiagramDiscoveryUtilities
    {
        public static ISystemModelContent FindMatchingDiscoveryContent(ISystemModelContent content) =>
            (content as SystemModelContent)?.MatchingDiscoveryContent;
    }

    public static class DeviceDetailsCommands
    {
        public static readonly ICommandEx Group = new Command { LabelTitle = "Device details" };
    }

    public static class ResourceCommands
    {
        public static readonly ICommandEx BehaviorGroup = new Command { LabelTitle = "Behavior" };
    }
}

namespace NationalInstruments.SystemDiagram.SourceModel
{
    public static class ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process", "urn:host-stand-in:system-diagram");
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ProcessServiceBuilderAttribute : ExportAttribute
    {
        public ProcessServiceBuilderAttribute(string namespaceName) : base(typeof(IProcessServiceBuilder)) => ServicesNamespace = namespaceName;

        public string ServicesNamespace { get; }
    }

    public interface IProcessServiceBuilder
    {
        void Build(IProcessServiceBuilderHelper helper);
    }

    public interface IProcessServiceBuilderHelper
    {
        void RegisterServiceForDoubleDispatch<T>(KindName kind, KindName otherKind, T service);

        void RegisterService<T>(KindName kind, T service);

        void RegisterService<T, TKind>(T service);
    }

    public sealed class ProcessServiceBuilderHelper : IProcessServiceBuilderHelper
    {
        private readonly List<(Type Service, KindName Kind, KindName OtherKind, object Instance)> _registrations = new List<(Type, KindName, KindName, object)>();

        public void RegisterServiceForDoubleDispatch<T>(KindName kind, KindName otherKind, T service) =>
            _registrations.Add((typeof(T), kind, otherKind, service));

        public void RegisterService<T>(KindName kind, T service) => RegisterServiceForDoubleDispatch(kind, null, service);

        public void RegisterService<T, TKind>(T service) =>
            RegisterService((KindName)typeof(TKind).GetField("Name", BindingFlags.Public | BindingFlags.Static).GetValue(null), service);

        public IEnumerable<T> GetServices<T>(KindName kind, KindName otherKind = null) =>
            _registrations.Where(r => r.Service == typeof(T) && r.Kind == kind && r.OtherKind == otherKind).Select(r => (T)r.Instance);
    }
}

namespace NationalInstruments.Pxi.SystemModel
{
    public class PxiModuleKind
    {
    }

    public interface IModuleHighLevelHelper
    {
        IProcess CreateRoot(KindName kind, string aliasName, string catalogItemName);

        void AddModuleConnector(IProcess process, SlotConnectorInfo connector);
    }

    public class SlotConnectorInfo
    {
        public SlotConnectorInfo(string name, XName connectorCatalogItemName)
        {
            Name = name;
            ConnectorCatalogItemName = connectorCatalogItemName;
        }

        public string Name { get; }

        public XName ConnectorCatalogItemName { get; }
    }

    public class PxieSlotConnectorInfo : SlotConnectorInfo
    {
        public PxieSlotConnectorInfo() : base("PxieSlotConnector", PxiePeripheralConnectorCatalogItem.Name)
        {
        }
    }

    public class Pxi1SlotConnectorInfo : SlotConnectorInfo
    {
        public Pxi1SlotConnectorInfo() : base("Pxi1SlotConnector", PxiPeripheralConnectorCatalogItem.Name)
        {
        }
    }

    public static class PxieTimingConnectorCatalogItem
    {
        public static readonly XName Name = XName.Get("PxieTimingConnector", "urn:host-stand-in:pxi");
    }

    public static class PxiePeripheralConnectorCatalogItem
    {
        public static readonly XName Name = XName.Get("PxiePeripheralConnector", "urn:host-stand-in:pxi");
    }

    public static class PxiPeripheralConnectorCatalogItem
    {
        public static readonly XName Name = XName.Get("PxiPeripheralConnector", "urn:host-stand-in:pxi");
    }
}

namespace NationalInstruments.Pxi.Design.Plugin.Resources
{
    public static class PxiHybridConnectorCatalogItem
    {
        public static readonly XName Name = XName.Get("PxiHybridConnector", "urn:host-stand-in:pxi");
    }
}
