/*
 * Holds a custom boolean attribute tag that is read from the property bag to learn whether the
 * test panel is supported.
 */
using NationalInstruments.SystemApi;

namespace NationalInstruments.Sync.SystemDesign.SystemManagement
{
    internal static class SyncCustomTags
    {
        public static readonly AttributeTag SupportTestPanel =
            new AttributeTag(0x02006000, PropertyType.Boolean);
    }
}
