// Replacement for the maker's XUtils library (not served by any registry): choosing a folder.
using System.Windows.Forms;

namespace XUtils.DialogsForm
{
    public class NavigatePath
    {
        public bool NewFolderButtonEnable { get; set; }
        public string HeaderText { get; set; }
        public string DirPath { get; set; }

        /// <summary>
        /// Shows the folder dialog; on OK DirPath gets the chosen folder.
        /// </summary>
        public DialogResult Select()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.ShowNewFolderButton = NewFolderButtonEnable;
                dialog.Description = HeaderText ?? string.Empty;
                dialog.SelectedPath = DirPath ?? string.Empty;

                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK) DirPath = dialog.SelectedPath;
                return result;
            }
        }
    }
}
