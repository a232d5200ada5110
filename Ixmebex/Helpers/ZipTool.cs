/*
 * Packs files into gzip and zip archives and unpacks them, using SharpZipLib. Whenever a target
 * already exists, the user is asked through a message box, and any exception is logged through
 * WindowsEvent.Log instead of being thrown. The zip writers collect paths from a folder search or
 * a given list, cut a leading prefix off each path to form the entry name, and store that prefix
 * as the archive comment. The zip readers rebuild each entry under a target folder, skip any entry
 * that would resolve outside it, and return how many files they wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;

namespace Ixmebex.Helpers
{
  public class ZipTool
  {
//------------------------------------------------------------
// Zip & Unzip single files
//------------------------------------------------------------

//------------------------------------------------------------
// Zip up a single file
    public static void ZipFile(string sZipFileName, string sFileName)
    {
      string sMessage;
      // A missing source is reported in a message box, and nothing is written.
      if (!File.Exists(sFileName))
      {
        sMessage = string.Format("Cannot find selected file to be zipped, file: \n\n{0}", sFileName);
        MessageBox.Show(sMessage, "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      else
      {
        // Declining the replace leaves the old archive in place and returns without writing
        // anything.
        if (File.Exists(sZipFileName))
        {
          sMessage = string.Format("Zip file {0} already exists.\n\nDo you want to replace it?.",
                              Path.GetFileName(sZipFileName));
          if (MessageBox.Show(sMessage, "File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) ==
              DialogResult.Yes)
          {
            File.Delete(sZipFileName);
          }
          else
          {
            return;
          }
        }
        GZipOutputStream gzipos = null;
        try
        {
          // Closing gzipos in the finally block also closes the file stream it wraps.
          gzipos = new GZipOutputStream(File.Create(sZipFileName));
          var data = new byte[4096];
          using (FileStream fs = File.OpenRead(sFileName))
          {
            StreamUtils.Copy(fs, gzipos, data);
          }
          // Finish flushes the remaining compressed data and writes the gzip trailer before the
          // stream is closed.
          gzipos.Finish();
        }
        catch (Exception e)
        {
          // Errors go to the event log rather than to the caller, so a void return gives no sign
          // of success or failure.
          WindowsEvent.Log(e, "ZipTool's ZipFile method thrown an exception.");
        }
        finally
        {
          if (gzipos != null)
          {
            gzipos.Close();
          }
        }
      }
    }

    //------------------------------------------------------------
    // UnZip a single file

    public static void UnZipFile(string sZipFileName, string sFileName)
    {
      string sMessage;
      if (!File.Exists(sZipFileName))
      {
        sMessage = string.Format("Cannot find selected zip file: \n\n{0}", sZipFileName);
        MessageBox.Show(sMessage, "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
      else
      {
        // This is the same replace prompt as in ZipFile, applied to the file that will be written.
        if (File.Exists(sFileName))
        {
          sMessage = string.Format("File {0} already exists.\n\nDo you want to replace it?.", Path.GetFileName(sFileName));
          if (MessageBox.Show(sMessage, "File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) ==
              DialogResult.Yes)
          {
            File.Delete(sFileName);
          }
          else
          {
            return;
          }
        }

        GZipInputStream gzipis = null;
        try
        {
          gzipis = new GZipInputStream(File.OpenRead(sZipFileName));
          var data = new byte[4096];
          if (File.Exists(sFileName))
          {
            sMessage = string.Format("File {0} already exists.\n\nDo you want to replace it?.", Path.GetFileName(sFileName));
            if (MessageBox.Show(sMessage, "File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) ==
                DialogResult.Yes)
            {
              File.Delete(sFileName);
            }
            else
            {
              return;
            }
          }
          using (FileStream fs = File.Create(sFileName))
          {
            // The whole decompressed stream goes into sFileName; no name stored inside the gzip
            // data is used.
            StreamUtils.Copy(gzipis, fs, data);
          }
        }
        catch (Exception e)
        {
          WindowsEvent.Log(e, "ZipTool's UnZipFile method thrown an exception.");
        }
        finally
        {
          if (gzipis != null)
          {
            gzipis.Close();
          }
        }
      }
    }


//------------------------------------------------------------
// Zip & UnZip Files and Folders
//------------------------------------------------------------

//------------------------------------------------------------
// Zip up files based upon a search pattern
    public static int ZipFiles(string sZipFileName, string sFilesToZipRootFolder, string searchPattern,
                               SearchOption searchOption)
    {
      // These wrappers use level 4 by default; level 0 stores without compression and level 9
      // compresses hardest.
      return (ZipFiles(sZipFileName, sFilesToZipRootFolder, searchPattern, searchOption, 4));
    }

//------------------------------------------------------------
// Zip up files based upon a search pattern
    public static int ZipFilesNoCompression(string sZipFileName, string sFilesToZipRootFolder, string searchPattern,
                                            SearchOption searchOption)
    {
      return (ZipFiles(sZipFileName, sFilesToZipRootFolder, searchPattern, searchOption, 0));
    }

//------------------------------------------------------------
// Zip up files based upon a search pattern
    public static int ZipFilesMaxCompression(string sZipFileName, string sFilesToZipRootFolder, string searchPattern,
                                             SearchOption searchOption)
    {
      return (ZipFiles(sZipFileName, sFilesToZipRootFolder, searchPattern, searchOption, 9));
    }

//------------------------------------------------------------
// Zip up files based upon a search pattern
    public static int ZipFiles(string sZipFileName, string sFilesToZipRootFolder, string searchPattern,
                               SearchOption searchOption, int nCompressionLevel)
    {
      int nFilesZipped = 0;

      if (File.Exists(sZipFileName))
      {
        // We will replace the file
        string sMessage;

        sMessage = string.Format("Zip file {0} already exists.\n\nDo you want to replace it?.", Path.GetFileName(sZipFileName));
        if (MessageBox.Show(sMessage, "File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
        {
          File.Delete(sZipFileName);
        }
        else
        {
          return 0;
        }
      }

      try
      {
        List<string> FileList = GenerateFileList(sFilesToZipRootFolder, searchPattern, searchOption);

        // nTrim covers the root plus one separator, so entry names start just below it. For
        // example, root "C:\Data" (7 characters) gives nTrim 8, and "C:\Data\logs\a.txt" is stored
        // as "logs\a.txt".
        int nTrim = sFilesToZipRootFolder.Length;
        if (!(sFilesToZipRootFolder.Trim().EndsWith("\\")))
          nTrim++;

        using (ZipOutputStream zipstream = new ZipOutputStream(File.Create(sZipFileName)))
        {
          zipstream.SetLevel(nCompressionLevel);
          // The comment holds the root exactly as the caller gave it.
          zipstream.SetComment(sFilesToZipRootFolder);
          foreach (string sFileName in FileList)
          {
            // The marker of a folder with no matching files is not a file
            if (File.Exists(sFileName))
            {
              AddFile(zipstream, sFileName, nTrim);
              nFilesZipped++;
            }
          }
          zipstream.Finish();
          zipstream.Close();
        }
      }
      catch (Exception e)
      {
        WindowsEvent.Log(e, "Exception raised in ZipTools ZipFiles().");
      }

      // Only files actually added are counted, so folder markers and files that have vanished are
      // not. After an exception, the count reached so far is returned.
      return (nFilesZipped);
    }


//------------------------------------------------------------
// UnZip up files
    public static int UnZipFiles(string sZipFileName, string sUnZipToFolder)
    {
      int nFilesZipped = 0;

      if (!File.Exists(sZipFileName))
      {
        string sMessage;

        sMessage = string.Format("Cannot find selected zip file: \n\n{0}", sZipFileName);
        // A missing archive is reported, and 0 is returned without touching the target folder.
        MessageBox.Show(sMessage, "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

        return 0;
      }

      try
      {
        ZipFile zf = new ZipFile(File.OpenRead(sZipFileName));
        string zipComment = zf.ZipFileComment;
        zf.Close();

        using (ZipInputStream zipstream = new ZipInputStream(File.OpenRead(sZipFileName)))
        {
          ZipEntry file;

          // Entries come in order from a forward-only stream, so each file's data must be copied
          // before GetNextEntry moves on.
          while ((file = zipstream.GetNextEntry()) != null)
          {
            string sPath = sUnZipToFolder;
            string sFile = Path.GetFileName(file.Name);

            if (sPath.Length > 0)
            {
              Directory.CreateDirectory(sPath);
            }

            // An entry whose name ends in a separator has an empty file name and is skipped. Its
            // folders appear only when a file inside them is written.
            if (sFile != String.Empty)
            {
              // The entry name is appended to the folder with a backslash, and then "\ " loses its
              // space. Unless the path starts with a backslash, doubled backslashes collapse, so
              // "C:\Out" plus "\logs\a.txt" becomes "C:\Out\logs\a.txt". A path starting with a
              // backslash, such as a UNC share, keeps its leading pair.
              string sTargetFileName = sPath + "\\" + file.Name;
              sTargetFileName = sTargetFileName.Replace("\\ ", "\\");

              if (sTargetFileName[0] != '\\')
              {
                sTargetFileName = sTargetFileName.Replace("\\\\", "\\");
              }

              // An entry whose name holds ".." or a rooted path can resolve elsewhere. Such an
              // entry is skipped and not counted, so nothing is written outside sPath.
              if (!IsInsideFolder(sPath, sTargetFileName))
              {
                continue;
              }

              string sDir = Path.GetDirectoryName(sTargetFileName);
              if (!Directory.Exists(sDir))
              {
                Directory.CreateDirectory(sDir);
              }

              // File.Create overwrites an existing file without asking, unlike the single-file
              // methods.
              using (FileStream fileStreamWriter = File.Create(sTargetFileName))
              {
                // The count goes up when the file is created, before its data is copied.
                nFilesZipped++;

                int size = 2048;
                byte[] data = new byte[2048];
                while (true)
                {
                  // Read returns 0 at the end of the current entry, which ends this file.
                  size = zipstream.Read(data, 0, data.Length);
                  if (size > 0)
                  {
                    fileStreamWriter.Write(data, 0, size);
                  }
                  else
                  {
                    break;
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        WindowsEvent.Log(e, "Exception raised by ZipTools UnZipFiles().");
      }

      return (nFilesZipped);
    }


//------------------------------------------------------------
// Zip up a list of files to a zip file
    public static int ZipFilesList(string sZipFileName, List<string> FilesToZip, string sRoot)
    {
      // Uses level 4. Entries are named relative to sRoot when one is given, otherwise relative to
      // each file's volume root.
      return (ZipFilesList(sZipFileName, FilesToZip, sRoot, 4));
    }

//------------------------------------------------------------
// Zip up a list of files to a zip file
    public static int ZipFilesListNoCompression(string sZipFileName, List<string> FilesToZip, string sRoot)
    {
      return (ZipFilesList(sZipFileName, FilesToZip, sRoot, 0));
    }

//------------------------------------------------------------
// Zip up a list of files to a zip file
    public static int ZipFilesListMaxCompression(string sZipFileName, List<string> FilesToZip, string sRoot)
    {
      return (ZipFilesList(sZipFileName, FilesToZip, sRoot, 9));
    }

//------------------------------------------------------------
// Zip up a list of files to a zip file
    public static int ZipFilesList(string sZipFileName, List<string> FilesToZip, string sRoot, int nCompressionLevel)
    {
      int nFilesZipped = 0;

      if (File.Exists(sZipFileName))
      {
        // We will replace the file
        string sMessage;

        sMessage = string.Format("Zip file {0} already exists.\n\nDo you want to replace it?.", Path.GetFileName(sZipFileName));
        if (MessageBox.Show(sMessage, "File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
        {
          File.Delete(sZipFileName);
        }
        else
        {
          return 0;
        }
      }

      try
      {
        using (ZipOutputStream zipstream = new ZipOutputStream(File.Create(sZipFileName)))
        {
          zipstream.SetLevel(nCompressionLevel);

          int nTrim = 0;
          bool bSetRootPath = false;

          if (string.IsNullOrEmpty(sRoot) == false)
          {
            // We have provided the root path
            zipstream.SetComment(sRoot);
            // With a root given, nTrim is its plain length with no separator added. So "C:\Data"
            // leaves names like "\logs\a.txt", while "C:\Data\" leaves "logs\a.txt".
            nTrim = sRoot.Length;
            bSetRootPath = true;
          }
           
          foreach (string sFileName in FilesToZip)
          {
            // A name containing '*' is split into folder and pattern and expanded in that folder
            // only, so "C:\Logs\*.txt" adds each .txt file directly inside C:\Logs.
            if (sFileName.IndexOf('*') >= 0)
            {
              string sPath = Path.GetDirectoryName(sFileName);
              string sPattern = Path.GetFileName(sFileName);
              var NewFiles = GenerateFileList(sPath, sPattern, SearchOption.TopDirectoryOnly);
              foreach (string NewFile in NewFiles)
              {
                if (string.IsNullOrEmpty(sRoot))
                {
                  // If we have not specified a root path, then we default to setting the
                  // Root path as the volume's root folder
                  nTrim = Path.GetPathRoot(NewFile).ToString().Length;
                  // Only the first file's volume root is written as the comment, even when later
                  // files lie on other volumes.
                  if (bSetRootPath == false)
                  {
                    zipstream.SetComment(NewFile.Substring(0, nTrim));
                    bSetRootPath = true;
                  }
                }
                
                // Folder markers from the pattern search, and files that no longer exist, are
                // skipped and not counted.
                if (File.Exists(NewFile))
                {
                  AddFile(zipstream, NewFile, nTrim);
                  nFilesZipped++;
                }
              }
            }
            else
            {
              // Without a root, each name is cut below its own volume root. For example, "C:\" is
              // 3 characters, so "C:\Logs\a.txt" is stored as "Logs\a.txt".
              if (string.IsNullOrEmpty(sRoot))
              {
                // If we have not specified a root path, then we default to setting the
                // Root path as the volume's root folder
                nTrim = Path.GetPathRoot(sFileName).ToString().Length;
                if (bSetRootPath == false)
                {
                  zipstream.SetComment(sFileName.Substring(0, nTrim));
                  bSetRootPath = true;
                }
              }

              // A listed file that does not exist is skipped silently and not counted.
              if (File.Exists(sFileName))
              {
                AddFile(zipstream, sFileName, nTrim);
                nFilesZipped++;
              }
            }
          }

          zipstream.Finish();
          zipstream.Close();
        }
      }
      catch (Exception e)
      {
        WindowsEvent.Log(e, "Exception raised by ZipTools ZipFiles().");
      }

      return (nFilesZipped);
    }


//------------------------------------------------------------
// UnZip up files to a directory
    public static int UnZipFilesList(string sZipFileName, string sUnZipRoot)
    {
      int nFilesZipped = 0;

      if (!File.Exists(sZipFileName))
      {
        string sMessage;

        sMessage = string.Format("Cannot find selected zip file: \n\n{0}", sZipFileName);
        MessageBox.Show(sMessage, "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

        return 0;
      }

      try
      {
        ZipFile zf = new ZipFile(File.OpenRead(sZipFileName));
        string zipComment = zf.ZipFileComment;
        zf.Close();

        using (ZipInputStream zipstream = new ZipInputStream(File.OpenRead(sZipFileName)))
        {
          ZipEntry file;

          while ((file = zipstream.GetNextEntry()) != null)
          {
            string sPath = "";
            // A root given by the caller always wins. Otherwise the folder comes from the archive
            // comment and is worked out again for every entry, with the same result each time.
            if (string.IsNullOrEmpty(sUnZipRoot) == false)
            {
              sPath = sUnZipRoot;
            }
            else
            {
              // The stored root is used only inside the archive's own folder, else the files go beside the archive
              string sZipFolder = Path.GetDirectoryName(Path.GetFullPath(sZipFileName));
              // For example, an archive in C:\Archive with comment "C:\Archive\Data" extracts into
              // that folder. A comment of "D:\" or an empty comment sends the files to C:\Archive
              // instead.
              bool bInside = !string.IsNullOrEmpty(zipComment) && IsInsideFolder(sZipFolder, zipComment);
              sPath = bInside ? zipComment : sZipFolder;
            }
            string sFile = Path.GetFileName(file.Name);

            if (sPath.Length > 0)
            {
              Directory.CreateDirectory(sPath);
            }

            if (sFile != String.Empty)
            {
              string sTargetFileName = sPath + "\\" + file.Name;
              sTargetFileName = sTargetFileName.Replace("\\ ", "\\");

              if (sTargetFileName[0] != '\\')
              {
                sTargetFileName = sTargetFileName.Replace("\\\\", "\\");
              }

              // This is the same guard as in UnZipFiles: a name that resolves outside sPath is
              // skipped and not counted.
              if (!IsInsideFolder(sPath, sTargetFileName))
              {
                continue;
              }

              string sDir = Path.GetDirectoryName(sTargetFileName);
              if (!Directory.Exists(sDir))
              {
                Directory.CreateDirectory(sDir);
              }

              using (FileStream fileStreamWriter = File.Create(sTargetFileName))
              {
                nFilesZipped++;

                int size = 2048;
                byte[] data = new byte[2048];
                while (true)
                {
                  size = zipstream.Read(data, 0, data.Length);
                  if (size > 0)
                  {
                    fileStreamWriter.Write(data, 0, size);
                  }
                  else
                  {
                    break;
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        WindowsEvent.Log(e, "Exception raised by ZipTools UnZipFilesList().");
      }

      return (nFilesZipped);
    }


//------------------------------------------------------------
// Helper functions
//------------------------------------------------------------

    // Recurses down a root folder looking for all files based upon a search pattern then adds them to a list
    // Appends any files it finds onto a file list
    private static List<string> GenerateFileList(string sFolder, string searchPattern, SearchOption searchOption)
    {
      List<string> FileList = new List<string>();

      // The trailing backslash is removed before searching, so an empty folder's marker reads
      // "C:\Data/" rather than "C:\Data\/".
      if (sFolder.Trim().EndsWith("\\"))
        sFolder = sFolder.TrimEnd('\\');

      if (Directory.Exists(sFolder))
      {
        string[] files = Directory.GetFiles(sFolder, searchPattern);
        foreach (string file in files)
        {
          FileList.Add(file);
        }

        // A folder with no matches adds its path plus "/" as a marker. File.Exists is false for
        // that marker, so callers skip it.
        if (files.Length == 0) 
          FileList.Add(sFolder + "/");

        // Subfolders are searched depth-first after the folder's own files, so each folder's files
        // come before those of its children.
        if (searchOption == SearchOption.AllDirectories)
        {
          string[] subDirs = Directory.GetDirectories(sFolder);

          foreach (string path in subDirs)
          {
            foreach (string fileName in GenerateFileList(path, searchPattern, searchOption))
            {
              FileList.Add(fileName);
            }
          }
        }
      }

      return FileList;
    }

    // Checks that an extracted file's path resolves to a location within the extraction folder
    private static bool IsInsideFolder(string sFolder, string sTargetFileName)
    {
      // The separator added to the folder stops a sibling such as "C:\Out2" from passing as inside
      // "C:\Out". GetFullPath resolves ".." first, so "C:\Out\..\x" fails the test. The comparison
      // ignores case.
      string sBase = Path.GetFullPath(sFolder + "\\");
      string sFull = Path.GetFullPath(sTargetFileName);
      return sFull.StartsWith(sBase, StringComparison.OrdinalIgnoreCase);
    }

    // Adds files to the zip file
    private static void AddFile(ZipOutputStream zipstream, string sFileName, int nTrim)
    {
      if (File.Exists(sFileName))
      {
        byte[] data = new byte[4096];
        // Removing the first nTrim characters gives the entry name stored in the archive.
        string strippedName = sFileName.Remove(0, nTrim);

        ZipEntry DataEntry = new ZipEntry(strippedName);
        FileInfo fi = new FileInfo(sFileName);

        // The entry records the file's write time, attributes and size before any data is written.
        // The file is opened with ReadWrite sharing, so a file another process has open for
        // writing can still be read.
        DataEntry.DateTime = fi.LastWriteTime;
        DataEntry.ExternalFileAttributes = (int) fi.Attributes;
        DataEntry.Size = fi.Length;

        using (
          FileStream fileStreamReader = File.Open(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
          zipstream.PutNextEntry(DataEntry);
          StreamUtils.Copy(fileStreamReader, zipstream, data);
        }

        // CloseEntry finishes this entry so that the next PutNextEntry starts a new one.
        zipstream.CloseEntry();
      }
    }
  }
}
