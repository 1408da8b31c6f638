/*
 * Exercises the core utilities, one area per test: a vendor contact card read in a separate
 * application domain, vCard text parsing, the sparse matrix and row-major array helpers, stream
 * hashing and copying, path and URL helpers, and embedded-resource copying. Stream hashing works
 * through a provider placed in the static service registry. Tests that touch shared state (the
 * registry, temporary files or folders, a child domain) undo it in a finally block so the next
 * test starts clean.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Valbeza.IO;
using Valbeza.Matrices;
using Valbeza.Services;
using Valbeza.VCard;
using Xunit;

namespace Valbeza.Tests
{
    public class CoreUtilitiesTests
    {
        [Fact]
        public void VendorContactCardIsReadBesideTheProgram()
        {
            // The child domain's base is the test output folder, so the host executable and the
            // card it reads are found beside the test assembly.
            var folder = Path.GetDirectoryName(typeof(CoreUtilitiesTests).Assembly.Location);
            var domain = AppDomain.CreateDomain("card", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                // ExecuteAssembly runs the host's Main in the child domain, and Main leaves its
                // five fields in that domain's data under "card", which the next line reads back.
                domain.ExecuteAssembly(Path.Combine(folder, "ContactCardHost.exe"));
                var card = (string[])domain.GetData("card");

                Assert.Equal(new[] { "Vendor contact (placeholder)", "Example Vendor", "+1-555-0100", "+1-555-0101", "https://www.example.com/" }, card);
            }
            finally
            {
                // Unloading in finally means a failed assertion does not leave the child domain
                // alive.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void FoldedAndQuotedPrintableLinesAreJoinedAndReadOnce()
        {
            // The input covers each decoding rule: a line starting with a space continues the
            // previous one, quoted-printable escapes are decoded, and a trailing '=' is a soft
            // break that joins the next line.
            var card = new VCard.VCard(
                "BEGIN:VCARD\r\nVERSION:2.1\r\nORG:Example\r\n Vendor\r\nFN;ENCODING=QUOTED-PRINTABLE:A=3Db=\r\nc\r\n" +
                "ADR;WORK:;;Main St 1;Town\r\nURL:www.example.com\r\nTEL;WORK:123\r\nTEL;WORK;FAX:456");

            // The folded "Example" and " Vendor" are joined with the leading space removed, which
            // gives "ExampleVendor".
            Assert.Equal("ExampleVendor", card.Organization);
            // In "A=3Db=" followed by "c", the =3D decodes to '=' and the trailing '=' joins the
            // next line, which gives "A=bc".
            Assert.Equal("A=bc", card.FormattedName);
            // ADR fields are split on ';': the first two are empty, the third is the street and
            // the fourth is the city.
            Assert.Equal("Main St 1", card.DeliveryAddress.StreetAddress);
            Assert.Equal("Town", card.DeliveryAddress.City);
            Assert.Equal(2, card.TelephoneList.Length);
            // Both TEL entries are kept: the one marked WORK alone is the phone and the one marked
            // WORK;FAX is the fax.
            Assert.Equal("123", card.PrimaryPhone);
            Assert.Equal("456", card.PrimaryFax);
            Assert.Equal("http://www.example.com/", card.SafeUrl);
        }

        [Fact]
        public async Task CardEndingInABase64PhotoAfterASoftBreakEnds()
        {
            // The soft break joins the photo to the note; the joined value ends in a bare '=' and
            // is refused, as a bad payload is.
            var parse = Task.Run(() => new VCard.VCard(
                "BEGIN:VCARD\r\nNOTE;ENCODING=QUOTED-PRINTABLE:a=\r\nPHOTO;ENCODING=BASE64:AQI="));

            // WhenAny against a ten-second delay turns a parse that never ends into a failed
            // assertion instead of a blocked run; Same passes only if the parse task finished
            // first.
            Assert.Same(parse, await Task.WhenAny(parse, Task.Delay(TimeSpan.FromSeconds(10))));
            // IsFaulted requires the constructor to have thrown rather than returned a card.
            Assert.True(parse.IsFaulted);
        }

        [Fact]
        public void SparseMatrixKeepsOnlyPopulatedCells()
        {
            var matrix = new SparseMatrix<string> { EmptyPosition = "" };
            matrix[2, 3] = "x";
            matrix[new TableCoordinate(0, 1)] = "y";

            Assert.Equal(2, matrix.PopulatedCount);
            // Rows and Columns follow the furthest populated cell, so cell (2,3) gives 3 rows and
            // 4 columns.
            Assert.Equal(3, matrix.Rows);
            Assert.Equal(4, matrix.Columns);
            // A cell that was never set reads as EmptyPosition.
            Assert.Equal("", matrix[1, 1]);

            // Writing EmptyPosition into a cell removes it, so the count drops to 1 and the size
            // shrinks to fit the remaining cell (0,1): 1 row and 2 columns.
            matrix[2, 3] = "";
            Assert.Equal(1, matrix.PopulatedCount);
            Assert.Equal(1, matrix.Size.Rows);
            Assert.Equal(2, matrix.Size.Columns);
        }

        [Fact]
        public void RowsAndColumnsAreInsertedAndRemovedInRowMajorArrays()
        {
            int[] elements = { 1, 2, 3, 4 };

            // Inserting a row at index 1 of the 2x2 array {1,2,3,4} puts two filler values between
            // the rows, giving {1,2,0,0,3,4}; inserting a column puts one filler into each row,
            // giving {1,0,2,3,0,4}.
            Assert.Equal(new[] { 1, 2, 0, 0, 3, 4 }, MatrixHelper.AddRow(1, 2, 2, elements, () => 0));
            Assert.Equal(new[] { 1, 0, 2, 3, 0, 4 }, MatrixHelper.AddColumn(1, 2, 2, elements, () => 0));
            // Removing row 0 leaves {3,4}; removing column 1 leaves the first element of each row,
            // {1,3}.
            Assert.Equal(new[] { 3, 4 }, MatrixHelper.DeleteRow(0, 2, 2, elements));
            Assert.Equal(new[] { 1, 3 }, MatrixHelper.DeleteColumn(1, 2, 2, elements));
            Assert.Equal(5, MatrixHelper.IndexOf(1, 2, 3));
            // The indices are sorted before the comparison, so only the set is checked, not the
            // order SubMatrixIndices returns them in.
            Assert.Equal(new[] { 1, 2, 4, 5 }, MatrixHelper.SubMatrixIndices(5, 1, 3).OrderBy(i => i));
        }

        [Fact]
        public async Task SameContentHashesAlikeAndOtherContentDiffers()
        {
            // GetStreamHash takes its algorithm from the static service registry, so the provider
            // is registered first and removed again in finally.
            AppServiceRegistry.AddService<IHashAlgorithmProvider>(new HashAlgorithmProvider());
            try
            {
                // Both streams start at position 2, so equal text gives equal input whether the
                // hash reads from the current position or from the start.
                byte[] Hash(string text) => StreamUtils.GetStreamHash(new MemoryStream(Encoding.UTF8.GetBytes(text)) { Position = 2 });

                Assert.Equal(Hash("worksheet"), Hash("worksheet"));
                Assert.NotEqual(Hash("worksheet"), Hash("worksheet2"));

                var copy = new MemoryStream();
                // Starting at position 4 of "worksheet" copies only "sheet", which shows that
                // CopyStream copies from the current position.
                StreamUtils.CopyStream(new MemoryStream(Encoding.UTF8.GetBytes("worksheet")) { Position = 4 }, copy);
                Assert.Equal("sheet", Encoding.UTF8.GetString(copy.ToArray()));

                // Two threads hashing at once, each through its own provider, get the right digests.
                var data = Enumerable.Range(0, 1 << 19).Select(i => (byte)i).ToArray();
                var expected = new HashAlgorithmProvider().GetDisposableHash().ComputeHash(data);
                // The barrier releases both long-running tasks at the same moment so their hashing
                // overlaps; each task computes 50 hashes of the same 512 KiB buffer (1 << 19
                // bytes).
                var start = new Barrier(2);
                var digests = await Task.WhenAll(Enumerable.Range(0, 2).Select(_ => Task.Factory.StartNew(() =>
                {
                    start.SignalAndWait();
                    return Enumerable.Range(0, 50).Select(__ => new HashAlgorithmProvider().ComputeHash(data)).ToList();
                }, TaskCreationOptions.LongRunning)));
                Assert.All(digests.SelectMany(d => d), digest => Assert.Equal(expected, digest));
            }
            finally
            {
                AppServiceRegistry.RemoveService<IHashAlgorithmProvider>();
            }
        }

        [Fact]
        public void RelativePathAndConfigFoldersAreBuilt()
        {
            var main = Path.Combine("/", "d1", "db", "s1");
            var file = Path.Combine("/", "d1", "da", "s3", "f.x");

            // From /d1/db/s1 to /d1/da/s3/f.x the common part is /d1, so the result goes two steps
            // up (out of s1, then db) and then down through da/s3/f.x.
            Assert.Equal(Path.Combine("..", "..", "da", "s3", "f.x"), FileUtils.EvaluateRelativePath(main, file, true));
            // A path that is already relative is returned unchanged.
            Assert.Equal("f.x", FileUtils.EvaluateRelativePath(main, "f.x", true));

            var copy = Path.GetTempFileName();
            EmbeddedResourceCopier.Copy(typeof(FileUtils).Assembly, "Valbeza.Core.AppVersion.json", copy);
            Assert.Contains("CurrentFormatVersion", File.ReadAllText(copy));
            // Binary content is copied byte for byte.
            EmbeddedResourceCopier.Copy(typeof(FileUtils).Assembly, "Valbeza.g.resources", copy);
            var resource = new MemoryStream();
            typeof(FileUtils).Assembly.GetManifestResourceStream("Valbeza.g.resources").CopyTo(resource);
            Assert.Equal(resource.ToArray(), File.ReadAllBytes(copy));
            File.Delete(copy);

            var version = typeof(FileUtils).Assembly.GetName().Version.ToString();
            // With true, the folder path ends in the assembly version; without it, the path is the
            // parent of that folder.
            Assert.Equal(version, Path.GetFileName(FileUtils.GetLocalConfigFolderPath(true)));
            Assert.Equal(Path.GetDirectoryName(FileUtils.GetLocalConfigFolderPath(true)), FileUtils.GetLocalConfigFolderPath());
        }

        [Fact]
        public void NextNumberedFileNameWithTheNumberLast()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            foreach (var name in new[] { "a.txt", "a.txt.1", "a.txt.3" })
                File.WriteAllText(Path.Combine(dir, name), "");
            try
            {
                // The existing suffixes are 1 and 3, so the result takes the next number after the
                // highest, 4, and does not fill the gap at 2.
                Assert.Equal(Path.Combine(dir, "a.txt.4"), FileUtils.GetNextNumberedFileName(dir, "a.txt", true));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void RelativeUrlsAreResolvedAgainstABaseFolder()
        {
            // The base has no trailing slash, yet "folder" is kept in the result, so the base is
            // treated as a folder rather than as a file.
            Assert.True(UrlUtils.TryCreateAbsoluteUri("file:///base/folder", "sub/file.txt", out var uri));
            Assert.Equal("/base/folder/sub/file.txt", uri.AbsolutePath);
            // A null base makes the resolution return false rather than throw.
            Assert.False(UrlUtils.TryCreateAbsoluteUri(null, "sub/file.txt", out _));
            // The ".mcdx" path is split at '#' into a path and a tag; the ".html" path is not
            // split, and its tag comes back empty rather than null.
            Assert.True(UrlUtils.HasTag("/a/b.mcdx#part", out var path, out var tag));
            Assert.Equal("/a/b.mcdx", path);
            Assert.Equal("part", tag);
            Assert.False(UrlUtils.HasTag("/a/b.html#part", out _, out tag));
            Assert.Equal("", tag);
        }
    }
}
