/*
 * Runs ZipTool round trips in a temporary folder. xUnit creates a new class instance for each
 * test, so every test gets its own folder. The constructor builds src with a.txt, b.log and
 * sub/c.txt, and Dispose deletes the whole folder afterwards. The tests cover single-file gzip,
 * archiving a whole folder tree, and file lists that are restored either to their stored root or
 * beside the archive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixmebex.Helpers;
using Xunit;

namespace Ixmebex.Tests
{
    // Paths are joined with '\\' by ZipTool: the tests run with MONO_IOMAP=all, as the program does.
    public class ZipToolTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance gets a folder name
        /// that other runs do not share.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "ixmebex-zip-" + Guid.NewGuid().ToString("N"));

        public ZipToolTests()
        {
            Directory.CreateDirectory(Path.Combine(m_Dir, "src", "sub"));
            File.WriteAllText(Path.Combine(m_Dir, "src", "a.txt"), "alpha");
            File.WriteAllText(Path.Combine(m_Dir, "src", "b.log"), "bravo");
            File.WriteAllText(Path.Combine(m_Dir, "src", "sub", "c.txt"), "charlie");
        }

        public void Dispose()
        {
            Directory.Delete(m_Dir, true);
        }

        [Fact]
        public void GZipsAFileAndBack()
        {
            string gz = Path.Combine(m_Dir, "a.gz");
            string back = Path.Combine(m_Dir, "a.back");

            ZipTool.ZipFile(gz, Path.Combine(m_Dir, "src", "a.txt"));
            ZipTool.UnZipFile(gz, back);

            Assert.Equal("alpha", File.ReadAllText(back));
        }

        [Fact]
        public void ZipsAFolderTreeAndUnzipsIt()
        {
            string zip = Path.Combine(m_Dir, "tree.zip");
            string dest = Path.Combine(m_Dir, "dest");

            // The "*" pattern with AllDirectories counts all three files, including b.log and
            // sub/c.txt.
            Assert.Equal(3, ZipTool.ZipFiles(zip, Path.Combine(m_Dir, "src"), "*", SearchOption.AllDirectories));
            Assert.Equal(3, ZipTool.UnZipFiles(zip, dest));

            Assert.Equal("alpha", File.ReadAllText(Path.Combine(dest, "a.txt")));
            Assert.Equal("charlie", File.ReadAllText(Path.Combine(dest, "sub", "c.txt")));
        }

        [Fact]
        public void ZipsAFileListWithWildcardsAndUnzipsToTheStoredRoot()
        {
            string zip = Path.Combine(m_Dir, "list.zip");
            string root = Path.Combine(m_Dir, "src") + "/";
            // *.txt in src matches only a.txt, because b.log is excluded and the wildcard does not
            // reach sub, so the explicit sub/c.txt brings the count to 2.
            var files = new List<string> { Path.Combine(m_Dir, "src", "*.txt"), Path.Combine(m_Dir, "src", "sub", "c.txt") };

            Assert.Equal(2, ZipTool.ZipFilesList(zip, files, root));
            // The originals are deleted so that the later reads can only succeed if the files were
            // extracted.
            File.Delete(Path.Combine(m_Dir, "src", "a.txt"));
            File.Delete(Path.Combine(m_Dir, "src", "sub", "c.txt"));
            // With a null destination, the files go back under the root stored in the archive,
            // including the sub folder.
            Assert.Equal(2, ZipTool.UnZipFilesList(zip, null));

            Assert.Equal("alpha", File.ReadAllText(Path.Combine(m_Dir, "src", "a.txt")));
            Assert.Equal("charlie", File.ReadAllText(Path.Combine(m_Dir, "src", "sub", "c.txt")));
        }

        [Fact]
        public void UnzipsAFileListStoredOutsideItsRootBesideTheArchive()
        {
            string zips = Path.Combine(m_Dir, "zips");
            string zip = Path.Combine(zips, "list.zip");
            Directory.CreateDirectory(zips);

            Assert.Equal(1, ZipTool.ZipFilesList(zip, new List<string> { Path.Combine(m_Dir, "src", "a.txt") }, Path.Combine(m_Dir, "src") + "/"));
            File.Delete(Path.Combine(m_Dir, "src", "a.txt"));
            Assert.Equal(1, ZipTool.UnZipFilesList(zip, null));

            // In this case the file is not recreated under src; it is extracted into the folder
            // that holds the archive.
            Assert.False(File.Exists(Path.Combine(m_Dir, "src", "a.txt")));
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(zips, "a.txt")));
        }
    }
}
