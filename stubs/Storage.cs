// Stand-in for XNA Framework 3.1 (not the real library): the title's folder.
namespace Microsoft.Xna.Framework.Storage
{
    public static class StorageContainer
    {
        public static string TitleLocation { get { return System.AppDomain.CurrentDomain.BaseDirectory; } }
    }
}
