/*
 * Streams text to an underlying StreamWriter while replacing every exact occurrence of one XML tag
 * string with another, even when an occurrence is split across several Write calls. The overridden
 * Write methods all funnel into Write(char[], int, int), which scans one character at a time,
 * keeps the length of a pending partial match in _matchCharCount and counts completed matches in
 * _fullMatchCount. Replacements are written only when a later character fails to continue a match,
 * or on Flush or Dispose, and a trailing partial match is held back until the next write or
 * disposal.
 */
using System;
using System.IO;
using System.Text;

// ReSharper disable once CheckNamespace
namespace Valbeza.Xml
{
    public class StreamWriterWithXmlStringReplacement : TextWriter
    {
        private readonly string _stringToLookFor;
        private readonly string _stringToReplaceBy;

        private readonly int _stringToLookFor_Length;
        private readonly int _stringToReplaceBy_Length;

        private readonly char[] _stringToLookForCharArray;
        private readonly char[] _stringToReplaceByCharArray;

        /// <summary>
        /// Number of leading search-string characters matched so far; it survives between Write
        /// calls, so a match split across calls is still found.
        /// </summary>
        private int _matchCharCount;
        /// <summary>
        /// Completed matches whose replacement text is not yet written; back-to-back matches pile
        /// up here.
        /// </summary>
        private int _fullMatchCount;

        private char[] _stringBuffer;

        private readonly StreamWriter _baseWriter;
        private readonly bool _leaveOpen;
        /// <summary>
        /// Set by WriteFullMatches, so HadFullMatch turns true only once a replacement has actually
        /// been written, not when a match is merely detected.
        /// </summary>
        private bool _hadFullMatch;

        public StreamWriterWithXmlStringReplacement(Stream stream, bool leaveOpen, string stringToLookFor, string stringToReplaceBy)
        {
            // We don't need to write very generic string now
            if (!stringToLookFor.StartsWith("<") ||
                !stringToLookFor.EndsWith(">") ||
                !stringToReplaceBy.StartsWith("<") ||
                !stringToReplaceBy.EndsWith(">"))
            {
                throw new ArgumentException("Both string-to-look-for and string-to-replace-by must start with '<' and end with '>'");
            }

            _stringToLookFor = stringToLookFor;
            _stringToReplaceBy = stringToReplaceBy;

            _stringToLookFor_Length = _stringToLookFor.Length;
            _stringToReplaceBy_Length = _stringToReplaceBy.Length;

            _stringToLookForCharArray = _stringToLookFor.ToCharArray();
            _stringToReplaceByCharArray = _stringToReplaceBy.ToCharArray();

            // Disposing this StreamWriter would also close the stream, which is why Dispose skips
            // it when leaveOpen is true.
            _baseWriter = new StreamWriter(stream);
            _leaveOpen = leaveOpen;
        }

        public bool HadFullMatch => _hadFullMatch;

        #region [Overrides for] Various TextWriter Write Methods

        #region Encoding
        public override Encoding Encoding
        {
            get { return _baseWriter.Encoding; }
        }
        #endregion

        #region Char
        public override void Write(char value)
        {
            AllocateStringBufferIfNeeded(1);

            _stringBuffer[0] = value;
            // Reusing the shared buffer works because a pending partial match is kept as a count
            // and written back from the search string, not from the buffer.
            Write(_stringBuffer, 0, 1);
        }

        #endregion

        #region Char Arrays
        public override void Write(char[] buffer)
        {
            Write(buffer, 0, buffer.Length);
        }
        
