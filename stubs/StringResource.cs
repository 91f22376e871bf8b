// Stand-in for the host program's string table: one short plain English text for each ID that
// the dialog asks for, and the font that the host gives its dialogs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Mileria.GXW3.Resource.StringTable.Managed {
    /// <summary>
    /// IDs of the strings in the table
    /// </summary>
    public enum GXW3StringID {
        P_No,
        P_MCODE,
        P_MCODECOMMENT,
        P_MCODECOMMENTTITLE,
        P_SETCOMMENTLIST,
        P_DELCOMMENT,
        P_OK,
        P_CANCEL,
        CHK_CHECK020,
        CHK_CHECK021,
        CHK_CHECK022,
        CHK_CHECK023,
        CHK_CHECK024,
        CHK_CHECK025,
        TITLE_KEY
    }

    /// <summary>
    /// String table shared by the host's dialogs
    /// </summary>
    public class StringResource {
        /// <summary>
        /// The one table
        /// </summary>
        private static readonly StringResource m_Instance = new StringResource();

        /// <summary>
        /// Dialog font
        /// </summary>
        private readonly Font m_Font = new Font(FontFamily.GenericSansSerif, 8F);

        /// <summary>
        /// Texts by ID
        /// </summary>
        private readonly Dictionary<GXW3StringID, String> m_szTable = new Dictionary<GXW3StringID, String> {
            { GXW3StringID.P_No, "No." },
            { GXW3StringID.P_MCODE, "M code" },
            { GXW3StringID.P_MCODECOMMENT, "Comment" },
            { GXW3StringID.P_MCODECOMMENTTITLE, "M code comments" },
            { GXW3StringID.P_SETCOMMENTLIST, "Set" },
            { GXW3StringID.P_DELCOMMENT, "Delete" },
            { GXW3StringID.P_OK, "OK" },
            { GXW3StringID.P_CANCEL, "Cancel" },
            { GXW3StringID.CHK_CHECK020, "The value is invalid. Enter an M code from 1 to 65535." },
            { GXW3StringID.CHK_CHECK021, "The value is invalid. This M code is already set in another row." },
            { GXW3StringID.CHK_CHECK022, "Delete M code {0} and its comment \"{1}\"?" },
            { GXW3StringID.CHK_CHECK023, "No M code is set. A comment needs an M code." },
            { GXW3StringID.CHK_CHECK024, "The selected row has no M code, so no comment is set." },
            { GXW3StringID.CHK_CHECK025, "Several rows are selected. Delete the data of the selected rows?" },
            { GXW3StringID.TITLE_KEY, "M code comments" }
        };

        /// <summary>
        /// The one table
        /// </summary>
        public static StringResource Instance {
            get {
                return m_Instance;
            }
        }

        /// <summary>
        /// Text of an ID
        /// </summary>
        public String GetString(GXW3StringID id) {
            return m_szTable[id];
        }

        /// <summary>
        /// Gives the control the dialog font
        /// </summary>
        public void ChangeFontInControl(Control control) {
            control.Font = m_Font;
        }
    }
}
