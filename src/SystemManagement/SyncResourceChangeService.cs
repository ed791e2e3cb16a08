/*
 * Copies discovered hardware data from the property bag into the system model content. The test
 * panel tag becomes IsTestPanelSupported, and the item name reported by the VISA expert becomes
 * ResourceName.
 */
using NationalInstruments.SourceModel;
using NationalInstruments.Sync.SystemDesign.SystemModel;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemManagement;
using System.Linq;

namespace NationalInstruments.Sync.SystemDesign.SystemManagement
{
    /// <summary>
    /// Synchronizes the data to/from system model and bag.
    /// </summary>
    public class SyncResourceChangeService : SystemApiResourceChangeService
    {
        /// <summary>
        /// Only the item name reported under this expert key is used as the resource name.
        /// </summary>
        internal const string VisaExpertName = "ni-visa";

        protected override void UpdateContentFromBag(
             ISystemApiBackEnd backEnd,
             ISystemModelContent content,
             IReadOnlyPropertyBag bag,
             IDiscoveryModificationContext context)
        {
            // The raw tag value is cast to bool before it is stored in the symbol.
            context.UpdateSymbolFromBag(
                bag,
                SyncCustomTags.SupportTestPanel,
                SyncSymbols.IsTestPanelSupported,
                content,
                x => (bool)x);
            // Takes the first matching entry; FirstOrDefault yields null when there is none.
            var resourceName = bag.GetItemNamesByExpert()
                .Where(e => e.Key == VisaExpertName)
                .Select(x => x.Value)
                .FirstOrDefault();
            // When the name is null or empty, ResourceName is left unchanged rather than cleared.
            if(!string.IsNullOrEmpty(resourceName))
            {
                context.SetValue(content, SyncSymbols.ResourceName, resourceName);
            }
        }

        protected override void ApplyChangeToBag(
               ISystemApiBackEnd backEnd,
               ResourceChangeDescriptor changeDescriptor,
               PropertyBag bag,
               IResourceChangeContext context)
        {
        }

        /// <summary>
        /// Returns false for every mode.
        /// </summary>
        protected override bool SupportsChangeModeForDeployment(ResourceChangeMode mode) => false;
    }
}
