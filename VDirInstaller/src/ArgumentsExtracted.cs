/*
 * Copies every derived value from an Argument into plain fields at construction, so later reads do
 * not reparse switches or recompute defaults. Each value can then be overwritten through its
 * setter without affecting the Argument or any other copy. The IIS class and the entry point each
 * build their own instance from the same Argument.
 */
namespace Syncfusion.Install.Utils
{
    public class ArgumentsExtracted
    {
        private bool isCreate;
        private bool isDelete;
        private bool isRecursive;
        private string filter;
        private string startPath;
        private string virtualDirectory;
        private string virtualDirectoryPathToCreate;
        private string virtualDirectoryPathToDelete;
        /// <summary>
        /// Holds the array returned by Argument.DirNames, which Split builds fresh on each call, so
        /// it is not shared with other instances.
        /// </summary>
        private string[] dirNames;

        public ArgumentsExtracted(Argument argument)
        {
            isCreate = argument.IsCreate;
            isDelete = argument.IsDelete;
            isRecursive = argument.Recursive;
            filter = argument.Filter;
            startPath = argument.StartPath;
            virtualDirectory = argument.VirtualDirectory;
            virtualDirectoryPathToCreate = argument.VirtualDirectoryPathToCreate;
            virtualDirectoryPathToDelete = argument.VirtualDirectoryPathToDelete;
            dirNames = argument.DirNames;
        }

        public bool Create
        {
            get { return isCreate; }
            set { isCreate = value; }
        }
        public bool Delete
        {
            get { return isDelete; }
            set { isDelete = value; }
        }
        /// <summary>
        /// Mirrors Argument.Recursive, which is true unless a bare /norecurse was given.
        /// </summary>
        public bool RecursiveExtracted
        {
            get { return isRecursive; }
            set { isRecursive = value; }
        }
        /// <summary>
        /// Empty when /filter is absent, and an empty filter later matches every path because
        /// IndexOf of an empty string returns 0.
        /// </summary>
        public string FilterExtracted
        {
            get { return filter; }
            set { filter = value; }
        }
        public string StartPathExtracted
        {
            get { return startPath; }
            set { startPath = value; }
        }
        public string VirtualDirectoryExtracted
        {
            get { return virtualDirectory; }
            set { virtualDirectory = value; }
        }
        public string VirtualDirectoryPathToCreateExtracted
        {
            get { return virtualDirectoryPathToCreate; }
            set { virtualDirectoryPathToCreate = value; }
        }
        public string VirtualDirectoryPathToDeleteExtracted
        {
            get { return virtualDirectoryPathToDelete; }
            set { virtualDirectoryPathToDelete = value; }
        }
        public string[] DirNamesExtracted
        {
            get { return dirNames; }
            set { dirNames = value; }
        }
    }
}
