/*
 * Builds the commands shown for a sync device in the configuration pane: a soft front panel
 * launcher, a read-only resource name, a button that starts the configuration utility, and status
 * and device route buttons. Which of these appear depends on boolean symbols set on the content,
 * and on whether the matching discovery content is rooted and has a resource name. The soft front
 * panel command gets its argument string from GetSoftFrontPanelArguments. That method combines the
 * controller's hardware alias with the driver item name resolved through the discovery manager.
 */
using System;
using System.Threading.Tasks;
using NationalInstruments.Core;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel;
using NationalInstruments.Sync.SystemDesign.Resources;
using NationalInstruments.Sync.SystemDesign.SystemModel;
using NationalInstruments.SoftFrontPanel.Design;
using NationalInstruments.Design;
using NationalInstruments.MetaDiagram.Design;
using NationalInstruments.Shell;
using NationalInstruments.Shell.ViewModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Sync.SystemDesign.SystemDiagram
{
    internal class SyncDeviceCommandContentService : CommandContentService
    {
        /// <summary>
        /// The path where the launch location of the driver utilities are specified.
        /// </summary>
        internal const string SoftFrontPanelKey =
            @"SOFTWARE\National Instruments\UIXML\LaunchableApps\{EF6B5EDA-65A0-421b-B4B5-2F5F4BF2011F}";

        /// <summary>
        /// DomainId is a const, so its value is already usable here even though it is declared on
        /// the next line.
        /// </summary>
        internal static readonly string DeviceRoutesUniqueId = ContextHelpHelper.CreateCommandHelpId(DomainId, "DeviceRoutesCommand");
        private const string DomainId = "Sync";

        /// <summary>
        /// This command displays the device soft front panel.
        /// </summary>
        public static readonly ICommandEx SoftFrontPanel = new UtilityLauncherCommandBuilder()
            .WithLabelTitle(LocalizedStrings.SoftFrontPanel)
            .WithUniqueId(DomainId, "LaunchSoftFrontPanelCommand")
            .WithNotInstalledHelpId(DomainId, "SoftFrontPanelNotInstalled")
            .WithRequiredKeywords(OSInformation.WindowsKeyword)
            .WithWeight(0.6)
            .WithRegistryPath(SoftFrontPanelKey)
            .WithArgumentSelector(GetSoftFrontPanelArguments)
            .ToCommand();

        /// <summary>
        /// Shows the resource name as read-only text and prefers the value held by the discovery
        /// content.
        /// </summary>
        public static readonly ICommandEx ResourceNameCommand = new TextCommandBuilder()
            .WithLabelTitle(LocalizedStrings.ResourceNameTitle)
            .WithUniqueId( DomainId, "DisplayResourceNameCommand")
            .WithWeight(.11)
            .WithDiscoveryContentPreferred()
            .WithReadOnlySymbol( SyncSymbols.ResourceName)
            .ToCommand();

        /// <summary>
        /// The action starts the launch without awaiting it. The command stays disabled while the
        /// utility is not installed or the previous launch task has not completed, so a second
        /// launch cannot start over a running one.
        /// </summary>
        public static readonly ICommandEx SyncConfiguration = new ContentActionCommandBuilder()
           .WithLabelTitle(LocalizedStrings.SyncConfiguration)
           .WithUniqueId(DomainId, "SyncConfigurationCommand")
           .WithRequiredKeywords(OSInformation.WindowsKeyword)
           .WithDiscoveryContentRequired()
           .WithCommandAction(
           (c, site) => AsyncHelpers.IgnoreAwait(LaunchApplicationAsync(c)))
           .AsDisabledWhen(_ => !NiMaxLauncherUtilities.IsInstalled || !NiMaxLauncherUtilities.LastLaunch.IsCompleted)
           .ToCommand();

        /// <summary>
        /// Creates the commands and help targets associated with the device for the specified context.
        /// </summary>
        protected override void CreateConfigurationPaneCommandContentCore(ICommandPresentationContext context, ISystemModelContent content)
        {
            // The soft front panel command is created outside the configuration pane scope, and
            // only when the test panel symbol is true.
            if (content.CheckValueIsTrue(SyncSymbols.IsTestPanelSupported))
            {
                context.CreateSoftFrontPanelCommandContent(SoftFrontPanel);
            }
            // Items added inside this using block are placed in the configuration pane content.
            using (context.AddConfigurationPaneContent())
            {
                context.AddStatusButtonContent(content, MonitorDataTypes.ConnectionStatus);
                // The resource name row appears only when the matching discovery content is rooted
                // and has the resource name set.
                if (DiscoveryContentSupportsSymbol(content, SyncSymbols.ResourceName))
                {
                    using (context.AddGroup(DeviceDetailsCommands.Group, CategoryLayoutFactory.ForConfigurationPane))
                    {
                        context.Add(ResourceNameCommand, StaticTextFactory.ForConfigurationPane);
                    }
                }
                // Configuration is offered only when the content is marked as supporting it and
                // does not belong to a remote system.
                if(content.CheckValueIsTrue(SyncSymbols.SupportsConfiguration) && !DiscoveryUtilities.IsContentInRemoteSystem(content))
                {
                    using(context.AddGroup(ResourceCommands.BehaviorGroup))
                    {
                        context.Add(SyncConfiguration);
                    }
                }
                context.AddDeviceRoutesButtonContent(content, DeviceRoutesUniqueId);
            }
        }


        /// <summary>
        /// Asynchronously Launch niMax if installed or open the native web browser to download niMax
        /// </summary>
        private static async Task LaunchApplicationAsync(ISystemModelContent content)
        {
            // If argument formatting yields null, the fixed identifier string is passed in its
            // place.
            await NiMaxLauncherUtilities.LaunchApplicationAsync(await NiMaxLauncherUtilities.FormatMaxArgumentAsync(content.Curator.Host, content)??
               "{445BED7A-A46D-419A-83AF-EB9A5F6E63ED}", 5000);
        }

        private bool DiscoveryContentSupportsSymbol(ISystemModelContent content,
            DynamicPropertySymbol<string> symbol)
        {
            var discoveryContent = DiagramDiscoveryUtilities.FindMatchingDiscoveryContent(content);
            // Because && short-circuits, the resource name value is checked only on rooted
            // discovery content.
            return discoveryContent.IsRooted() && discoveryContent.IsValueSet(symbol);
        }

        /// <summary>
        /// Retrieves the resource name used to launch the soft front panel.
        /// </summary>
        private static string GetSoftFrontPanelArguments(ISystemModelContent content)
        {
            var arguments = string.Empty;
            // The single & runs both lookups even when the first one fails; the arguments stay
            // empty unless both succeed.
            if (TryGetHostname(content, out string hostname) &
                TryGetHardwareResourceName(content, out string driverResourceName))
            {
                // For example, hostname PXI1 and driver name Sync0 give "/host:PXI1 /dev:Sync0".
                arguments= $"/host:{hostname} /dev:{driverResourceName}";
            }

            return arguments;
        }

        private static bool TryGetHostname(ISystemModelContent content, out string hostname)
        {
            var controller = content.Curator.Host.GetSharedExportedValue<IDiscoveryCatalog>()
                .GetControllerOfSystem(content);
            // A system with no controller yields false with a null hostname.
            if(controller is null)
            {
                hostname = null;
                return false;
            }
            else
            {
                // The hostname is the controller's hardware alias; the method returns false when
                // that alias is not set.
                return controller.TryGetValue(DiscoverySymbols.HardwareAlias, out hostname);
            }
        }

        private static bool TryGetHardwareResourceName(ISystemModelContent content, out string uniqueName)
        {
            var resource = content.Curator.Host
               .GetSharedExportedValue<IDiscoveryManager>()
               .ResolveContentToResourceData<IReadOnlyPropertyBag>(content);

             // A missing driver item name falls back to an empty string, which makes the method
             // return false.
             uniqueName = (string)resource.GetPropertyOrDefault(
                AttributeTag.DriverItemName0, string.Empty);
             return !string.IsNullOrEmpty(uniqueName);

        }
    }
}
