/*
 * Checks the services the plugin registers for the Sync module kind: the context help key, the
 * required driver software for each platform, and the resource change services that copy discovery
 * data onto module content. Each test builds its own PluginHost and looks the services up by the
 * module kind name.
 */
using System;
using System.Linq;
using NationalInstruments.PlatformFramework;
using NationalInstruments.SourceModel;
using NationalInstruments.Sync.SystemDesign.SystemModel;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemManagement;
using Xunit;

namespace NationalInstruments.Sync.SystemDesign.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// This is the same tag value and type that the configuration pane tests write.
        /// AttributeTag is a record, so any instance with these values finds the same bag entry.
        /// </summary>
        private static readonly AttributeTag SupportTestPanel = new AttributeTag(0x02006000, PropertyType.Boolean);

        [Theory]
        [InlineData("NI PXIe-6674T", "PXIe-6674T")]
        [InlineData("pxie6674", "PXIe-6674")]
        [InlineData("pxi-6683h", "PXI-6683h")]
        [InlineData("MySync", "MySync")]
        public void HelpKeyIsTheHyphenatedPxiNameInProperCase(string name, string helpKey)
        {
            var help = Assert.Single(new PluginHost().Services.GetServices<IContextHelpProcessService>(SyncModuleKind.Name, ProcessKind.Name));

            Assert.Equal(helpKey, help.GetHelpKey(new SystemModelContent { Name = name }));
        }

        [Fact]
        public void RequiredSoftwareIsTheSyncDriverWithAMinimumForEachPlatform()
        {
            var software = Assert.Single(new PluginHost().Services.GetServices<RequiredSoftwareService>(SyncModuleKind.Name));

            // Each platform, asked for alone, gets exactly one package, ni-sync, marked required
            // and carrying that platform's own minimum version.
            foreach (var (platform, minimum) in new[] { (PlatformSupportType.WindowsPc, "17.5.0"), (PlatformSupportType.LinuxRt64, "21.3.0"), (PlatformSupportType.Linux64, "22.8.0") })
            {
                var package = Assert.Single(software.GetRequiredPackages(platform));
                Assert.Equal(("ni-sync", true, minimum), (package.PackageName, package.IsRequired, package.MinimumRequiredVersion));
            }
        }

        [Fact]
        public void DiscoveryUpdatesTestPanelSupportAndResourceNameFromTheBag()
        {
            var services = new PluginHost().Services.GetServices<SystemApiResourceChangeService>(SyncModuleKind.Name).ToList();
            // Two change services answer for the kind, and the Sync one must come first; each call
            // below goes to both, in that order.
            Assert.Equal(2, services.Count);
            Assert.Equal("SyncResourceChangeService", services[0].GetType().Name);
            var content = new SystemModelContent();
            var bag = new PropertyBag();
            bag.SetProperty(SupportTestPanel, true);
            // The ni-dmm name and the second VISA name show that only the first ni-visa item name
            // becomes the resource name.
            bag.AddItemName("ni-dmm", "Dmm0");
            bag.AddItemName("ni-visa", "PXI1Slot2");
            bag.AddItemName("ni-visa", "PXI1Slot3");

            services.ForEach(s => s.UpdateContent(null, content, bag, new DiscoveryModificationContext()));
            Assert.True(content.CheckValueIsTrue(SyncSymbols.IsTestPanelSupported));
            Assert.Equal("PXI1Slot2", content.GetValue(SyncSymbols.ResourceName));

            var bagWithoutVisaName = new PropertyBag();
            bagWithoutVisaName.SetProperty(SupportTestPanel, false);
            // A later bag without any VISA name turns test panel support off but leaves the
            // earlier resource name in place.
            services.ForEach(s => s.UpdateContent(null, content, bagWithoutVisaName, new DiscoveryModificationContext()));
            Assert.False(content.CheckValueIsTrue(SyncSymbols.IsTestPanelSupported));
            Assert.Equal("PXI1Slot2", content.GetValue(SyncSymbols.ResourceName));

            // Applying a change leaves the bag as it was: no item names are added and the flag
            // stays false. No service supports deployment for any change mode.
            services.ForEach(s => s.ApplyChange(null, new ResourceChangeDescriptor(), bagWithoutVisaName, null));
            Assert.Empty(bagWithoutVisaName.GetItemNamesByExpert());
            Assert.Equal(false, bagWithoutVisaName.GetPropertyOrDefault(SupportTestPanel, null));
            Assert.DoesNotContain(Enum.GetValues<ResourceChangeMode>(), mode => services.Any(s => s.SupportsDeployment(mode)));
        }
    }
}
