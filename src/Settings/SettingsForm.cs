using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AppProtector;

namespace InstallDesigner.Settings
{
    public partial class SettingsForm : Form
    {
        public SettingsForm()
        {
            InitializeComponent();

            // Set before Load builds the pages, whose constructors read ColorTheme.
            this.ColorTheme = ThemeManager.GetTheme(false);      // Get current theme

            ThemeManager.ApplyThemeForForm(this, ColorTheme);

            this.allPages = new List<SettingsPage>();
        }

        public Theme ColorTheme;

        private List<SettingsPage> allPages;
        /// <summary>
        /// Pre-incremented, so the first page gets Index 1 and About gets the last number.
        /// </summary>
        private int pageIndex;
        /// <summary>
        /// Order matters: the first page is held as the pending root, a blank page flushes it and
        /// becomes the next root, and non-blank pages nest under the current root. The result is
        /// General, then Designer with the licensed editors, then About.
        /// </summary>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // Create settings pages

            // ==GENERAL==
            PageGeneral pageGeneral = new PageGeneral("General settings", this);

            
            // ==DESIGNER==
            PageBlank pageDesignerRoot = new PageBlank("Designer",
                "Under this item you can configure Designer behavior and appearance.", this);


            // == EDITORS ==
            PageEditorNsis pageEditorNsis = new PageEditorNsis("NSIS settings", this);
            PageEditorInnoSetup pageEditorInnoSetup = new PageEditorInnoSetup("Inno Setup settings", this);

            // Create TreeView
            TreeNode rootNode = new TreeNode("Root");

            this.AddPage(pageGeneral, ref rootNode);
            this.AddPage(pageDesignerRoot, ref rootNode);

           
            // An unlicensed editor page is still constructed but never enters allPages or the
            // tree.
            if (AppProtectorInterface.IsModuleLicensed("Install Designer", LicenseProduct.enInstallDesigner, 
                LicenseSubProduct.enVisualInstallerNSIS, "1.0.1.11", "YOUR_LICENSE_KEY"))
                this.AddPage(pageEditorNsis, ref rootNode);

            if (AppProtectorInterface.IsModuleLicensed("Install Designer", LicenseProduct.enInstallDesigner,
                LicenseSubProduct.enVisualInstallerInnoSetup, "1.0.1.11", "YOUR_LICENSE_KEY"))
                this.AddPage(pageEditorInnoSetup, ref rootNode);

            // Flushes the pending Designer node, with any editor children, before About is
            // appended.
            this.AddLastPage(ref rootNode);             // Add About... node
            // Nodes[0] is General because it was the first node flushed to the tree.
            this.ShowPage(this.GetPageByTag(
                (PageTag)this.treeViewPages.Nodes[0].Tag));
        }

        private void ShowPage(SettingsPage page)
        {
            this.panelSettings.Controls.Clear();
            this.panelSettings.Controls.Add(page);
        }

        private void AddPage(SettingsPage newPage, ref TreeNode rootNode)
        {
            newPage.Index = ++this.pageIndex;
            this.allPages.Add(newPage);

            // create new node
            TreeNode newNode = new TreeNode(newPage.Caption);
            // The tag is the only link from node to page; GetPageByTag matches on it.
            newNode.Tag = newPage.GetTag();

            // if this is the first page then store it as a base category for other pages
            // add the page to a treeview node

            if (this.allPages.Count == 1)
            {
                // The first page is held back and reaches the tree only when a later blank page or
                // AddLastPage adds it.
                rootNode = newNode;
                return;
            }

            if (newPage.IsBlank())
            {
                // add root node to the treeview
                this.treeViewPages.Nodes.Add(rootNode);

                // store current node as the new root
                rootNode = newNode;
                return;
            }
            else
            {
                // add new node under it's root
                rootNode.Nodes.Add(newNode);
                return;
            }
        }

        private void AddLastPage(ref TreeNode rootNode)
        {
            // add root node to the treeview
            this.treeViewPages.Nodes.Add(rootNode);

            // Create About... page
            PageAbout pageAbout = new PageAbout("About...", this);
            pageAbout.Index = ++this.pageIndex;
            this.allPages.Add(pageAbout);

            TreeNode newNode = new TreeNode(pageAbout.Caption);

            newNode.Tag = pageAbout.GetTag();

            // add new node
            this.treeViewPages.Nodes.Add(newNode);
        }

        /// <summary>
        /// SelectedNode is taken as the page being left and e.Node as the target; Cancel leaves the
        /// panel as it is and puts the selection back on its node.
        /// </summary>
        private void treeViewPages_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (this.treeViewPages.SelectedNode == null)
                return;

            SettingsPage prevPage = this.GetPageByTag((PageTag)this.treeViewPages.SelectedNode.Tag);

            if (prevPage != null)
            {
                // If changes were made then ask the user to save them before switching pages
                if (prevPage.WasChanged)
                {
                    switch (MessageBox.Show(String.Format("The page '{0}' was changed. " +
                        "Do you want to save your changes?", prevPage.Caption), "Install Designer",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
                    {
                        case DialogResult.Cancel:
                            // stay on the current page, and on its node once the click or key has
                            // moved the selection
                            TreeNode currentNode = this.treeViewPages.SelectedNode;
                            this.BeginInvoke(new MethodInvoker(() => this.treeViewPages.SelectedNode = currentNode));
                            break;
                        // Save before swapping, since ShowPage removes the old page from the
                        // panel.
                        case DialogResult.Yes:
                            prevPage.SaveChanges();
                            this.ShowPage(this.GetPageByTag((PageTag)e.Node.Tag));
                            break;
                        case DialogResult.No:
                            this.ShowPage(this.GetPageByTag((PageTag)e.Node.Tag));
                            break;
                    }
                }
                else
                {
                    this.ShowPage(this.GetPageByTag((PageTag)e.Node.Tag));
                }
            }
            else
            {
                this.ShowPage(this.GetPageByTag((PageTag)e.Node.Tag));
            }
        }

        /// <summary>
        /// Only the selected page is saved; edits on other pages are saved only through the prompt
        /// shown when leaving them.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (this.treeViewPages.SelectedNode == null)
                return;

            SettingsPage page = this.GetPageByTag((PageTag)this.treeViewPages.SelectedNode.Tag);

            // Apply changes to the page if there are any
            if (page != null)
                page.SaveChanges();
        }

        private SettingsPage GetPageByTag(PageTag tag)
        {
            for (int i = 0; i < this.allPages.Count; ++i)
            {
                SettingsPage page = this.allPages[i];

                if (page.GetTag() == tag)
                    return page;
            }

            return null;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void treeViewPages_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.treeViewPages_NodeMouseClick(sender, e);
        }

        /// <summary>
        /// Mouse selections already go through NodeMouseClick, so only keyboard moves are
        /// forwarded, with a synthetic left click, before the selection leaves the shown page.
        /// </summary>
        private void treeViewPages_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // this will catch keyboard events
            if(e.Action == TreeViewAction.ByKeyboard)
            {
                this.treeViewPages_NodeMouseClick(sender, new TreeNodeMouseClickEventArgs(e.Node,
                    MouseButtons.Left, 0, 0, 0));
            }
        }
    }
}
