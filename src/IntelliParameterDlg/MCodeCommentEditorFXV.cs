/*
 * Edits a fixed fifty-row grid of M codes and their comments, loaded from and returned as a
 * dictionary of string lists keyed by name. Initialize must be called before the form is shown. It
 * runs AnalysisInputData to fill the fields from whichever of two key spellings the caller used,
 * then copies the lists into the grid, sets button states and captions, and takes a first output
 * snapshot through SetOutputDic. While a cell is edited, grid events filter keystrokes, cap text
 * lengths and reject out-of-range, duplicate or orphaned entries. The OK and set buttons refresh
 * the snapshot before closing, the set button also adding the chosen row's code, while cancel
 * closes without touching it, so GetOutputData then yields the data as loaded. AnalysisData is a
 * separate helper that parses string lists into numeric lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ISpecialToolDialog;
using Mileria.GXW3.Resource.StringTable.Managed;

namespace Mileria.GXW3.WorkWindow.Parameter.IntelliParameterDlg {
    /// <summary>
    /// Ｍコード継続編集画面
    /// </summary>
    public partial class MCodeCommentEditorFXV : Form, ISpecialToolDialog.ISpecialToolDialog {
        /// <summary>
        /// 最大リスト数
        /// </summary>
        private const Int32 iMaxDataCount = 50;
        /// <summary>
        /// 最大行数
        /// </summary>
        private const Int32 iMaxRowCount = iMaxDataCount + 1;
        /// <summary>
        /// 最大列数
        /// </summary>
        private const Int32 iMaxColCount = 3;
        /// <summary>
        /// 最小Mコード
        /// </summary>
        private const Int32 iMinMCode = 1;
        /// <summary>
        /// 最大Mコード
        /// </summary>
        private const Int32 iMaxMCode = UInt16.MaxValue;
        /// <summary>
        /// Mコード最大桁数
        /// </summary>
        private const Int32 iMCodeMaxLength = 5;
        /// <summary>
        /// 最大Mコードコメント
        /// </summary>
        private const Int32 iMcodeCommentMaxLength = 32;
        /// <summary>
        /// 列番号
        /// </summary>
        private const Int32 iColNo = 0;
        /// <summary>
        /// Mコード
        /// </summary>
        private const Int32 iColMCode = 1;
        /// <summary>
        /// Mコードコメント
        /// </summary>
        private const Int32 iColMCodeComment = 2;


        private const Int32 iRetcode_Setting = 0;
        private const Int32 iRetcode_OK = 1;
        private const Int32 iRetcode_Cancel = 2;

        /// <summary>
        /// 入力データディクショナリ
        /// </summary>
        private List<String> m_szInputDataList;

        /// <summary>
        /// 出力データディクショナリ
        /// </summary>
        private Dictionary<String, List<String>> m_szOutputDic;

        /// <summary>
        /// 表用Ｘ、Ｙ位置情報
        /// </summary>
        private String m_szTopXY;

        /// <summary>
        /// 表用ユニット名称
        /// </summary>
        private String m_szUnitName;

        /// <summary>
        /// Ｍコードリスト
        /// </summary>
        private List<String> m_szMCode;

        /// <summary>
        /// Ｍコードコメントリスト
        /// </summary>
        private List<String> m_szMCodeComment;

        /// <summary>
        /// 選択ボタンで選ばれた行
        /// </summary>
        private Int32 m_iSelectNumber;

        /// <summary>
        /// タイトル
        /// </summary>
        private String m_szTitle;

        /// <summary>
        /// 閲覧モード
        /// </summary>
        private bool m_bReadOnly;

        /// <summary>
        /// パラメータ毎の読み替えの有無
        /// </summary>
        private bool m_bReturnLabel;

        /// <summary>
        /// 有効化するないようが絡んでいるパラメータの番号
        /// </summary>
        private Int32 m_iChangeTarget;

        /// <summary>
        /// 有効化するかどうかのフラグ
        /// </summary>
        private bool m_bSettingFlg;

        /// <summary>
        /// 選択されているＭコード
        /// </summary>
        private List<String> m_szSelectMCodeData;

        /// <summary>
        /// インプットキープレフィックス１
        /// </summary>
        private String[] InputKey1 = {
                                         "IN1",
                                         "IN2",
                                         "IN3",
                                         "IN4",
                                         "IN5",
                                         "IN6",
                                         "IN7"
                                     };
        
        /// <summary>
        /// インプットキープレフィックス２
        /// </summary>
        private String[] InputKey2 = {
                                         "P_TOPXY",
                                         "UnitName",
                                         "MCode",
                                         "MCodeComment",
                                         "SelectData",
                                         "SelectMCode",
                                         "P_SECTION_NUM",
                                     };
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MCodeCommentEditorFXV() {
            //
            // フォントの変更
            //
            StringResource.Instance.ChangeFontInControl(this);

            // The designer must build the controls first, because InitializeMainGrid and the
            // caption capture below both read controls it creates.
            InitializeComponent();

            // テーブルの初期化
            InitializeMainGrid();

            m_szInputDataList = new List<String>();
            m_szOutputDic = new Dictionary<String, List<String>>();

            // Both lists start empty, yet Initialize reads fifty entries from each; only
            // AnalysisInputData fills them to fifty, and only when the MCode and MCodeComment keys
            // (or IN3 and IN4) are present.
            m_szMCode = new List<string>();
            m_szMCodeComment = new List<string>();

            // -1 means no row has been chosen yet; setButton_Click later stores the zero-based
            // data index of the chosen row here.
            m_iSelectNumber = -1;
            // Holds the designer caption until Initialize replaces it with the localized title.
            m_szTitle = Text;
            m_bReadOnly = false;
            m_bReturnLabel = false;
            // Zero keeps the SelectData test in AnalysisInputData from passing unless IN7 or
            // P_SECTION_NUM supplies a positive one-based index.
            m_iChangeTarget = 0;
            m_bSettingFlg = false;
            m_szSelectMCodeData = new List<string>();

            // Setting the form's CancelButton lets the Escape key click cancelButton, which closes
            // without refreshing the output.
            this.CancelButton = this.cancelButton;
        }

        /// <summary>
        /// テーブルの初期化
        /// </summary>
        private void InitializeMainGrid() { 
            // マウスによるサイズ調整を禁止
            mainGrid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;

            // テーブルサイズ
            // Fifty-one rows give one header row plus fifty data rows, replacing the row count set
            // in the designer.
            mainGrid.Rows.Count = iMaxRowCount;
            // Three columns, indexed by iColNo, iColMCode and iColMCodeComment: the row number,
            // the M code and the comment.
            mainGrid.Cols.Count = iMaxColCount;

            // テーブル列サイズ指定
            mainGrid.Cols[iColNo].Width = 40;
            mainGrid.Cols[iColMCode].Width = 80;
            mainGrid.Cols[iColMCodeComment].Width = 400;

            // 列見出し
            mainGrid[0, iColNo] = StringResource.Instance.GetString(GXW3StringID.P_No);
            mainGrid[0, iColMCode] = StringResource.Instance.GetString(GXW3StringID.P_MCODE);
            mainGrid[0, iColMCodeComment] = StringResource.Instance.GetString(GXW3StringID.P_MCODECOMMENT);

            // Row 0 is the header, so data row n shows the number n, from 1 to 50.
            for (Int32 iRow = 1; iRow < mainGrid.Rows.Count; iRow++) {
                mainGrid[iRow, iColNo] = iRow;
            }

            //Flexgridでインスタンスかられたスタイルを作成
            mainGrid.Styles.Add("CenterAlign");
            // Each named style is created once here and then shared by reference across cells;
            // headers are centred, and data cells are left-aligned except in the number column.
            mainGrid.Styles["CenterAlign"].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            mainGrid.Styles.Add("LeftAlign");
            mainGrid.Styles["LeftAlign"].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;

            mainGrid.SetCellStyle(0, iColNo, "CenterAlign");
            mainGrid.SetCellStyle(0, iColMCode, "CenterAlign");
            mainGrid.SetCellStyle(0, iColMCodeComment, "CenterAlign");

            for (Int32 iRow = 1; iRow < iMaxRowCount; iRow++) {
                mainGrid.SetCellStyle(iRow, iColNo, "CenterAlign");
                mainGrid.SetCellStyle(iRow, iColMCode, "LeftAlign");
                mainGrid.SetCellStyle(iRow, iColMCodeComment, "LeftAlign");
            }
        } 

        #region ISpecialToolDialog メンバ

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="szInputDataDic">パラメータ値</param>
        /// <returns>初期化後、正常ならばtrue、異常ならfalse</returns>
        public bool Initialize(Dictionary<string, List<string>> szInputDataDic) {
            // Ｍコードとメッセージのタイトルを取得
            m_szTitle = StringResource.Instance.GetString(GXW3StringID.P_MCODECOMMENTTITLE);

            // 入力データを解析
            AnalysisInputData(szInputDataDic);

            // タイトルやＸ、Ｙ軸を決める
            // This builds the caption. For example, title "T", position "A" and unit "U" give "T
            // A:U".
            Text = m_szTitle + " " + m_szTopXY + ":" + m_szUnitName;

            // データを表示
            Int32 iRow;
            // Grid row 1 + i shows list entry i, so data index 0 lands just below the header; the
            // same offset is used for comments below and in SetOutputDic.
            for (iRow = 0; iRow < iMaxDataCount; iRow++) {
                mainGrid[1 + iRow, iColMCode] = m_szMCode[iRow];
            }
            Int32 iComRow;
            for (iComRow = 0; iComRow < iMaxDataCount; iComRow++) {
                mainGrid[1 + iComRow, iColMCodeComment] = m_szMCodeComment[iComRow];
            }

            // 設定ボタンの表示
            if (false == m_bSettingFlg) {
                // The set button is offered only when AnalysisInputData found a SelectData value
                // in one of its accepted ranges; the read-only branch below can still switch it
                // off.
                setButton.Enabled = false;
            } else {
                setButton.Enabled = true;
            }

            // 閲覧モードの場合、
            if (true == m_bReadOnly) {
                // 編集は出来ないようにして
                mainGrid.AllowEditing = false;

                // Ｏｋ、削除ボタンは出来ないようにする
                okButton.Enabled = false;
                delButton.Enabled = false;
                setButton.Enabled = false;
            } else {
                // それ以外の場合は、編集ができるようにする
                mainGrid.AllowEditing = true;

                // Ｏｋ、削除ボタンも出来るようにする
                okButton.Enabled = true;
                delButton.Enabled = true;
            }
            
            // 選択ボタンの文字列追加
            setButton.Text = StringResource.Instance.GetString(GXW3StringID.P_SETCOMMENTLIST);

            // 削除ボタンの文字列追加
            delButton.Text = StringResource.Instance.GetString(GXW3StringID.P_DELCOMMENT);

            // ＯＫボタンの文字列追加
            okButton.Text = StringResource.Instance.GetString(GXW3StringID.P_OK);

            // キャンセルボタンの文字列追加
            cancelButton.Text = StringResource.Instance.GetString(GXW3StringID.P_CANCEL);

            // 出力データのセット
            SetOutputDic();

            // The snapshot just taken means GetOutputData returns the loaded lists if the user
            // cancels; this method returns true on every path.
            return true;
        }

        /// <summary>
        /// 入力データを解析
        /// </summary>
        /// <param name="szInputDataDic">入力データ記憶Dic</param>
        /// <returns>解析結果</returns>
        public bool AnalysisInputData(Dictionary<string, List<string>> szInputDataDic) {
            // Each section below looks up one field under its IN-numbered key first and its
            // descriptive key second, and leaves the field unchanged when neither key is present.
            // bResult is never changed, so the result is always true.
            bool bResult = true;
            List<String> szInputValue;
            // 入力データのキー情報
            String szInputKey = "";

            // 表用Ｘ、Ｙ位置情報
            if(szInputDataDic.ContainsKey(InputKey1[0])) {
                szInputKey = InputKey1[0];
            } else if (szInputDataDic.ContainsKey(InputKey2[0])) {
                szInputKey = InputKey2[0];
                // Only the position key decides the output naming. If it arrives as P_TOPXY,
                // SetOutputDic and SetSettingMCodeDic write MCode, MCodeComment and SelectMCode;
                // otherwise they write IN3, IN4 and IN6, whatever names the other inputs used.
                m_bReturnLabel = true;
            }

            if (false == String.IsNullOrEmpty(szInputKey)) {
                szInputValue = szInputDataDic[szInputKey];
                if (0 < szInputValue.Count) {
                    // An empty list leaves m_szTopXY unchanged, which is null on first use; string
                    // concatenation then shows nothing in that part of the caption.
                    m_szTopXY = szInputValue[0];
                }
            }
            
            // 表用ユニット名称
            szInputKey = "";
            if(szInputDataDic.ContainsKey(InputKey1[1])) {
                szInputKey = InputKey1[1];
            } else if (szInputDataDic.ContainsKey(InputKey2[1])) {
                szInputKey = InputKey2[1];
            }

            if (false == String.IsNullOrEmpty(szInputKey)) {
                szInputValue = szInputDataDic[szInputKey];
                if (0 < szInputValue.Count) {
                    m_szUnitName = szInputValue[0];
                }
            }

            
            // Ｍコードリスト
            szInputKey = "";
            if(szInputDataDic.ContainsKey(InputKey1[2])) {
                szInputKey = InputKey1[2];
            } else if (szInputDataDic.ContainsKey(InputKey2[2])) {
                szInputKey = InputKey2[2];
            }

            if (false == String.IsNullOrEmpty(szInputKey)) {
                szInputValue = szInputDataDic[szInputKey];
                // A fresh list of exactly fifty entries is built: inputs past fifty are dropped
                // and short inputs are padded with empty strings. For example, three codes fill
                // entries 0 to 2 and leave 3 to 49 empty.
                m_szMCode = new List<string>();
                for (Int32 iValue = 0; iValue < iMaxDataCount; iValue++) {
                    if (iValue < szInputValue.Count) {
                        m_szMCode.Add(szInputValue[iValue]);
                    } else {
                        m_szMCode.Add("");
                    }
                }
            }
            
            // Ｍコードコメントリスト
            szInputKey = "";
            if(szInputDataDic.ContainsKey(InputKey1[3])) {
                szInputKey = InputKey1[3];
            } else if (szInputDataDic.ContainsKey(InputKey2[3])) {
                szInputKey = InputKey2[3];
            }

            if (false == String.IsNullOrEmpty(szInputKey)) {
                szInputValue = szInputDataDic[szInputKey];
                // Uses the same fixed fifty-entry padding as the M code list, so the two lists
                // stay aligned row by row.
                m_szMCodeComment = new List<string>();
                for (Int32 iValue = 0; iValue < iMaxDataCount; iValue++) {
                    if (iValue < szInputValue.Count) {
                        m_szMCodeComment.Add(szInputValue[iValue]);
                    } else {
                        m_szMCodeComment.Add("");
                    }
                }
            }

            // 親画面のセクション数の取得(専用画面起動時に、そのときの選択セクションによって
            //                               どのセクション設定を読み込むかを決めるため)
            szInputKey = "";
            // The section number is read before SelectData because the SelectData test below
            // indexes by m_iChangeTarget.
            if (szInputDataDic.ContainsKey(InputKey1[6])) {
                szInputKey = InputKey1[6];
            } else if (szInputDataDic.ContainsKey(InputKey2[6])) {
                szInputKey = InputKey2[6];
            }

            if (false == String.IsNullOrEmpty(szInputKey)) {
                szInputValue = szInputDataDic[szInputKey];
                // A present key whose first value is missing or not numeric yields -1, which fails
                // the positive check below and keeps the set button off.
                m_iChangeTarget = -1;
                if (0 < szInputValue.Count) {
                    if (false == Int32.TryParse(szInputValue[0], out m_iChangeTarget)) {
                        m_iChangeTarget = -1;
                    }
                }
            }

            // 他工程の設定を引く
            szInputKey = "";
            if(szInputDataDic.ContainsKey(InputKey1[4])) {
                szInputKey = InputKey1[4];
            } else if (szInputDataDic.ContainsKey(InputKey2[4])) {
                szInputKey = InputKey2[4];
            }

            if (false == String.IsNullOrEmpty(szInputKey)) {
                szInputValue = szInputDataDic[szInputKey];
                m_bSettingFlg = false;
                // m_iChangeTarget is one-based. With a section number of 2 and SelectData 5, 12,
                // element 1 is 12, which lies in 1 to 18, so the flag becomes true; 20 would leave
                // it false. A target larger than the list, or not above zero, skips the test.
                if (szInputValue.Count >= m_iChangeTarget && 0 < m_iChangeTarget) {
                    Int32 iMcodeData = 0;
                    if (true == Int32.TryParse(szInputValue[m_iChangeTarget - 1], out iMcodeData)) {
                        if ((1 <= iMcodeData && iMcodeData <= 18) ||
                            (81 <= iMcodeData && iMcodeData <= 83) ||
                            (129 <= iMcodeData && iMcodeData <= 131)) {
                            m_bSettingFlg = true;
                        }
                    }
                }
            }

            // 今、選択しているＭコード
            szInputKey = "";
            if(szInputDataDic.ContainsKey(InputKey1[5])) {
                szInputKey = InputKey1[5];
            } else if (szInputDataDic.ContainsKey(InputKey2[5])) {
                szInputKey = InputKey2[5];
            }

            if (false == String.IsNullOrEmpty(szInputKey)) {
                // The caller's list is stored by reference, not copied, so SetSettingMCodeDic
                // later writes the chosen code into that same list and returns it.
                m_szSelectMCodeData = szInputDataDic[szInputKey];
            }

            return bResult;
        }

        /// <summary>
        /// 出力データを取得
        /// </summary>
        /// <returns>出力データ記憶Dic</returns>
        public Dictionary<string, List<string>> GetOutputData() {
            // The same dictionary instance is returned on every call; a later SetOutputDic clears
            // and refills it, and a caller holding the reference sees that change.
            return m_szOutputDic;
        }

        /// <summary>
        /// 出力データを設定
        /// </summary>
        private void SetOutputDic() {
            // Clearing first allows repeated calls, since Add below throws on an existing key. It
            // also drops any SelectMCode entry, so SetSettingMCodeDic must run after this method.
            m_szOutputDic.Clear();
            List<String> szMCode = new List<string>();
            List<String> szMComment = new List<string>();

            Int32 iRow;
            for (iRow = 0; iRow < iMaxDataCount; iRow++) {
                // A row with an empty M code outputs an empty comment too, even if its comment
                // cell holds text, so the two lists stay paired at fifty entries each.
                if (false == String.IsNullOrEmpty(mainGrid[1 + iRow, iColMCode].ToString())) {
                    szMCode.Add(mainGrid[1 + iRow, iColMCode].ToString());
                    szMComment.Add(mainGrid[1 + iRow, iColMCodeComment].ToString());
                } else {
                    szMCode.Add("");
                    szMComment.Add("");
                }
            }

            // データの数だけ足りない部分は補っておく
            for (iRow = szMCode.Count; iRow < iMaxDataCount; iRow++) {
                szMCode.Add("");
                szMComment.Add("");
            }

            // Output keys follow the naming chosen from the input: IN3 and IN4 by default, MCode
            // and MCodeComment when m_bReturnLabel is set.
            String szOutputKey = InputKey1[2];
            if (m_bReturnLabel) {
                szOutputKey = InputKey2[2];
            }

            m_szOutputDic.Add(szOutputKey, szMCode);
            
            szOutputKey = InputKey1[3];
            if (m_bReturnLabel) {
                szOutputKey = InputKey2[3];
            }

            m_szOutputDic.Add(szOutputKey, szMComment);
        }

        /// <summary>
        /// 設定のＭコードを登録
        /// </summary>
        private void SetSettingMCodeDic() {
            String szOutputKey = InputKey1[5];
            if (m_bReturnLabel) {
                szOutputKey = InputKey2[5];
            }

            // RowSel is the row the set button acts on; setButton_Click has already checked that
            // its M code is not empty.
            String szMCode = mainGrid[mainGrid.RowSel, iColMCode].ToString();
            // Replaces the entry at the one-based m_iChangeTarget with the chosen code, so target
            // 2 overwrites element 1. The whole list is then added under the SelectMCode or IN6
            // key.
            if(m_iChangeTarget <= m_szSelectMCodeData.Count) {
                m_szSelectMCodeData[m_iChangeTarget - 1] = szMCode;
            }
            m_szOutputDic.Add(szOutputKey, m_szSelectMCodeData);
        }

        /// <summary>
        /// Ｍコードリスト編集画面の設定
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント</param>
        private void mainGrid_SetupEditor(object sender, C1.Win.C1FlexGrid.RowColEventArgs e) {
            // Only a text box editor can be length-limited, so any other editor is left as it is.
            TextBox tb = mainGrid.Editor as TextBox;
            if (tb == null) {
                return;
            }
            switch(e.Col) {
                // Five characters fit the largest allowed code, 65535; comments are capped at 32
                // characters.
                case iColMCode:
                    // Ｍコード
                    tb.MaxLength = iMCodeMaxLength;
                    break;
                case iColMCodeComment:
                    // Ｍコードコメント
                    tb.MaxLength = iMcodeCommentMaxLength;
                    break;
                default:
                    break;
            }
            return;
        }

        /// <summary>
        /// 編集画面時に
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント</param>
        private void mainGrid_KeyDownEdit(object sender, C1.Win.C1FlexGrid.KeyEditEventArgs e) {
            // Marking Alt+Enter as handled keeps the grid from acting on that key combination
            // while a cell is being edited.
            if (Keys.Return == e.KeyCode && e.Alt) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 入力文字規制
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント</param>
        private void mainGrid_KeyPressEdit(object sender, C1.Win.C1FlexGrid.KeyPressEditEventArgs e) {
            // Dot, backspace and Enter pass in every column, so the editor can still delete
            // characters and commit. Backspace and Enter must be let through here because the
            // digit filter below would otherwise swallow them.
            if ('.' == e.KeyChar || 
                '\b' == e.KeyChar || // バックスペース
                '\r' == e.KeyChar) {
                return;
            }
            
            switch (e.Col) {
                // In the M code column, any other non-digit key is swallowed by setting Handled,
                // so only 0 to 9 can be typed; the comment column accepts anything.
                case iColMCode:
                    // Ｍコード
                    if ('0' > e.KeyChar || '9' < e.KeyChar) {
                        e.Handled = true;
                    }
                    break;
                case iColMCodeComment:
                    // なし
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// グリッドを編集したあと、そのセルのチェック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント</param>
        private void mainGrid_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e) {
            // 非表示化（ｘ、ｙ　置き換わり時）は処理しない
            if (!this.Visible) {
                // Nothing is checked while the form is not visible, so an edit ending while the
                // form is hidden raises no message box.
                return;
            }

            // チェック
            Int32 selectRow = mainGrid.RowSel;

            switch (e.Col) {
                case iColMCode:
                    // Ｍコード
                    String szValue = mainGrid.Editor.Text;

                    // The new value is read from the editor text. An empty entry skips every
                    // check, which lets a code be removed by clearing the cell.
                    if (false == String.IsNullOrEmpty(szValue)) {
                        Int32 iValue;
                        
                        // Text that cannot be parsed becomes Int32.MaxValue so it falls into the
                        // out-of-range branch. For example, 70000 parses but exceeds 65535 and is
                        // rejected, and 00000 parses to 0 and is rejected as below 1.
                        if (false == Int32.TryParse(szValue, out iValue)) {
                            iValue = Int32.MaxValue;
                        }

                        // 範囲検証
                        if (iValue < iMinMCode || iMaxMCode < iValue) {
                            MessageBox.Show(
                                StringResource.Instance.GetString(GXW3StringID.CHK_CHECK020),   // 入力値が不正です。値は、１～６５５３５の範囲で設定して下さい。
                                StringResource.Instance.GetString(GXW3StringID.TITLE_KEY),      // タイトルキー
                                MessageBoxButtons.OK,                                           // ＯＫボタン表示
                                MessageBoxIcon.Information);                                    // 確認
                            mainGrid.Editor.Text = "";
                            e.Cancel = true;
                        }

                        // 重複チェック
                        for (int rowNum = 0; rowNum < iMaxDataCount; rowNum++) {
                            // Every other data row is compared numerically, so 7 and 007 count as
                            // the same code. The row being edited is skipped because its grid row,
                            // rowNum + 1, equals selectRow.
                            if (rowNum + 1 != selectRow) {
                                String szTmpDat = mainGrid[1 + rowNum, iColMCode].ToString();
                                if (false == String.IsNullOrEmpty(szTmpDat)) {
                                    Int32 iTmpVal;

                                    if (false == Int32.TryParse(szTmpDat, out iTmpVal)) {
                                        iTmpVal = Int32.MaxValue;
                                    }

                                    // 重複検証
                                    if (iValue == iTmpVal) {
                                        MessageBox.Show(
                                            StringResource.Instance.GetString(GXW3StringID.CHK_CHECK021),   // 入力値が不正です。重複しています。値を確認して下さい。
                                            StringResource.Instance.GetString(GXW3StringID.TITLE_KEY),      // タイトルキー
                                            MessageBoxButtons.OK,                                           // ＯＫボタン表示
                                            MessageBoxIcon.Information);
                                        // On the first duplicate found, the editor text is blanked
                                        // and the scan stops.
                                        mainGrid.Editor.Text = "";
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    break;
                case iColMCodeComment:
                    // Ｍコードコメント
                    // 別のセルで邪魔されないようにキャッシュする
                    String targetMCode = mainGrid[selectRow, iColMCode].ToString();
                    // A comment is accepted only on a row whose M code is set. On a row with an
                    // empty code, any non-empty comment is refused and the editor blanked, while
                    // an empty comment passes.
                    String szMCodeComment = mainGrid.Editor.Text;
                    // ＭＣｏｄｅ　ＥＭＰＴＹ
                    if (String.IsNullOrEmpty(targetMCode)) {
                        // クリア
                        if (false == String.IsNullOrEmpty(szMCodeComment)) {
                            MessageBox.Show(
                                StringResource.Instance.GetString(GXW3StringID.CHK_CHECK023),   // 入力値が不正です。Ｍコード未設定時には登録出来ません。
                                StringResource.Instance.GetString(GXW3StringID.TITLE_KEY),      // タイトルキー
                                MessageBoxButtons.OK,                                           // ＯＫボタン表示
                                MessageBoxIcon.Information);                                    // 確認
                            mainGrid.Editor.Text = "";
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 設定ボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント</param>
        private void setButton_Click(object sender, EventArgs e) {
            // Acts on the current row; a row without an M code shows a message and leaves the
            // dialog open.
            Int32 selectRow = mainGrid.RowSel;
            String szMCode = mainGrid[selectRow, iColMCode].ToString();

            if (String.IsNullOrEmpty(szMCode)) {
                // クリア
                MessageBox.Show(
                    StringResource.Instance.GetString(GXW3StringID.CHK_CHECK024),   // 編集時にＭコードが入力されていない行が指定されました。Ｍコードが空の場合、コメントは設定されません。
                    StringResource.Instance.GetString(GXW3StringID.TITLE_KEY),      // タイトルキー
                    MessageBoxButtons.OK,                                           // ＯＫボタン表示
                    MessageBoxIcon.Information);                                    // 確認
                return;
            }

            // Order matters here: SetOutputDic clears the dictionary, then SetSettingMCodeDic adds
            // the selected code entry. Reversed, that entry would be lost.
            SetOutputDic();
            SetSettingMCodeDic();
            // Stores the zero-based data index, so grid row 4 becomes 3.
            m_iSelectNumber = selectRow - 1;
            Close();
        }

        /// <summary>
        /// 削除ボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント</param>
        private void delButton_Click(object sender, EventArgs e) {
            Int32 selectRow = mainGrid.RowSel;
            String szMCode = mainGrid[selectRow, iColMCode].ToString();
            String szComment = mainGrid[selectRow, iColMCodeComment].ToString();

            // The selection range decides the mode: a single row gets a confirmation naming its
            // code and comment, and several rows get a general confirmation.
            C1.Win.C1FlexGrid.CellRange myRange = mainGrid.Selection;

            if (myRange.r1 == myRange.r2) {
                if (String.IsNullOrEmpty(szMCode)) {
                    // メッセージ出して終了
                    MessageBox.Show(
                        StringResource.Instance.GetString(GXW3StringID.CHK_CHECK023),   // Ｍコード未設定
                        StringResource.Instance.GetString(GXW3StringID.TITLE_KEY),      // タイトルキー
                        MessageBoxButtons.OK,                                           // ＯＫボタン表示
                        MessageBoxIcon.Information);                                    // 確認
                    return;
                }

                // ダイアログを開く
                String szConfirm = String.Format(StringResource.Instance.GetString(GXW3StringID.CHK_CHECK022), szMCode, szComment);
                // The message template receives the code as argument 0 and the comment as argument
                // 1.
                DialogResult result =
                    MessageBox.Show(
                    szConfirm,
                    StringResource.Instance.GetString(GXW3StringID.TITLE_KEY),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning
                    );
                if (DialogResult.Yes == result) {
                    // Both cells of the row are blanked only after Yes; No leaves the grid
                    // unchanged.
                    mainGrid[selectRow, iColMCode] = "";
                    mainGrid[selectRow, iColMCodeComment] = "";
                }
            } else {
                // 複数選択の場合、セレクト範囲内に１行でも入力があれば削除を行う
                Boolean hitFlg = false;
                // One row with a code anywhere in the range is enough to allow deleting; rows
                // without a code in that range are blanked as well.
                for(Int32 i = myRange.r1; i <= myRange.r2; i++) {
                    if (false == String.IsNullOrEmpty((String)mainGrid.GetData(i, iColMCode))) {
                        hitFlg = true;
                    }
                }
                // セレクト範囲内にＭコードが１行も入力されていない場合は、メッセージを出して終了
                if (hitFlg == false) {
                    MessageBox.Show(
                        StringResource.Instance.GetString(GXW3StringID.CHK_CHECK023),   // Ｍコード未設定
                        StringResource.Instance.GetString(GXW3StringID.TITLE_KEY),      // タイトルキー
                        MessageBoxButtons.OK,                                           // ＯＫボタン表示
                        MessageBoxIcon.Information);                                    // 確認
                    return;
                }
                // ダイアログを開く
                String szConfirm = StringResource.Instance.GetString(GXW3StringID.CHK_CHECK025);    // 選択行が複数選択されています。選択行のデータを削除します。よろしいですか？
                DialogResult result =
                    MessageBox.Show(
                    szConfirm,
                    StringResource.Instance.GetString(GXW3StringID.TITLE_KEY),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning
                    );
                if (DialogResult.Yes == result) {
                    // Clears every row from r1 to r2 inclusive, including rows that were already
                    // empty.
                    for (Int32 i = myRange.r1; i <= myRange.r2; i++) {
                        mainGrid[i, iColMCode] = "";
                        mainGrid[i, iColMCodeComment] = "";
                    }
                }
            }
        }

        /// <summary>
        /// ＯＫボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント</param>
        private void okButton_Click(object sender, EventArgs e) {
            // Refreshes the snapshot from the grid so GetOutputData reflects the edits; no
            // SelectMCode entry is written on this path.
            SetOutputDic();
            Close();
        }

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント</param>
        private void cancelButton_Click(object sender, EventArgs e) {
            // Closes without refreshing, so the output keeps the snapshot taken in Initialize.
            Close();
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void Terminate() {
        }
        #endregion
    }

    /// <summary>
    /// 解析クラス
    /// </summary>
    public class AnalysisData {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AnalysisData() {
        }
        /// <summary>
        /// ワードデータへ解析
        /// </summary>
        /// <param name="szInputDataList">入力データ</param>
        /// <param name="wResultList">出力データ</param>
        /// <returns>解析結果</returns>
        public bool AnalysisDataForWord(List<String> szInputDataList, ref List<UInt16> wResultList) {
            // Parses each string as an unsigned 16-bit value and appends it to the caller's list.
            // The first failure clears the whole list, including anything it held before the call,
            // stops parsing and returns false. An empty input returns true and adds nothing. For
            // example, 1 then 70000 gives a cleared list and false, since 70000 exceeds 65535.
            bool bResult = true;

            foreach (String szValue in szInputDataList) {
                UInt16 wValue = 0;
                bResult = UInt16.TryParse(szValue, out wValue);
                if (false == bResult) {
                    wResultList.Clear();
                    break;
                }
                wResultList.Add(wValue);
            }

            return bResult;
        }

        /// <summary>
        /// ダブルワードデータへ解析
        /// </summary>
        /// <param name="szInputDataList">入力データ</param>
        /// <param name="dwResultList">出力データ</param>
        /// <returns>解析結果</returns>
        public bool AnalysisDataForDWord(List<String> szInputDataList, ref List<UInt32> dwResultList) {
            // Follows the same rule as AnalysisDataForWord with unsigned 32-bit values, so
            // negative text such as -1 makes the whole call fail and empties the list.
            bool bResult = true;

            foreach (String szValue in szInputDataList) {
                UInt32 dwValue = 0;
                bResult = UInt32.TryParse(szValue, out dwValue);
                if (false == bResult) {
                    dwResultList.Clear();
                    break;
                }
                dwResultList.Add(dwValue);
            }

            return bResult;
        }

        /// <summary>
        /// int型へ解析
        /// </summary>
        /// <param name="szInputDataList">入力データ</param>
        /// <param name="iResultList">出力データ</param>
        /// <returns>解析結果</returns>
        public bool AnalysisDataForint(List<String> szInputDataList, ref List<Int32> iResultList) {
            // Follows the same rule with signed 32-bit values; non-numeric text, or text beyond
            // the Int32 range, clears the list and returns false.
            bool bResult = true;

            foreach (String szValue in szInputDataList) {
                Int32 iValue = 0;
                bResult = Int32.TryParse(szValue, out iValue);
                if (false == bResult) {
                    iResultList.Clear();
                    break;
                }
                iResultList.Add(iValue);
            }

            return bResult;
        }
    }
}
