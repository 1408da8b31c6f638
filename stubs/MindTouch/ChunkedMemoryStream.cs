// Stand-in for MindTouch.IO.ChunkedMemoryStream, from a published library that no package
// registry serves here. It keeps only what Valbeza calls (the parameterless constructor and
// the Stream members) and hands all the work on to System.IO.MemoryStream.
using System.IO;

namespace MindTouch.IO
{
	public class ChunkedMemoryStream : MemoryStream
	{
	}
}
