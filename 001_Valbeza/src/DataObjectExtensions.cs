/*
 * Stores and reads a RichTextEmbeddedItemsInfo value on any IDataObject under the format name that
 * WpfClipboard registers.
 */
using System.Windows;

namespace Valbeza
{
   public static class DataObjectExtensions
   {
      public static void SetTextWithEmbeddedItemsInfo(this IDataObject dataObject, RichTextEmbeddedItemsInfo data)
      {
         dataObject.SetData(WpfClipboard._richTextEmbeddedItemsInfo, data);
      }

      public static bool HasTextWithEmbeddedItemsInfo(this IDataObject dataObject)
      {
         return dataObject.GetDataPresent( WpfClipboard._richTextEmbeddedItemsInfo );
      }

      public static RichTextEmbeddedItemsInfo? GetTextWithEmbeddedItemsInfo(this IDataObject dataObject)
      {
         // Presence is checked first, so an absent format gives null rather than a cast of a
         // missing value.
         if(!HasTextWithEmbeddedItemsInfo( dataObject ))
            return null;

         return (RichTextEmbeddedItemsInfo?)dataObject.GetData( WpfClipboard._richTextEmbeddedItemsInfo );

      }
   }
}
