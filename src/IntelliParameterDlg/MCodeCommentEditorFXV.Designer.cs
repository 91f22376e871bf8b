namespace Mileria.GXW3.WorkWindow.Parameter.IntelliParameterDlg {
    partial class MCodeCommentEditorFXV {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent() {
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.setButton = new System.Windows.Forms.Button();
            this.delButton = new System.Windows.Forms.Button();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.mainGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.SuspendLayout();
            this.ShowInTaskbar = false;
            // 
            // setButton
            // 
            this.setButton.Location = new System.Drawing.Point(3, 3);
            this.setButton.Name = "button3";
            this.setButton.Size = new System.Drawing.Size(85, 22);
            this.setButton.TabIndex = 1;
            this.setButton.Text = "button3";
            this.setButton.UseVisualStyleBackColor = true;
            this.setButton.Click += new System.EventHandler(this.setButton_Click);
            // 
            // delButton
            // 
            this.delButton.Location = new System.Drawing.Point(3, 31);
            this.delButton.Name = "button4";
            this.delButton.Size = new System.Drawing.Size(85, 22);
            this.delButton.TabIndex = 2;
            this.delButton.Text = "button4";
            this.delButton.UseVisualStyleBackColor = true;
            this.delButton.Click += new System.EventHandler(this.delButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(3, 113);
            this.okButton.Name = "button1";
            this.okButton.Size = new System.Drawing.Size(85, 22);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "button1";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(3, 141);
            this.cancelButton.Name = "button2";
            this.cancelButton.Size = new System.Drawing.Size(85, 22);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "button2";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.okButton);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Controls.Add(this.delButton);
            this.buttonPanel.Controls.Add(this.setButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonPanel.Location = new System.Drawing.Point(553, 10);
            this.buttonPanel.Name = "panel1";
            this.buttonPanel.Size = new System.Drawing.Size(91, 166);
            this.buttonPanel.TabIndex = 5;
            // 
            // mainGrid
            // 
            this.mainGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.mainGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.mainGrid.AutoGenerateColumns = false;
            this.mainGrid.ColumnInfo = "1,1,0,0,0,90,Columns:";
            this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainGrid.Location = new System.Drawing.Point(10, 10);
            this.mainGrid.Margin = new System.Windows.Forms.Padding(10);
            this.mainGrid.Name = "ParameterGrid";
            this.mainGrid.Rows.Count = 50;
            this.mainGrid.Rows.DefaultSize = 18;
            this.mainGrid.Size = new System.Drawing.Size(543, 166);
            this.mainGrid.TabIndex = 0;
            this.mainGrid.ExtendLastCol = true;
            this.mainGrid.KeyPressEdit += new C1.Win.C1FlexGrid.KeyPressEditEventHandler(this.mainGrid_KeyPressEdit);
            this.mainGrid.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.mainGrid_ValidateEdit);
            this.mainGrid.KeyDownEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.mainGrid_KeyDownEdit);
            this.mainGrid.SetupEditor += new C1.Win.C1FlexGrid.RowColEventHandler(this.mainGrid_SetupEditor);
            // 
            // MCodeCommentEditorFXV
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(652, 222);
            this.Controls.Add(this.mainGrid);
            this.Controls.Add(this.buttonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MCodeCommentEditDialogFXV";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.Text = "MCodeCommentEditDialogFXV";
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button setButton;
        private System.Windows.Forms.Button delButton;
        private System.Windows.Forms.Panel buttonPanel;
        private C1.Win.C1FlexGrid.C1FlexGrid mainGrid;
    }
}
