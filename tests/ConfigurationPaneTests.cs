/*
 * Checks the configuration pane that the plugin's one command content service builds for a Sync
 * module, and the commands that pane offers. Each test discovers a module through PluginHost with
 * a property bag from Bag and renders the pane with Pane. It then either reads the pane's lines or
 * picks a command by its unique id to check when the command is disabled and what it launches.
 * Launch results are read back from static recorders on UtilityLauncher and
 * NiMaxLauncherUtilities, so their values carry over between tests, and each check follows a call
 * that overwrites the value it reads.
 */
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.MetaDiagram.Design;
using NationalInstruments.SourceModel;
using NationalInstruments.Sync.SystemDesign.SystemModel;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemManagement;
using Xunit;

namespace NationalInstruments.Sync.SystemDesign.Tests
{
    public class ConfigurationPaneTests
    {
        private readonly PluginHost _host = new PluginHost();

        /// <summary>
        /// Builds a discovery bag. The test-panel flag is always written, false by default, under
        /// the same tag that ServiceTests calls SupportTestPanel; AttributeTag is a record, so this
        /// new instance compares equal to that key. The VISA resource name goes in as an item name
        /// under the ni-visa expert, and the driver name goes under DriverItemName0; passing null
        /// leaves either one out.
        /// </summary>
        private static PropertyBag Bag(string visa = null, string driver = null, bool testPanel = false)
        {
            var bag = new PropertyBag();
            bag.SetProperty(new AttributeTag(0x02006000, PropertyType.Boolean), testPanel);
            if (visa != null)
            {
                bag.AddItemName("ni-visa", visa);
            }
            if (driver != null)
            {
                bag.SetProperty(AttributeTag.DriverItemName0, driver);
            }
            return bag;
        }

        /// <summary>
        /// Asserts that exactly one CommandContentService is registered for the Sync module kind
        /// and lets it fill a fresh context. A new pane is built on every call, so a change to the
        /// module, such as IsInRemoteSystem, shows up in the next pane.
        /// </summary>
        private CommandPresentationContext Pane(SystemModelContent module)
        {
            var context = new CommandPresentationContext(module);
            Assert.Single(_host.Services.GetServices<CommandContentService>(SyncModuleKind.Name)).CreateConfigurationPaneCommandContent(context, module);
            return context;
        }

        /// <summary>
        /// Single throws unless exactly one command carries the id.
        /// </summary>
        private static Command CommandWithId(CommandPresentationContext pane, string uniqueId) =>
            pane.Commands.OfType<Command>().Single(c => c.UniqueId == uniqueId);

        [Fact]
        public void PaneShowsWhatTheDiscoveredModuleSupports()
        {
            var module = _host.Discover("NI PXI-6683", "PXI1", Bag("PXI1Slot2", "Sync0", testPanel: true));
            Assert.Equal(new[]
            {
                "Open soft front panel",
                "Configuration pane",
                "  Status button: NI PXI-6683 (ConnectionStatus)",
                "  Device details (category layout)",
                "    Resource name (static text): PXI1Slot2",
                "  Behavior",
                "    Sync configuration",
                "  Device routes button: NI PXI-6683 (Sync.DeviceRoutesCommand)",
            }, Pane(module).Lines);

            // A module in a remote system loses the Behavior section, which held the Sync
            // configuration entry.
            module.IsInRemoteSystem = true;
            Assert.DoesNotContain("  Behavior", Pane(module).Lines);

            // A module taken straight from the catalog has not gone through Discover, and its pane
            // has only the status and device routes buttons, each labelled with the name set here.
            var undiscovered = _host.BuildCatalog().Single(b => b.Model == "NI PXIe-6674").Root;
            undiscovered.Name = "Sync";
            Assert.Equal(new[]
            {
                "Configuration pane",
                "  Status button: Sync (ConnectionStatus)",
                "  Device routes button: Sync (Sync.DeviceRoutesCommand)",
            }, Pane(undiscovered).Lines);
        }

        [Fact]
        public void SoftFrontPanelLaunchesWithTheControllerAndDriverItemName()
        {
            var module = _host.Discover("NI PXIe-6674T", "PXI1", Bag(driver: "Sync0", testPanel: true));
            var softFrontPanel = CommandWithId(Pane(module), "Sync.LaunchSoftFrontPanelCommand");

            // The first launch passes the controller name and the driver item name. Removing the
            // module's controller entry, or discovering a module without a driver item name,
            // leaves the arguments empty.
            softFrontPanel.Execute(module, null);
            Assert.EndsWith(@"\{EF6B5EDA-65A0-421b-B4B5-2F5F4BF2011F}", UtilityLauncher.LastRegistryPath);
            Assert.Equal("/host:PXI1 /dev:Sync0", UtilityLauncher.LastArguments);

            _host.Discovery.Controllers.Remove(module);
            softFrontPanel.Execute(module, null);
            Assert.Equal(string.Empty, UtilityLauncher.LastArguments);

            var withoutDriver = _host.Discover("NI PXIe-6672", "PXI1", Bag(testPanel: true));
            CommandWithId(Pane(withoutDriver), "Sync.LaunchSoftFrontPanelCommand").Execute(withoutDriver, null);
            Assert.Equal(string.Empty, UtilityLauncher.LastArguments);
        }

        [Fact]
        public void SyncConfigurationLaunchesOnlyWhenTheUtilityIsReady()
        {
            var module = _host.Discover("NI PXI-6683H", "PXI1", Bag());
            var configuration = CommandWithId(Pane(module), "Sync.SyncConfigurationCommand");

            // The command is disabled while the utility is not installed, and also while the
            // previous launch task is unfinished. A TaskCompletionSource task that is never
            // completed keeps the last launch pending.
            NiMaxLauncherUtilities.IsInstalled = false;
            Assert.True(configuration.IsDisabled(module));
            NiMaxLauncherUtilities.IsInstalled = true;
            NiMaxLauncherUtilities.LastLaunch = new TaskCompletionSource().Task;
            Assert.True(configuration.IsDisabled(module));
            NiMaxLauncherUtilities.LastLaunch = Task.CompletedTask;
            Assert.False(configuration.IsDisabled(module));

            // With no driver item name in the resolved bag, FormatMaxArgumentAsync gives null, and
            // the launch uses this fixed id with a time limit of 5000. Once the discovery manager
            // resolves a bag that has DriverItemName0, that name becomes the argument.
            configuration.Execute(module, null);
            Assert.Equal(("{445BED7A-A46D-419A-83AF-EB9A5F6E63ED}", 5000), (NiMaxLauncherUtilities.LastArgument, NiMaxLauncherUtilities.LastTimeLimit));

            _host.Manager.ResourceData[module] = Bag(driver: "Sync1");
            configuration.Execute(module, null);
            Assert.Equal("Sync1", NiMaxLauncherUtilities.LastArgument);
        }
    }
}
