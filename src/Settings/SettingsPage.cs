/*
 * PageTag identifies a settings page by its index and category; its caption is carried along but
 * ignored in equality. SettingsPage is a UserControl base for pages that builds its tag when Index
 * is set. It enables the shared settings form's OK button when the page is marked changed.
 * SaveChanges disables that button again and clears the flag.
 */
using System;
using System.Windows.Forms;

namespace InstallDesigner.Settings
{
    #region PageTag class
    public class PageTag
    {
        public int Index;
        public string Caption;
        public SettingsCategory Category;

        public PageTag(int index, string caption, SettingsCategory category)
        {
            Index = index;
            Caption = caption;
            Category = category;
        }

        public static bool operator ==(PageTag a, PageTag b)
        {
            // The casts to object compare references, so this check does not call the overloaded
            // operator again.
            if ((object)a == null && (object)b == null)
            {
                return true;
            }
            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            // Caption is left out, so two tags with the same index and category are equal even
            // when their captions differ.
            return a.Index == b.Index && a.Category == b.Category;
        }

        public static bool operator !=(PageTag a, PageTag b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // Uses the overloaded operator; a non-PageTag argument becomes null and, since this is
            // not null, the comparison is false.
            if (this == (obj as PageTag))
            {
                return true;
            }
            else if ((obj as PageTag) == null)
            {
                return false;
            }
            else
            {
                return (this.Index == (obj as PageTag).Index && this.Category == (obj as PageTag).Category);
            }
        }

        public override int GetHashCode()
        {
            // A constant hash keeps equal tags hashing alike, but every tag lands in the same hash
            // bucket.
            return 0;
        }
    }

    #endregion

    public class SettingsPage : UserControl
    {
        public SettingsCategory Category;
        public string Caption;

        private int index;
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                // The tag takes Caption and Category as they are now, so set both before Index;
                // later changes to them are not carried into the tag.
                PageTag = new PageTag(index, Caption, Category);
            }
        }
        private bool changed;
        public bool WasChanged
        {
            get
            {
                return changed;
            }
            set
            {
                changed = value;

                // Setting true enables OK on the shared form; setting false never disables it.
                if (changed && FormSettings != null)
                {
                    FormSettings.buttonOK.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Static, so every page shares the one form reference, which must be set before pages can
        /// toggle the OK button.
        /// </summary>
        public static SettingsForm FormSettings; //Pass reference to form
        private PageTag PageTag;

        public SettingsPage()
        {
            Category = SettingsCategory.Blank;
        }

        /// <summary>
        /// Category is left at its enum default of zero here rather than being set to Blank.
        /// </summary>
        public SettingsPage(string caption)
        {
            Caption = caption;
        }

        public SettingsPage(string caption, SettingsCategory category)
        {
            Caption = caption;
            Category = category;
        }

        public PageTag GetTag()
        {
            // Null until Index has been set.
            return PageTag;
        }
        public bool IsBlank()
        {
            if (Category == SettingsCategory.Blank)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Virtual so derived pages can add their own saving; this base part disables OK first,
        /// then clears the flag, which leaves the button alone.
        /// </summary>
        public virtual void SaveChanges()
        {
            if (FormSettings != null)
            {
                FormSettings.buttonOK.Enabled = false;
            }

            WasChanged = false;
        }

    }
}
