using System;
using System.IO;
using System.Text;

namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// Queries about files on this machine.
    /// </summary>
    public class SystemTools
    {
        /// <summary>
        /// The file's metadata as "Name: value" lines (name, folder, size, times, attributes);
        /// a message when the file is not there.
        /// </summary>
        public string GetMetadata(string pstrFileNameFull)
        {
            FileInfo lfiFile = new FileInfo(pstrFileNameFull);
            if (!lfiFile.Exists)
                return "File not found: " + pstrFileNameFull;

            StringBuilder lsbResult = new StringBuilder();
            lsbResult.AppendLine("Name: " + lfiFile.Name);
            lsbResult.AppendLine("Folder: " + lfiFile.DirectoryName);
            lsbResult.AppendLine("Size: " + lfiFile.Length + " bytes");
            lsbResult.AppendLine("Created: " + lfiFile.CreationTime.ToString("yyyy-MM-dd HH:mm:ss"));
            lsbResult.AppendLine("Modified: " + lfiFile.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"));
            lsbResult.AppendLine("Accessed: " + lfiFile.LastAccessTime.ToString("yyyy-MM-dd HH:mm:ss"));
            lsbResult.AppendLine("Attributes: " + lfiFile.Attributes);
            return lsbResult.ToString();
        }
    }
}
