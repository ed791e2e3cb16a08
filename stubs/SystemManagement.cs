// Stand-in for the host framework (not on these machines): discovery, driver software, property bags and resource change services.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Core;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.SystemManagement
{
    [Flags]
    public enum PlatformSupportType
    {
        WindowsPc = 1,
        LinuxRt64 = 2,
        Linux64 = 4,
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class WithPlatformSupportMetadataAttribute : Attribute
    {
        public WithPlatformSupportMetadataAttribute(PlatformSupportType supportedPlatforms) => SupportedPlatforms = supportedPlatforms;

        public PlatformSupportType SupportedPlatforms { get; }
    }

    public sealed class HardwareDriverPackageInfo
    {
        public string PackageName { get; private set; }

        public string DisplayName { get; private set; }

        public bool IsRequired { get; private set; }

        public string MinimumRequiredVersion { get; private set; }

        public PlatformSupportType SupportedPlatforms { get; private set; }

        public static Builder CreateBuilder(string packageName, string displayName) =>
            new Builder(new HardwareDriverPackageInfo { PackageName = packageName, DisplayName = displayName });

        public sealed class Builder
        {
            private readonly HardwareDriverPackageInfo _info;

            internal Builder(HardwareDriverPackageInfo info) => _info = info;

            public Builder AsRequired()
            {
                _info.IsRequired = true;
                return this;
            }

            public Builder WithMinimumRequiredVersion(string version)
            {
                _info.MinimumRequiredVersion = version;
                return this;
            }

            public Builder WithSupportedPlatforms(PlatformSupportType platforms)
            {
                _info.SupportedPlatforms = platforms;
                return this;
            }

            public HardwareDriverPackageInfo Build() => _info;
        }
    }

    public abstract class RequiredSoftwareService
    {
        public abstract IEnumerable<HardwareDriverPackageInfo> GetRequiredPackages(PlatformSupportType platform);
    }

    public class SimpleRequiredSoftwareService : RequiredSoftwareService
    {
        private readonly HardwareDriverPackageInfo[] _packages;

        public SimpleRequiredSoftwareService(params HardwareDriverPackageInfo[] packages) => _packages = packages;

        public override IEnumerable<HardwareDriverPackageInfo> GetRequiredPackages(PlatformSupportType platform) =>
            _packages.Where(p => p.SupportedPlatforms.HasFlag(platform));
    }

    public static class DiscoverySymbols
    {
        private const string Namespace = "urn:host-stand-in:discovery";

        public static readonly DynamicPropertySymbol<int> SupportedResetModes = DynamicPropertySymbol.CreateBuilder<int>("SupportedResetModes", Namespace).ToSymbol();

        public static readonly DynamicPropertySymbol<int> SupportedSelfTestModes = DynamicPropertySymbol.CreateBuilder<int>("SupportedSelfTestModes", Namespace).ToSymbol();

        public static readonly DynamicPropertySymbol<string> HardwareAlias = DynamicPropertySymbol.CreateBuilder<string>("HardwareAlias", Namespace).ToSymbol();
    }

    public enum ResetModes
    {
        InternalModule = 1,
    }

    public enum SelfTestModes
    {
        InternalModule = 1,
    }

    public interface IDiscoveryCatalog
    {
        ISystemModelContent GetControllerOfSystem(ISystemModelContent content);
    }

    public sealed class DiscoveryCatalog : IDiscoveryCatalog
    {
        public Dictionary<ISystemModelContent, ISystemModelContent> Controllers { get; } = new Dictionary<ISystemModelContent, ISystemModelContent>();

        public ISystemModelContent GetControllerOfSystem(ISystemModelContent content) => Controllers.GetValueOrDefault(content);
    }

    public interface IDiscoveryManager
    {
        T ResolveContentToResourceData<T>(ISystemModelContent content);
    }

    public sealed class DiscoveryManager : IDiscoveryManager
    {
        public Dictionary<ISystemModelContent, object> ResourceData { get; } = new Dictionary<ISystemModelContent, object>();

        public T ResolveContentToResourceData<T>(ISystemModelContent content) =>
            ResourceData.TryGetValue(content, out var data) ? (T)data : default;
    }

    public static class DiscoveryUtilities
    {
        public static bool IsContentInRemoteSystem(ISystemModelContent content) =>
            content is SystemModelContent { IsInRemoteSystem: true };
    }

    public static class MonitorDataTypes
    {
        public const string ConnectionStatus = "ConnectionStatus";
    }

    // The configuration utility is not on these machines: launches are recorded, and it counts as
    // installed only once the host says so.
    public static class NiMaxLauncherUtilities
    {
        public static bool IsInstalled { get; set; }

        public static Task LastLaunch { get; set; } = Task.CompletedTask;

        public static string LastArgument { get; private set; }

        public static int LastTimeLimit { get; private set; }

        public static Task LaunchApplicationAsync(string argument, int timeLimit)
        {
            LastArgument = argument;
            LastTimeLimit = timeLimit;
            return LastLaunch = Task.CompletedTask;
        }

        public static Task<string> FormatMaxArgumentAsync(ICompositionHost host, ISystemModelContent content)
        {
            var bag = host.GetSharedExportedValue<IDiscoveryManager>().ResolveContentToResourceData<IReadOnlyPropertyBag>(content);
            var itemName = bag?.GetPropertyOrDefault(AttributeTag.DriverItemName0, null) as string;
            return Task.FromResult(string.IsNullOrEmpty(itemName) ? null : itemName);
        }
    }
}

namespace NationalInstruments.SystemApi
{
    public enum PropertyType
    {
        Boolean,
        String,
    }

    public sealed record AttributeTag(int Id, PropertyType Type)
    {
        public static readonly AttributeTag DriverItemName0 = new AttributeTag(0x01000001, PropertyType.String);
    }

    public interface IReadOnlyPropertyBag
    {
        object GetPropertyOrDefault(AttributeTag tag, object defaultValue);

        IEnumerable<KeyValuePair<string, string>> GetItemNamesByExpert();
    }

    public sealed class PropertyBag : IReadOnlyPropertyBag
    {
        private readonly Dictionary<AttributeTag, object> _properties = new Dictionary<AttributeTag, object>();
        private readonly List<KeyValuePair<string, string>> _itemNames = new List<KeyValuePair<string, string>>();

        public void SetProperty(AttributeTag tag, object value) => _properties[tag] = value;

        public void AddItemName(string expertName, string itemName) => _itemNames.Add(new KeyValuePair<string, string>(expertName, itemName));

        public object GetPropertyOrDefault(AttributeTag tag, object defaultValue) =>
            _properties.TryGetValue(tag, out var value) ? value : defaultValue;

        public IEnumerable<KeyValuePair<string, string>> GetItemNamesByExpert() => _itemNames;
    }

    public interface ISystemApiBackEnd
    {
    }
}

namespace NationalInstruments.SystemApi.SystemManagement
{
    public interface IDiscoveryModificationContext
    {
        void UpdateSymbolFromBag<T>(IReadOnlyPropertyBag bag, AttributeTag tag, DynamicPropertySymbol<T> symbol, ISystemModelContent content, Func<object, T> convert);

        void SetValue<T>(ISystemModelContent content, DynamicPropertySymbol<T> symbol, T value);
    }

    public sealed class DiscoveryModificationContext : IDiscoveryModificationContext
    {
        private static readonly object Missing = new object();

        public void UpdateSymbolFromBag<T>(IReadOnlyPropertyBag bag, AttributeTag tag, DynamicPropertySymbol<T> symbol, ISystemModelContent content, Func<object, T> convert)
        {
            var value = bag.GetPropertyOrDefault(tag, Missing);
            if (value != Missing)
            {
                SetValue(content, symbol, convert(value));
            }
        }

        public void SetValue<T>(ISystemModelContent content, DynamicPropertySymbol<T> symbol, T value) =>
            ((SystemModelContent)content).SetValue(symbol, value);
    }

    public interface IResourceChangeContext
    {
    }

    public sealed class ResourceChangeDescriptor
    {
    }

    public enum ResourceChangeMode
    {
        Add,
        Remove,
        Modify,
    }

    public abstract class SystemApiResourceChangeService
    {
        public void UpdateContent(ISystemApiBackEnd backEnd, ISystemModelContent content, IReadOnlyPropertyBag bag, IDiscoveryModificationContext context) =>
            UpdateContentFromBag(backEnd, content, bag, context);

        public void ApplyChange(ISystemApiBackEnd backEnd, ResourceChangeDescriptor changeDescriptor, PropertyBag bag, IResourceChangeContext context) =>
            ApplyChangeToBag(backEnd, changeDescriptor, bag, context);

        public bool SupportsDeployment(ResourceChangeMode mode) => SupportsChangeModeForDeployment(mode);

        protected virtual void UpdateContentFromBag(ISystemApiBackEnd backEnd, ISystemModelContent content, IReadOnlyPropertyBag bag, IDiscoveryModificationContext context)
        {
        }

        protected virtual void ApplyChangeToBag(ISystemApiBackEnd backEnd, ResourceChangeDescriptor changeDescriptor, PropertyBag bag, IResourceChangeContext context)
        {
        }

        protected virtual bool SupportsChangeModeForDeployment(ResourceChangeMode mode) => false;
    }

    // Plain stand-in for the host's shared driver service: it changes nothing.
    public class SharedDriverSpecificSystemApiResourceChangeService : SystemApiResourceChangeService
    {
    }

    public static class SystemApiKindServiceUtilities
    {
        public static void RegisterSystemApiResourceChangeService<TKind>(IProcessServiceBuilderHelper helper, SystemApiResourceChangeService service) =>
            helper.RegisterService<SystemApiResourceChangeService, TKind>(service);
    }
}
