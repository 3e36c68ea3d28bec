/*
 * Wraps System.IO file and directory calls behind IFileOperations for a desktop file system:
 * copying or moving, sending to the trash through Recycle, listing files, reading properties,
 * sizes and the read-only flag, and opening read streams. GetFileProperties, GetSize, IsReadonly
 * and SetReadonly check existence through FileExists and DirectoryExists first. For a path that
 * does not exist they return a neutral result: empty properties, zero, false or no change.
 * GetFiles passes each listed path to GetFileProperties when sizes and dates are requested, and
 * otherwise builds a bare FileProperties from the path alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanraVia;
using LanraVia.Files;
using QvxAppShared.Native;

namespace Pe {

   public class DesktopFileOperations : IFileOperations {

      /// <summary>
      /// Returns destinationFile on success. Returns string.Empty when the destination exists
      /// without overwriteIfExists, or when the source is missing or is the destination.
      /// </summary>
      public string CopyFile(string sourceFile, string destinationFile, bool move, bool overwriteIfExists) {
          try {
              // Both paths are made absolute before they are compared, so "a.txt" and "./a.txt" in
              // the same working directory count as one file and nothing is copied onto itself.
              if (!File.Exists(sourceFile) || Path.GetFullPath(sourceFile) == Path.GetFullPath(destinationFile)) return string.Empty;
              if (File.Exists(destinationFile)) {
                  if (!overwriteIfExists) return string.Empty;
                  // File.Copy and File.Move throw if the destination exists, so it is deleted
                  // first.
                  File.Delete(destinationFile);
              }

              if (move)
                  File.Move(sourceFile, destinationFile);
              else
                  File.Copy(sourceFile, destinationFile);

              return destinationFile;
          } catch (Exception) {
              throw;
          }
      }


      public void DeleteToTrashbin(string sourceFile) {
          try {
              Recycle.MoveToTrash(sourceFile);
          } catch (Exception) {
              throw;
          }
      }

      /// <summary>
      /// Returns an empty list when sourcedir does not exist; with recursive set, files in all
      /// subdirectories are listed as well.
      /// </summary>
      public List<FileProperties> GetFiles(string sourcedir, string searchPattern, 
          bool getSizesAndDates, bool recursive) {
          try {
              var files = new List<FileProperties>();
              if (Directory.Exists(sourcedir)) {
                  
                  var searchOption = (recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
                  var list = Directory.GetFiles(sourcedir, searchPattern, searchOption);
                  foreach (var i in list) {
                      if (getSizesAndDates) 
                          files.Add(GetFileProperties(i));
                      
                      else 
                          files.Add(new FileProperties(i));
                  }
              }
              return files;
          } catch (Exception) {
              throw;
          }
      }

      public FileProperties GetFileProperties(string file) {
          try {
              if (!FileExists(file))
                  return new FileProperties(false);
              
              var fileInfo = new FileInfo(file);
              // ReadOnly is tested as a single bit of the attribute mask, so other attributes such
              // as Hidden do not change the result.
              var isreadonly = (fileInfo.Attributes & FileAttributes.ReadOnly) != 0;
              return new FileProperties(file, fileInfo.LastWriteTimeUtc, fileInfo.Length, 
                  isreadonly);
          } catch (Exception) {
              throw;
          }
      }

      /// <summary>
      /// A file gives its length and a directory gives the summed lengths of all files below it,
      /// with subdirectory entries counting zero; for example a.txt of 10 bytes plus sub/b.txt of 5
      /// bytes gives 15, and any other path gives 0.
      /// </summary>
      public long GetSize(string sourceFile) {
          if (FileExists(sourceFile)) {
              
              var fileInfo = new FileInfo(sourceFile);
              return fileInfo.Length;
              
          } else if (DirectoryExists(sourceFile)) {
              var files = new DirectoryInfo(sourceFile)
                  .EnumerateFileSystemInfos("*", SearchOption.AllDirectories);
              
              return files?.Count() > 0 ? files.Sum(f => (f as FileInfo)?.Length ?? 0) : 0;
          }
          return 0;
      }


      public bool FileExists(string file)
        => File.Exists(file);


      public bool DirectoryExists(string file)
        => Directory.Exists(file);

      public Stream OpenRead(string file)
        => File.OpenRead(file);


      public bool IsReadonly(string file) {

         if (FileExists(file)) {
            
            var fileAttributes = File.GetAttributes(file);

            return (fileAttributes & FileAttributes.ReadOnly) != 0;
         }
         return false;
         
      }


      /// <summary>
      /// Reads the current attributes, sets or clears ReadOnly according to entry through
      /// SetOrClearFlag, and writes them back so other attributes are kept; a missing file is left
      /// alone.
      /// </summary>
      public void SetReadonly(string file, bool entry) {

          if (FileExists(file)) {
              var attributes = File.GetAttributes(file)
                  .SetOrClearFlag(FileAttributes.ReadOnly, entry);
              File.SetAttributes(file, attributes);
          }
      }
      
   }
}
