namespace Galritra.Client.Framework.Models
{
    /// <summary>
    /// One registry value: the key path is BasePath\SubKey.
    /// </summary>
    public class RegistryItem
    {
        public string BasePath { get; set; }
        public string SubKey { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
