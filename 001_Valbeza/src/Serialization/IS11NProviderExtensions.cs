/*
 * Extension wrappers let callers pack an image or an external object through an IS11NProvider
 * reference that may be null. When the reference is null a developer assertion fires and an empty
 * string comes back instead of an exception; otherwise the call passes straight to the provider
 * and its result is returned unchanged.
 */
using Valbeza.Wpf;
using System.IO.Packaging;
using System.Reflection;
using System.Xml.Serialization;
using Valbeza.Wpf.ImageManipulation;

namespace Valbeza.Serialization
{
    public static class IS11NProviderExtensions
    {
        /// <summary>
        /// Wrapper metod to handle non-initialized s11n provider
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="pictureInfo"></param>
        /// <returns></returns>
        public static string PackImageExt(this IS11NProvider provider, ImagePackagingInformation pictureInfo)
        {
            // The empty string is the result callers get when no provider is set.
            var packagedFileName = string.Empty;

            // Extension methods can be called on a null receiver, so this check runs instead of a
            // NullReferenceException at the call site.
            if (provider == null)
            {
                DebugTools.DevAssert(false, "Missing S11NProvider initialization can't call PackImage");
            }
            else
            {
                packagedFileName = provider.PackImage(pictureInfo);
            }

            return packagedFileName;
        }

        public static string PackExternalObjectExt(this IS11NProvider provider, string sourceFileName, string excelUniqueId, ExternalObjectType objType)
        {
            var packagedFileName = string.Empty;

            if (provider == null)
            {
                // Dev assert
                DebugTools.DevAssert(false, "Missing S11NProvider initialization can't call PackImage");
            }
            else
            {
                packagedFileName = provider.PackExternalObject(sourceFileName, excelUniqueId, objType);
            }

            return packagedFileName;
        }
    }
}
