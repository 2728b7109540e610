/*
 * Builds an in-memory snapshot of a directory tree. Constructing a TreeDirectoryData reads its
 * folder recursively at once, listing subfolders first and then files, each as a node holding the
 * full path and name.
 */
using System.Collections.Generic;
using System.IO;

namespace QUAMEREX.DL.Models
{
    public abstract class TreeFileSysData
    {
        public string FullName { get; set; }
        public string Name { get; set; }

    }

    public class TreeFileData : TreeFileSysData
    {
        public TreeFileData(FileInfo fi)
        {
            FullName = fi.FullName;
            Name = fi.Name;
        }
    }

    public class TreeDirectoryData : TreeFileSysData
    {
        public List<TreeFileSysData> Childs { get; set; }

        public TreeDirectoryData(DirectoryInfo di)
        {
            FullName = di.FullName;
            Name = di.Name;
            Childs = GetChilds(di);
        }

        /// <summary>
        /// Each subdirectory constructs its own TreeDirectoryData, so the whole subtree is read
        /// before this list returns; files are leaves with no children.
        /// </summary>
        private List<TreeFileSysData> GetChilds(DirectoryInfo di)
        {
            List<TreeFileSysData> list = new List<TreeFileSysData>();

            foreach (var directory in di.GetDirectories())
            {
                TreeDirectoryData treeDirectoryData = new TreeDirectoryData(directory);
                list.Add(treeDirectoryData);
            }

            foreach (var item in di.GetFiles())
            {
                TreeFileData treeFileData = new TreeFileData(item);
                list.Add(treeFileData);
            }

            return list;
        }
    }
}
