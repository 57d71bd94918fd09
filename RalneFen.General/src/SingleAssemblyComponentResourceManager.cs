using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace RalneFen.General
{
    /// <summary>
    /// A ComponentResourceManager that reads a type's resources from that type's own assembly only
    /// (no satellite assemblies): the neutral set, then culture sets embedded in the same assembly
    /// under "Name.culture.resources", falling back to the parent culture.
    /// </summary>
    public class SingleAssemblyComponentResourceManager : ComponentResourceManager
    {
        private readonly Type _contextTypeInfo;
        private CultureInfo _neutralResourcesCulture;

        public SingleAssemblyComponentResourceManager(Type t) : base(t)
        {
            _contextTypeInfo = t;
        }

        protected override ResourceSet InternalGetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
        {
            ResourceSet rs = (ResourceSet)ResourceSets[culture];
            if (rs == null)
            {
                if (_neutralResourcesCulture == null)
                {
                    _neutralResourcesCulture = GetNeutralResourcesLanguage(_contextTypeInfo.Assembly);
                }

                // The neutral culture (and the invariant one) read the main resources.
                if (_neutralResourcesCulture.Equals(culture) || culture.Equals(CultureInfo.InvariantCulture))
                {
                    culture = CultureInfo.InvariantCulture;
                }
                string resourceFileName = GetResourceFileName(culture);

                var store = _contextTypeInfo.Assembly.GetManifestResourceStream(_contextTypeInfo, resourceFileName)
                            ?? _contextTypeInfo.Assembly.GetManifestResourceStream(resourceFileName);

                if (store != null)
                {
                    // Read as the resources were written: plain or pre-serialized (images).
                    rs = new ResourceSet(new System.Resources.Extensions.DeserializingResourceReader(store));
                    AddResourceSet(ResourceSets, culture, ref rs);
                }
                else if (tryParents && !culture.Equals(CultureInfo.InvariantCulture))
                {
                    rs = InternalGetResourceSet(culture.Parent, createIfNotExists, tryParents);
                }
            }
            return rs;
        }

        private static void AddResourceSet(Hashtable localResourceSets, CultureInfo culture, ref ResourceSet rs)
        {
            lock (localResourceSets)
            {
                ResourceSet existingSet = (ResourceSet)localResourceSets[culture];
                if (existingSet != null)
                {
                    if (!Equals(existingSet, rs))
                    {
                        rs.Dispose();
                        rs = existingSet;
                    }
                }
                else
                {
                    localResourceSets.Add(culture, rs);
                }
            }
        }
    }
}
