/*
 * Drives MCodeCommentEditorFXV through its ISpecialToolDialog interface the way the host does:
 * Initialize with KEY=value lists, show the form, then work the grid and buttons and read
 * GetOutputData. Open must run before any helper that touches m_Grid or m_View, since it looks
 * them up only after the form is shown. Message boxes are answered from a timer while the action
 * that raised them blocks, so each test can check the texts collected in m_szShown. Positions are
 * grid positions, where row 0 and column 0 are headings, so grid [r, c] is view cell [c-1, r-1].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Mileria.GXW3.WorkWindow.Parameter.IntelliParameterDlg;
using Xunit;

/// <summary>
/// Opens the dialog as the host does and works its controls as a user would
/// </summary>
public class DialogTests : IDisposable {
    private readonly MCodeCommentEditorFXV m_Dialog = new MCodeCommentEditorFXV();
    private readonly ISpecialToolDialog.ISpecialToolDialog m_Tool;
    /// <summary>
    /// Null until Open has shown the form and found the grid by name.
    /// </summary>
    private C1FlexGrid m_Grid;
    private DataGridView m_View;

    /// <summary>
    /// Texts of the message boxes shown, each answered with m_Answer
    /// </summary>
    private readonly List<String> m_szShown = new List<String>();
    /// <summary>
    /// OK answers plain notices; tests that must confirm a deletion switch it to Yes first.
    /// </summary>
    private DialogResult m_Answer = DialogResult.OK;

    public DialogTests() {
        m_Tool = m_Dialog;
    }

    public void Dispose() {
        m_Dialog.Dispose();
    }

    /// <summary>
    /// Initializes and shows the dialog; each entry is KEY=v1,v2,…
    /// </summary>
    private void Open(params String[] szEntries) {
        // Values split on commas, so "1,,3" gives three entries with an empty one in the middle,
        // which the tests use for a row without data.
        Assert.True(m_Tool.Initialize(szEntries.Select(szEntry => szEntry.Split('='))
            .ToDictionary(szPair => szPair[0], szPair => szPair[1].Split(',').ToList())));
        m_Dialog.Show();
        // Processes pending messages so the shown form has finished its setup before the grid is
        // searched.
        Application.DoEvents();
        // The search goes through nested controls by name; the grid holds its DataGridView as its
        // only child, index 0.
        m_Grid = (C1FlexGrid)m_Dialog.Controls.Find("ParameterGrid", true)[0];
        m_View = (DataGridView)m_Grid.Controls[0];
    }

    /// <summary>
    /// Runs the action, answering each message box that it shows
    /// </summary>
    private void Answering(Action action) {
        // The message box runs its own modal loop, which still dispatches this timer's ticks, so
        // the handler can close the box while action() is blocked inside it.
        using (Timer timer = new Timer { Interval = 20 }) {
            timer.Tick += (sender, e) => {
                // ToList copies the matching forms first, because setting DialogResult closes a
                // form and changes OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => "MessageBoxForm" == form.GetType().Name).ToList()) {
                    m_szShown.Add((String)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.DialogResult = m_Answer;
                }
            };
            timer.Start();
            action();
        }
    }

    private TextBox StartEdit(Int32 iRow, Int32 iCol) {
        // The view's indices are one less than the grid row and column; BeginEdit(true) opens the
        // editor that the grid exposes as Editor.
        m_View.CurrentCell = m_View[iCol - 1, iRow - 1];
        m_View.BeginEdit(true);
        return (TextBox)m_Grid.Editor;
    }

    /// <summary>
    /// Types the text into the cell's editor and ends the edit; false when the edit stays open
    /// </summary>
    private bool Edit(Int32 iRow, Int32 iCol, String szText) {
        StartEdit(iRow, iCol).Text = szText;
        bool bEnded = false;
        // EndEdit returns false when ValidateEdit cancels and the editor stays open; any message
        // box the validation shows is answered here.
        Answering(() => bEnded = m_View.EndEdit());
        return bEnded;
    }

    private void Select(Int32 iFirstRow, Int32 iLastRow) {
        // View column 0 is grid column 1, the M code; the current cell is set first, so the grid's
        // Row is iFirstRow, and the extra selected cells stretch Selection to iLastRow.
        m_View.CurrentCell = m_View[0, iFirstRow - 1];
        for (Int32 iRow = iFirstRow; iRow <= iLastRow; iRow++) {
            m_View[0, iRow - 1].Selected = true;
        }
    }

    private Button Button(String szName) {
        return (Button)m_Dialog.Controls.Find(szName, true)[0];
    }

    private void Click(String szName) {
        // PerformClick runs the click handler before returning, so its message boxes are answered
        // inside Answering.
        Answering(() => Button(szName).PerformClick());
    }

    private List<String> Output(String szKey) {
        // The dictionary indexer throws when the dialog returned no such key.
        return m_Tool.GetOutputData()[szKey];
    }

    [Fact]
    public void Open_ShowsCaptionRowsHeadingsAndButtons() {
        // IN1 and IN2 form the caption, and IN3 and IN4 fill codes and comments. The grid still
        // has 50 rows, and row 50 shows its number heading and an empty code.
        Open("IN1=X", "IN2=U1", "IN3=1,2", "IN4=a,b", "IN5=7,0", "IN6=0,0", "IN7=1");
        Assert.Equal("M code comments X:U1", m_Dialog.Text);
        Assert.Equal("M code", m_Grid[0, 1]);
        Assert.Equal("50", m_Grid[50, 0]);
        Assert.Equal("b", m_Grid[2, 2]);
        Assert.Equal("", m_Grid[50, 1]);
        Assert.Equal("OK", Button("button1").Text);
        Assert.True(Button("button3").Enabled);
    }

    [Fact]
    public void EditCode_TakesDigitsUpToFiveAndRefusesOutOfRange() {
        Open("IN3=1", "IN4=a");
        TextBox editor = StartEdit(2, 1);
        // Five characters are enough for 65535.
        Assert.Equal(5, editor.MaxLength);
        KeyPressEventArgs letter = new KeyPressEventArgs('a');
        KeyPressEventArgs digit = new KeyPressEventArgs('7');
        MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
        // OnKeyPress is protected, so reflection raises it on the editor; a handled letter is kept
        // out of the text, while the digit passes.
        onKeyPress.Invoke(editor, new object[] { letter });
        onKeyPress.Invoke(editor, new object[] { digit });
        Assert.True(letter.Handled);
        Assert.False(digit.Handled);
        Message message = new Message();
        // Although it is called through DataGridView's method, the call reaches EditView's
        // override, which lets KeyDownEdit consume Alt+Return while the cell is in edit mode.
        Assert.True((bool)typeof(DataGridView).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(m_View, new object[] { message, Keys.Return | Keys.Alt }));

        Assert.False(Edit(2, 1, "70000"));
        Assert.Equal(new[] { "The value is invalid. Enter an M code from 1 to 65535." }, m_szShown);
        // After the refusal the editor is left open with empty text, and a valid code then ends
        // the edit and is stored.
        Assert.Equal("", m_Grid.Editor.Text);
        m_Grid.Editor.Text = "7";
        Assert.True(m_View.EndEdit());
        Assert.Equal("7", m_Grid[2, 1]);
    }

    [Fact]
    public void EditComment_IsStoredOnlyOnARowWithACode() {
        Open("IN3=1", "IN4=a");
        Assert.Equal(32, StartEdit(1, 2).MaxLength);
        Assert.True(Edit(1, 2, "spindle on"));
        // Row 2 has no code yet, so the comment is refused with a notice, yet the edit still ends
        // and the cell stays empty.
        Assert.True(Edit(2, 2, "lost"));
        Assert.Equal("spindle on", m_Grid[1, 2]);
        Assert.Equal("", m_Grid[2, 2]);
        Assert.Equal(new[] { "No M code is set. A comment needs an M code." }, m_szShown);
    }

    [Fact]
    public void Delete_OneRowAsksWithItsCodeAndComment() {
        Open("IN3=1,2", "IN4=a,b");
        m_Answer = DialogResult.Yes;
        Select(2, 2);
        Click("button4");
        // The question is formatted with the row's own code and comment; only row 2 is cleared.
        Assert.Equal(new[] { "Delete M code 2 and its comment \"b\"?" }, m_szShown);
        Assert.Equal("", m_Grid[2, 1]);
        Assert.Equal("", m_Grid[2, 2]);
        Assert.Equal("1", m_Grid[1, 1]);
    }

    [Fact]
    public void Set_WritesTheSectionEntryAndCloses() {
        // IN7 names section 2, so only the second IN6 entry is expected to become the selected
        // row's code, 2.
        Open("IN3=1,2", "IN4=a,b", "IN5=0,3,0", "IN6=5,6,7", "IN7=2");
        Select(2, 2);
        Click("button3");
        Assert.False(m_Dialog.Visible);
        Assert.Equal(new[] { "5", "2", "7" }, Output("IN6"));
        Assert.Equal("b", Output("IN4")[1]);
        // The code list comes back padded to one entry per grid row.
        Assert.Equal(50, Output("IN3").Count);
    }

    [Fact]
    public void Set_OverSeveralRowsWritesTheCodeOfTheRowItChecked() {
        // The current row is 1, and the expected code 2 belongs to row 2, the row at the other end
        // of the selection.
        Open("IN3=1,2", "IN4=a,b", "IN5=3", "IN6=5", "IN7=1");
        Select(1, 2);
        Click("button3");
        Assert.Equal(new[] { "2" }, Output("IN6"));
    }

    [Fact]
    public void Ok_ReturnsBothListsInTheInputKeyStyleAndCloses() {
        // Named keys: P_TOPXY gives the caption, and MCode and MCodeComment give the lists; "1,,3"
        // leaves row 2 empty.
        Open("P_TOPXY=X", "MCode=1,,3", "MCodeComment=a,b,c");
        Click("button1");
        Assert.False(m_Dialog.Visible);
        // Set was not clicked, so only the two list keys return, under the input's names.
        Assert.Equal(new[] { "MCode", "MCodeComment" }, m_Tool.GetOutputData().Keys);
        Assert.Equal(new[] { "1", "", "3", "" }, Output("MCode").Take(4));
        Assert.Equal(new[] { "a", "", "c", "" }, Output("MCodeComment").Take(4));
        Assert.Equal(50, Output("MCodeComment").Count);
    }

    [Fact]
    public void Escape_CancelsAndKeepsTheOutputAsBuilt() {
        Open("IN3=1", "IN4=a");
        Edit(1, 1, "9");
        // Escape is handed to ProcessDialogKey as the form would receive it; the output keeps the
        // 1 from Initialize, not the edited 9.
        typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_Dialog, new object[] { Keys.Escape });
        Assert.False(m_Dialog.Visible);
        Assert.Equal("1", Output("IN3")[0]);
    }

    [Fact]
    public void Host_ReadsTheOutputBuiltByInitializeAndTerminates() {
        // The form is never shown here; Initialize alone must already build the output.
        Assert.True(m_Tool.Initialize(new Dictionary<String, List<String>> { { "IN3", new List<String> { "4" } }, { "IN4", new List<String> { "x" } } }));
        Assert.Equal("4", m_Tool.GetOutputData()["IN3"][0]);
        Assert.Equal("x", m_Tool.GetOutputData()["IN4"][0]);
        m_Tool.Terminate();
    }

    [Fact]
    public void Input_LongListsAreCutAndSetUsesTheNamedKeys() {
        // There are 60 codes for 50 grid rows, so row 50 ends up holding 50.
        String szCodes = String.Join(",", Enumerable.Range(1, 60));
        Open("P_TOPXY=X", "MCode=" + szCodes, "MCodeComment=" + szCodes, "SelectData=1", "SelectMCode=0", "P_SECTION_NUM=1");
        Assert.Equal("50", m_Grid[50, 1]);
        Select(50, 50);
        Click("button3");
        // The Set result comes back under SelectMCode, the named key given in the input.
        Assert.Equal(new[] { "MCode", "MCodeComment", "SelectMCode" }, m_Tool.GetOutputData().Keys);
        Assert.Equal(new[] { "50" }, Output("SelectMCode"));
        Assert.Equal(50, Output("MCode").Count);
    }

    /// <summary>
    /// Enabled and refused codes sit side by side (18 and 19, 131 and 132); a section that is not a
    /// number also leaves Set off.
    /// </summary>
    [Theory]
    [InlineData("18", "1", true)]
    [InlineData("19", "1", false)]
    [InlineData("81", "1", true)]
    [InlineData("131", "1", true)]
    [InlineData("132", "1", false)]
    [InlineData("5", "x", false)]
    [InlineData("5", "3", false)]
    public void SetButton_IsEnabledOnlyForTheCodesOfTheRule(String szSelectData, String szSection, bool bEnabled) {
        Open("IN3=1", "IN4=a", "IN5=" + szSelectData + ",0", "IN7=" + szSection);
        Assert.Equal(bEnabled, Button("button3").Enabled);
    }

    [Fact]
    public void SetButton_IsOffWithoutASection() {
        // With no IN7 section, Set stays off whatever IN5 holds.
        Open("IN3=1", "IN4=a", "IN5=5");
        Assert.False(Button("button3").Enabled);
    }

    [Fact]
    public void EditCode_RefusesZeroUnparsableAndDuplicates() {
        Open("IN3=1,2", "IN4=a,b");
        Assert.False(Edit(3, 1, "0"));
        // CancelEdit drops the refused text so that the following EndEdit can close the editor
        // before the next try.
        m_View.CancelEdit();
        m_View.EndEdit();
        Assert.False(Edit(3, 1, "1.5"));
        m_View.CancelEdit();
        m_View.EndEdit();
        // The duplicate ends the edit but leaves row 3 empty, while writing 2 again into row 2
        // does not count as a duplicate of itself.
        Assert.True(Edit(3, 1, "2"));
        Assert.True(Edit(2, 1, "2"));
        Assert.Equal("", m_Grid[3, 1]);
        Assert.Equal("2", m_Grid[2, 1]);
        String szRange = "The value is invalid. Enter an M code from 1 to 65535.";
        Assert.Equal(new[] { szRange, szRange, "The value is invalid. This M code is already set in another row." }, m_szShown);
    }

    [Fact]
    public void Delete_SeveralRowsAsksOnceAndClearsThemAll() {
        Open("IN3=1,,3", "IN4=a,,c");
        m_Answer = DialogResult.Yes;
        // The range includes the empty row 2, yet only one question is asked, and every selected
        // row is cleared.
        Select(1, 3);
        Click("button4");
        Assert.Equal(new[] { "Several rows are selected. Delete the data of the selected rows?" }, m_szShown);
        Assert.Equal(new object[] { "", "", "" }, new[] { m_Grid[1, 1], m_Grid[3, 1], m_Grid[3, 2] });
    }

    [Fact]
    public void DeleteAndSet_RefuseRowsWithoutACode() {
        // Rows 1 and 2 have no code. Deleting a range with them and deleting row 2 alone each show
        // the no-code notice and clear nothing, and Set on row 2 shows its own notice and keeps
        // the dialog open.
        Open("IN3=,,3", "IN4=a,b,c", "IN5=5", "IN6=0", "IN7=1");
        m_Answer = DialogResult.Yes;
        Select(1, 2);
        Click("button4");
        Select(2, 2);
        Click("button4");
        Click("button3");
        Assert.Equal(new[] { "a", "b" }, new[] { m_Grid[1, 2], m_Grid[2, 2] });
        Assert.Equal(2, m_szShown.Count(szText => szText.StartsWith("No M code is set")));
        Assert.Equal("The selected row has no M code, so no comment is set.", m_szShown[2]);
        Assert.True(m_Dialog.Visible);
    }
}
