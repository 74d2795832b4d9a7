/*
 * Holds a single WinForms ColorDialog behind a lazily created shared instance, so every caller of
 * Instance.Colordlg gets the same dialog and the state it keeps between openings.
 */
using System.Windows.Forms;

namespace EVRELIO.FENDETEC.PLVisualIcons.BellaNor.CommonControls.Common
{
    public class IfFaceColorPickerContainer
    {
        #region Fields
        private ColorDialog colordlg;
        private static IfFaceColorPickerContainer s_instance;
        #endregion

        #region Constructor
        private IfFaceColorPickerContainer()
        {
            colordlg = new ColorDialog();
        }
        #endregion

        #region Properties
        public static IfFaceColorPickerContainer Instance
        {
            get
            {
                // Created on first read. Assigning null through the setter makes the next read
                // build a fresh container with a new dialog.
                if (s_instance == null)
                {
                    s_instance = new IfFaceColorPickerContainer();
                }

                return s_instance;
            }

            // The setter can replace the shared container, and every later read of Instance
            // returns the replacement.
            set
            {
                s_instance = value;
            }
        }

        public ColorDialog Colordlg
        {
            get { return colordlg; }
        }
        #endregion
    }
}
