using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using NGSolutionGlobals;

namespace NGDialogs
{
    /// <summary>
    /// One file node of the staging flash drive tree. The node is its own TreeViewItem, so a list
    /// of nodes can be a TreeView's ItemsSource and TreeView.SelectedItem is the node itself.
    /// </summary>
    public class StagingFlashDriveCascadedModel : TreeViewItem
    {
        private FrameworkElement _SFDExpandedItem;

        public StagingFlashDriveCascadedModel()
        {
        }

        /// <summary>
        /// The element shown for the node. Its DataContext is the file's RSMScanner, whose Activity
        /// holds the full path of the file.
        /// </summary>
        public FrameworkElement SFDExpandedItem
        {
            get
            {
                return this._SFDExpandedItem;
            }
            set
            {
                this._SFDExpandedItem = value;
                this.Header = value;
            }
        }

        /// <summary>
        /// Builds one node per file, in list order. Each node shows the model and the file name.
        /// </summary>
        public static List<StagingFlashDriveCascadedModel> CreateCascadedModel(List<RSMScanner> ScannerList)
        {
            List<StagingFlashDriveCascadedModel> CascadedModel = new List<StagingFlashDriveCascadedModel>();

            foreach (RSMScanner scanner in ScannerList)
            {
                TextBlock FileItem = new TextBlock();
                FileItem.DataContext = scanner;
                FileItem.Text = scanner.Model + " - " + Path.GetFileName(scanner.Activity);

                StagingFlashDriveCascadedModel node = new StagingFlashDriveCascadedModel();
                node.SFDExpandedItem = FileItem;
                CascadedModel.Add(node);
            }

            return CascadedModel;
        }
    }
}