        public override void Write(char[] inputBuffer, int index, int count)
        {
            int charCount = 0;

            for (int i = index; i < index + count; i++)
            {
                // When we're processing a partial match
                if (_matchCharCount < _stringToLookFor.Length)
                {
                    if (_stringToLookFor[_matchCharCount] == inputBuffer[i])
                    {
                        // Discovered another matched character
                        _matchCharCount++;
                    }
                    else // when chars don't match...
                    {
                        // Writes out full matches then writes out either partial match or noMatch.
                        WriteFullMatches();

                        // Part of the input string that was before the 'potential' match was detected should be written
                        if (i - _matchCharCount >= index)
                        {
                            // The partial match began inside this call, so its characters are
                            // still in inputBuffer and join the pending run: with "<a>" and input
                            // "<ab", charCount becomes 2 here, then 3.
                            charCount += _matchCharCount;
                        }
                        else
                        {
                            // This code should only execute when the partial match started in a previous call
                            WritePartialMatch();
                            // Nothing from this call can be pending yet, because every character
                            // since index has been part of the failed match.
                            DebugTools.DevAssert(charCount == 0);
                        }

                        _matchCharCount = 0;

                        // We failed with partial match, we do not want to forget that we've detected the beginning of match
                        if (_stringToLookFor[0] == inputBuffer[i])
                        {
                            _matchCharCount++;
                        }
                        else
                        {
                            charCount++;
                        }
                    }
                }

                // when we're processing a full match
                if (_matchCharCount == _stringToLookFor_Length)
                {
                    // Writes the non-matching run that ends just before the match, stepping back
                    // charCount plus the full match length from i + 1: with "<a>" and input
                    // "x<a>y", at i = 3 it writes "x" from offset 0, and the replacement follows
                    // when "y" arrives.
                    WriteNoMatches(ref charCount, inputBuffer, i + 1);

                    _fullMatchCount++;

                    _matchCharCount = 0;
                }
            }

            // Write out anything that did not match.
            WriteNoMatches(ref charCount, inputBuffer, index + count);
        }
        #endregion

        #region String
        public override void Write(string stringValue)
        {
            var lenght = stringValue.Length;

            // Getting string to string-buffer is faster than doing so to char-array one
            bool fits = lenght <= 2048;

            // Strings up to 2048 characters go through the shared buffer; longer ones get their
            // own array.
            if (true == fits)
            {
                AllocateStringBufferIfNeeded(lenght);

                stringValue.CopyTo(0, _stringBuffer, 0, lenght);
                Write(_stringBuffer, 0, lenght);
            }
            else
            {
                Write(stringValue.ToCharArray(), 0, lenght);
            }
        }
        #endregion

        #endregion

        private void AllocateStringBufferIfNeeded(int stringSize)
        {
            var bufferSize = (null != _stringBuffer) ? _stringBuffer.Length : 0;

            var allocateBufferSize = Math.Max(bufferSize, 128);
            // Doubles from the larger of the current size and 128 until the request fits, so a
            // first request of 300 goes 128, 256, then 512.
            while (allocateBufferSize < stringSize)
            {
                allocateBufferSize <<= 1;
            }

            if (allocateBufferSize != bufferSize)
                _stringBuffer = new char[allocateBufferSize];
        }

        private void WriteFullMatches()
        {
            _hadFullMatch = _hadFullMatch || (_fullMatchCount != 0);

            while (_fullMatchCount > 0)
            {
                _baseWriter.Write(_stringToReplaceByCharArray, 0, _stringToReplaceBy_Length);
                _fullMatchCount--;
            }
        }

        private void WriteNoMatches(ref int noMatchCount, char[] inputBuffer, int currentInputCharCount)
        {
            if (noMatchCount > 0)
            {
                var index = noMatchCount + _matchCharCount;

                _baseWriter.Write(inputBuffer, currentInputCharCount - index, noMatchCount);
                noMatchCount = 0;
            }
        }

        private void WritePartialMatch()
        {
            _baseWriter.Write(_stringToLookForCharArray, 0, _matchCharCount);
            _matchCharCount = 0;
        }

        public override void Flush()
        {
            // Pending replacements are written, but a trailing partial match stays held back
            // because more input could still complete it.
            WriteFullMatches();
            _baseWriter.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Flush();

                // At disposal no more input can complete a partial match, so its prefix is written
                // out unchanged.
                if (DebugTools.DevAssert(_matchCharCount == 0) == AssertionE.Failed)
                {
                    WritePartialMatch();
                    _baseWriter.Flush();
                }

                _stringBuffer = null;

                if (false == _leaveOpen)
                {
                    _baseWriter.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }

    public class StreamWriterForXamlWriter : StreamWriterWithXmlStringReplacement
    {
        /// <summary>
        /// Replaces the self-closing, space-preserving empty s:String element with an x:Static
        /// reference to s:String.Empty, matching only that exact spelling.
        /// </summary>
        public StreamWriterForXamlWriter(Stream stream, bool leaveOpen)
            : base(stream, leaveOpen, "<s:String xml:space=\"preserve\" />", "<x:Static Member=\"s:String.Empty\" />")
        {
        }
    }
}
