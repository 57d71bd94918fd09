/*
 * Groups two integer enums used as parameter constants. The first picks a solid interference check
 * mode. The second uses zero for alwaysShow and a distinct power of two for every other member, so
 * hideOverlapped with isShadow is 2 + 64 = 66.
 */
using System;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// EntityParameterConst used for setting constants on the entityParameter
    /// </summary>
    [DoNotPruneType]
    [DoNotObfuscateType]
    [Serializable]
    public class EntityParameterConst
    {
        public enum SolidInterferenceMode : int
        {
            NoCheck = 0,
            CheckAllObjects = 1,
            CheckConnectedOnly = 2
        }

        public enum DisplayMode2d : int
        {
            alwaysShow = 0,
            doNotShow = 1,
            hideOverlapped = 2,
            omitOverlapped = 4,
            hideOverlappedConditional = 8,
            showAimedTowardsViewer = 16,
            showTopBottomFrontBack = 32,
            isShadow = 64,
            omitTotalOverlap = 128,
            hideTotalOverlap = 256
        }
    }
}
