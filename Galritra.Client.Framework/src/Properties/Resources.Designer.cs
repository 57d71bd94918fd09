namespace Galritra.Client.Framework.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galritra.Client.Framework.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A fix is available..
        /// </summary>
        internal static string MessageFixUpdate
        {
            get
            {
                return ResourceManager.GetString("MessageFixUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The server did not answer the request..
        /// </summary>
        internal static string MessageHttpResponseFailed
        {
            get
            {
                return ResourceManager.GetString("MessageHttpResponseFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A major update is available..
        /// </summary>
        internal static string MessageMajorUpdate
        {
            get
            {
                return ResourceManager.GetString("MessageMajorUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to A minor update is available..
        /// </summary>
        internal static string MessageMinorUpdate
        {
            get
            {
                return ResourceManager.GetString("MessageMinorUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You are not signed in..
        /// </summary>
        internal static string MessageNoAccessToken
        {
            get
            {
                return ResourceManager.GetString("MessageNoAccessToken", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Update.
        /// </summary>
        internal static string TitleUpdate
        {
            get
            {
                return ResourceManager.GetString("TitleUpdate", resourceCulture);
            }
        }
    }
}
