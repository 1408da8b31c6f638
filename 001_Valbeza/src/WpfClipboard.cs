/*
 * Wraps the WPF Clipboard, through the IClipboard interface, for the application's own data and
 * for text and images. Custom format names are registered once in static fields and shared with
 * DataObjectExtensions. Static helpers fill a DataObject with an s-expression, compressed XAML,
 * RTF or a PNG image, and SetDataObjectToClipboard places it on the clipboard with retries; the
 * instance methods read the same formats back. Current returns Default unless Override has
 * installed a replacement, which the returned object removes again when disposed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Xml;
using MindTouch.IO;
using Valbeza.IO;
using Valbeza.Services;
using Valbeza.Undo;
using Valbeza.Wpf;
using ImageWriter = System.Windows.Media.Imaging.BitmapEncoder;

namespace Valbeza
{
   public class WpfClipboard : IClipboard
   {
      /// <summary>
      /// Used by Current whenever no override is installed.
      /// </summary>
      public static readonly WpfClipboard Default = new WpfClipboard();
      private static IClipboard _current;

      /// <summary>
      /// GetDataFormat registers each name once, at type initialization, so every copy and paste
      /// uses the same format.
      /// </summary>
      private static readonly string _xmlSpreadsheetDataType = DataFormats.GetDataFormat("XML Spreadsheet").Name;
      private static readonly string _primeXamlStreamCompressed = DataFormats.GetDataFormat("PrimeXamlStreamCompressed").Name;
      private static readonly string _mathNodeSExpression = DataFormats.GetDataFormat("MathNodeSExpression").Name;
      internal static readonly string _richTextEmbeddedItemsInfo = DataFormats.GetDataFormat("RichTextEmbeddedItemsInfoDataFormat").Name;
      private static readonly string _canPasteIntoTextRegion = DataFormats.GetDataFormat("CanPasteIntoTextRegion").Name;

      public static IClipboard Current => _current ?? Default;

      /// <summary>
      /// Overrides nest: each returned object restores the clipboard that was current when it was
      /// created, so they must be disposed in reverse order. Restoring null makes Current fall back
      /// to Default.
      /// </summary>
      public static IDisposable Override(IClipboard clipboard)
      {
         var disposable = new ClipboardOverride(_current);
         _current = clipboard;
         return disposable;
      }

      public void Clear()
      {
         Clipboard.Clear();
      }

      public string GetText()
      {
         return Clipboard.GetText();
      }

      public void SetText(string text)
      {
         SafeClipboardAction(() => Clipboard.SetText(text));
      }

      private static void SafeClipboardAction( Action clipboardAction )
      {
         // At most ten attempts, with a 10 ms sleep after each failure; success breaks out before
         // the sleep. If all attempts fail, the last exception is dropped and the call returns
         // normally.
         for ( var i = 0; i < 10; i++ )
         {
            try
            {
               clipboardAction.Invoke();
               break;
            }
            catch
            {
            }
            System.Threading.Thread.Sleep( 10 );
         }
      }

      public static void SetDataObjectToClipboard( IDataObject dataObject, bool copy = false )
      {
         // With copy false, the data is not required to stay on the clipboard once the application
         // exits.
         SafeClipboardAction( () => Clipboard.SetDataObject( dataObject, copy ) );
      }

      /// <param name="sExpression"> Formula to be set to the clipboard </param>
      public static bool CopySExpressionToDataObject( IDataObject dataObject, string sExpression )
      {
         dataObject.SetData( _mathNodeSExpression, sExpression );
         return true;
      }

      public static bool CopyPrimeXamlToDataObject( IDataObject dataObject, object item, int itemsCount )
      {
         try
         {
            // The DeflateStream leaves ms open, so disposing the writer and compressor flushes all
            // compressed bytes into ms while ms survives to be stored.
            var ms = new ChunkedMemoryStream();
            using(var dstream = new DeflateStream( ms, CompressionMode.Compress, true ))
            {
               using(var writer = new StreamWriter( dstream ))
               {
                  XamlWriter.Save( item, writer );
               }
            }
            // ms is stored with its position at the end of the written data; GetPrimeObject
            // rewinds it before reading.
            dataObject.SetData( _primeXamlStreamCompressed, ms);

            // Example: 0 or 1 item gives true, 2 or more gives false; CanPasteIntoTextRegion reads
            // this flag back.
            var canPasteIntoTextRegion = itemsCount < 2;
            dataObject.SetData( _canPasteIntoTextRegion, canPasteIntoTextRegion);
            return true;
         }
         catch(TargetInvocationException e)
         {
            // A failure that wraps an ApplicationException shows its message as a warning; every
            // other failure is ignored, and the method returns false.
            var applicationException = e.InnerException as ApplicationException;
            if(applicationException != null)
            {
               AppServiceRegistry.GetService<IMessageBoxManager>().ShowWarning( applicationException.Message, WpfUtils.ApplicationFullName );
            }
         }
         catch
         {
         }
         return false;
      }

      public static bool CopyRtfStringToDataObject(DataObject dataObject, string rtfString)
      {
         dataObject.SetData( DataFormats.Rtf, rtfString );
         return true;
      }

      public static bool CopyItemAsImageToDataObject(DataObject dataObject, object whiteboardItem)
      {
         var item = whiteboardItem as FrameworkElement;
         // Only a FrameworkElement is rendered; anything else returns false without touching the
         // data object.
         if(item == null)
         {
            return false;
         }

         try
         {
            var image = ImageUtils.CreatePngFromElement( item );
            dataObject.SetImage((BitmapSource)image);
            return true;
         }
         catch
         {
         }

         return false;
      }

      public bool HasText()
      {
         return Clipboard.ContainsText();
      }

      /// <summary>
      /// Creates a .bmp stream that the caller is responsible for closing
      /// </summary>
      private static void CreateBitmapFromDib(Stream dib, Stream outStream)
      {
         // A clipboard DIB lacks the 14-byte file header of a .bmp file; this method rebuilds that
         // header and appends the whole DIB after it. The DIB's first field is the info header
         // size.
         var reader = new BinaryReader( dib );
         int headerSize = reader.ReadInt32();
         // dataSize covers everything after the info header, so fileSize below equals 14 plus the
         // DIB length.
         int dataSize = (int)(dib.Length - headerSize);

         // The pixels follow the info header, the three colour masks that a 40-byte header with
         // BI_BITFIELDS (3) carries, and the colour table: biClrUsed entries, or 2^biBitCount when
         // that is 0 and biBitCount is at most 8.
         dib.Position = 14;
         // Offset 14 of the info header holds biBitCount and offset 16 holds biCompression; offset
         // 32 holds biClrUsed.
         int bitCount = reader.ReadInt16();
         int compression = reader.ReadInt32();
         dib.Position = 32;
         int colorsUsed = reader.ReadInt32();
         int masksSize = headerSize == 40 && compression == 3 ? 12 : 0;
         // Example: an 8-bit image with a 40-byte header, compression 0 and biClrUsed 0 gets a
         // 1024-byte colour table and no masks, so bfOffBits is 14 + 40 + 1024 = 1078. A 32-bit
         // image with compression 3 gets 12 bytes of masks and no table, giving 66.
         int paletteSize = 4 * (colorsUsed == 0 && bitCount <= 8 ? 1 << bitCount : colorsUsed);

         int fileSize = 14 + headerSize + dataSize;
         // Neither the reader nor the writer is disposed, so both streams stay open for the
         // caller.
         var ret = new BinaryWriter( outStream );

         //WIN32.BITMAPFILEHEADER
         ret.Write( (byte)66 ); //bfType --- 0x4D42
         ret.Write( (byte)77 ); //bfType
         ret.Write( fileSize ); //bfSize
         // The two 2-byte reserved fields are written together as one 4-byte zero.
         ret.Write( 0 ); //Reserved to 0

         ret.Write( 14 + headerSize + masksSize + paletteSize ); //bfOffBits --- offset - file header size + dib header size + masks + colour table

         //We now have a proper BMP file header
         //Copy the remainder (all the bitmap data) to target
         dib.Position = 0;
         // The DIB is rewound because its header fields were read above, and it is copied in full
         // after the new file header.
         StreamUtils.CopyStream( dib, outStream );
      }

      public BitmapSource GetImage()
      {
         BitmapSource img = null;
         IDataObject data = Clipboard.GetDataObject();
         if(data != null)
         {
            try
            {
               try
               {
                  // A missing or non-stream DIB gives null without trying the other formats.
                  img = CreateBitmapSourceFromStream( data.GetData( DataFormats.Dib , false) as Stream );
               }
               catch (OutOfMemoryException)
               { //see VSO453754: Ms::GetDib might throw an OOM
                  img = data.GetData( DataFormats.Bitmap , false) as BitmapSource; //not a stream, but the image itself; we might lose transparency info this way
               }
            }
            catch(COMException)
            { // happens if the data format is unknown
               // A COMException from either read above lands here, and the image is taken from
               // Clipboard.GetImage instead.
               img = CreateBitmapSourceFromWpfClipboardGetImage();
            }
         }
         return img;
      }

      private static BitmapSource CreateBitmapSourceFromStream( Stream stream )
      {
         if (stream == null)
         {
            return null;
         }
         // The bitmap is written to a temporary file and loaded back through its absolute file
         // URI.
         var tempFileName = Path.GetTempFileName();
         using (var clipboardFileStream = File.Open(tempFileName, FileMode.Create))
         {
            CreateBitmapFromDib(stream, clipboardFileStream);
         }
         return new BitmapImage( new Uri( tempFileName , UriKind.Absolute ) );
      }

      private static BitmapSource CreateBitmapSourceFromWpfClipboardGetImage()
      {
         BitmapSource img = null;
         if(Clipboard.ContainsImage())
         {
            var im = Clipboard.GetImage();
            if(im != null)
            {
               // The image is re-encoded as PNG in a temporary file and loaded back from its URI,
               // as in CreateBitmapSourceFromStream.
               var tempfile = Path.GetTempFileName();
               using(var fs = new FileStream(tempfile, FileMode.Create))
               {
                  ImageUtils.EncodePngImage( im, fs );
               }
               img = new BitmapImage( new Uri( tempfile, UriKind.Absolute ) );
            }
         }
         return img;
      }

      public Stream GetPrimeXamlStream()
      {
         return Clipboard.GetData( _primeXamlStreamCompressed ) as Stream;
      }

      public object GetPrimeObject()
      {
         if(!Clipboard.ContainsData( _primeXamlStreamCompressed ))
         {
            return null;
         }

         Stream clipboardContents = GetPrimeXamlStream();
         if(DebugTools.AssertNotNull( clipboardContents ).Failed)
         {
            return null;
         }

         object item;

         using( var scope = new CommandScope( new CompoundCommand() ) )
         {
            using( var dstream = new DeflateStream( clipboardContents, CompressionMode.Decompress ) )
            {
               try
               {
                  // The stored stream may still sit at its end after being written; DeflateStream
                  // reads nothing until the reader pulls data, so rewinding here still takes
                  // effect.
                  clipboardContents.Position = 0;
                  var schemaContext = XamlReader.GetWpfSchemaContext();
                  var settings = new System.Xaml.XamlXmlReaderSettings { XmlSpacePreserve = true };

                  // The data may come from another program: it is read through first, and a type
                  // that can run code or load other content while it is built is refused.
                  var nodes = new System.Xaml.XamlNodeList( schemaContext );
                  // Nodes are buffered into a XamlNodeList, so no object is created until the
                  // whole input has passed the type check.
                  using( var reader = new System.Xaml.XamlXmlReader( dstream, schemaContext, settings ) )
                  {
                     while( reader.Read() )
                     {
                        if( reader.NodeType == System.Xaml.XamlNodeType.StartObject && IsRestrictedXamlType( reader.Type.UnderlyingType ) )
                        {
                           // This exception is caught below like any other load failure, so a
                           // refused paste returns null after an assertion.
                           throw new XamlParseException( "Type not allowed in pasted data: " + reader.Type.Name );
                        }
                        nodes.Writer.WriteNode( reader );
                     }
                  }
                  nodes.Writer.Close();
                  item = XamlReader.Load( nodes.GetReader() );
               }
               catch(Exception e)
               {
                  item = null;
                  // Reports without throwing, so a failed paste gives the caller null.
                  DebugTools.FailAssertionDoNotThrow( e );
               }
            }
         }

         return item;
      }

      public bool HasImage()
      {
         return Clipboard.ContainsImage();
      }

      /// <summary>
      /// Types are compared by full name, so the check needs none of these assemblies to be loaded.
      /// </summary>
      private static readonly string[] _restrictedXamlTypes =
      {
         "System.Windows.Data.ObjectDataProvider", "System.Windows.ResourceDictionary",
         "System.Configuration.Install.AssemblyInstaller", "System.Activities.Presentation.WorkflowDesigner",
         "System.Windows.Forms.BindingSource"
      };

      private static bool IsRestrictedXamlType( Type type )
      {
         // The base-type chain is walked, so a subclass of a listed type is refused too; a null
         // type, as for an unknown XAML type, is not refused.
         for( ; type != null; type = type.BaseType )
         {
            if( _restrictedXamlTypes.Contains( type.FullName ) )
               return true;
         }
         return false;
      }

      public bool HasPrimeObject()
      {
         return Clipboard.ContainsData( _primeXamlStreamCompressed );
      }

      public bool HasXMLSpreadsheet()
      {
         return Clipboard.ContainsData( _xmlSpreadsheetDataType );
      }

      public XmlDocument GetXMLSpreadsheet()
      {
         // Returns null when the format is absent or is not stored as a stream.
         if(!(Clipboard.GetData( _xmlSpreadsheetDataType ) is Stream xmlstream))
            return null;

         // With no resolver, external DTDs and entities referenced by the spreadsheet XML are not
         // fetched.
         var doc = new XmlDocument { XmlResolver = null };
         doc.Load(xmlstream);
         return doc;
      }

      public string GetFormattedText( out string dataFormat, out bool isPlainText )
      {
         isPlainText = false;
         // XAML is preferred only when the embedded-items info is on the clipboard too. Otherwise
         // RTF is used, and failing both, plain Unicode text read through GetText.
         if ( Clipboard.ContainsText( TextDataFormat.Xaml ) && HasTextWithEmbeddedItemsInfo())
         {
            dataFormat = DataFormats.Xaml;
         }
         else if ( Clipboard.ContainsText( TextDataFormat.Rtf ) )
         {
            dataFormat = DataFormats.Rtf;
         }
         else
         {
            isPlainText = true;
            dataFormat = DataFormats.UnicodeText;
         }

         if(!isPlainText)
         {
            return Clipboard.GetData( dataFormat ) as string;
         }
         return GetText();
      }

      /// <param name="sExpression"> Formula to be set to the clipboard </param>
      public void SetSExpression( string sExpression )
      {
         // Both the s-expression format and plain text are set, so a target that knows only text
         // still gets the formula string.
         var dataObject = new DataObject();
         CopySExpressionToDataObject(dataObject, sExpression);
         dataObject.SetText(sExpression);
         SetDataObjectToClipboard( dataObject );
      }

      public bool HasSExpression()
      {
         return Clipboard.ContainsData( _mathNodeSExpression );
      }

      /// <returns> A formula from the clipboard. </returns>
      public string GetSExpression()
      {
         return Clipboard.GetData( _mathNodeSExpression ) as string;
      }

      public bool HasTextWithEmbeddedItemsInfo()
      {
         return Clipboard.ContainsData( _richTextEmbeddedItemsInfo );
      }

      public static bool CanPasteIntoTextRegion()
      {
         try
         {
            var data = Clipboard.GetDataObject();
            // A missing flag, or any failure reading it, counts as true.
            if (data != null && data.GetDataPresent(_canPasteIntoTextRegion))
            {
               return (bool) data.GetData(_canPasteIntoTextRegion);
            }
         }
         catch { } // until VSO777936 is in also have this defensive try catch as in case the attached set is not in the copied text pasting was aborted

         return true;
      }

      /// <summary>
      /// Holds the clipboard to restore; each Dispose call sets that same value back.
      /// </summary>
      private class ClipboardOverride : IDisposable
      {
         private readonly IClipboard _oldClipboard;

         public ClipboardOverride(IClipboard oldClipboard)
         {
            _oldClipboard = oldClipboard;
         }

         public void Dispose()
         {
            _current = _oldClipboard;
         }
      }
   }
}
