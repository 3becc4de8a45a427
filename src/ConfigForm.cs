/*
 * Edits five settings through a dialog whose Saved* fields hold the committed values. The caller
 * fills the Saved* fields before showing. On show, the controls are loaded from them. OK copies
 * the control values back and sets DialogResult to OK. Cancel leaves them as they were and sets
 * Cancel.
 */
namespace PhotoInfo
{

    public class ConfigForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label thumbnailsBeforeLabel;
        private System.Windows.Forms.Label thumbnailsAfterLabel;
        private System.Windows.Forms.Label mainCacheLabel;
        private System.Windows.Forms.Label thumbnailCacheLabel;
        /// <summary>
        /// Range 0 to 10, since only Maximum is changed from the NumericUpDown defaults;
        /// ThumbnailsAfter has the same range.
        /// </summary>
        public System.Windows.Forms.NumericUpDown ThumbnailsBefore;
        public System.Windows.Forms.NumericUpDown ThumbnailsAfter;
        /// <summary>
        /// Range 1 to 10.
        /// </summary>
        public System.Windows.Forms.NumericUpDown MainCacheCount;
        /// <summary>
        /// Minimum is raised to 10 while Maximum stays at the NumericUpDown default of 100.
        /// </summary>
        public System.Windows.Forms.NumericUpDown ThumbnailCacheCount;
        public System.Windows.Forms.CheckBox IncludeSubFolders;
        private System.Windows.Forms.GroupBox restartGroupBox;

        public MainForm MainForm = null;
        /// <summary>
        /// These int fields start at 0. They must be set within each control's range before
        /// showing, because assigning an out-of-range Value to a NumericUpDown throws.
        /// </summary>
        public int SavedThumbnailsBefore;
        public int SavedThumbnailsAfter;
        public int SavedMainCacheCount;
        public int SavedThumbnailCacheCount;
        public bool SavedIncludeSubFolders;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }


        //コントローラの初期化を行うメソッドです。
        private void InitializeComponent()
        {
            okButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            thumbnailsBeforeLabel = new System.Windows.Forms.Label();
            thumbnailsAfterLabel = new System.Windows.Forms.Label();
            mainCacheLabel = new System.Windows.Forms.Label();
            thumbnailCacheLabel = new System.Windows.Forms.Label();
            ThumbnailsBefore = new System.Windows.Forms.NumericUpDown();
            ThumbnailsAfter = new System.Windows.Forms.NumericUpDown();
            MainCacheCount = new System.Windows.Forms.NumericUpDown();
            ThumbnailCacheCount = new System.Windows.Forms.NumericUpDown();
            IncludeSubFolders = new System.Windows.Forms.CheckBox();
            restartGroupBox = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(ThumbnailsBefore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ThumbnailsAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(MainCacheCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ThumbnailCacheCount)).BeginInit();
            restartGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            okButton.Location = new System.Drawing.Point(22, 183);
            okButton.Margin = new System.Windows.Forms.Padding(4);
            okButton.Name = "button1";
            okButton.Size = new System.Drawing.Size(97, 30);
            okButton.TabIndex = 0;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // button2
            // 
            cancelButton.Location = new System.Drawing.Point(126, 183);
            cancelButton.Name = "button2";
            cancelButton.Size = new System.Drawing.Size(98, 30);
            cancelButton.TabIndex = 1;
            cancelButton.Text = "キャンセル";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new System.EventHandler(cancelButton_Click);
            // 
            // label1
            // 
            thumbnailsBeforeLabel.AutoSize = true;
            thumbnailsBeforeLabel.Location = new System.Drawing.Point(14, 26);
            thumbnailsBeforeLabel.Name = "label1";
            thumbnailsBeforeLabel.Size = new System.Drawing.Size(106, 15);
            thumbnailsBeforeLabel.TabIndex = 2;
            thumbnailsBeforeLabel.Text = "サムネイル数(前)";
            // 
            // label2
            // 
            thumbnailsAfterLabel.AutoSize = true;
            thumbnailsAfterLabel.Location = new System.Drawing.Point(14, 51);
            thumbnailsAfterLabel.Name = "label2";
            thumbnailsAfterLabel.Size = new System.Drawing.Size(106, 15);
            thumbnailsAfterLabel.TabIndex = 3;
            thumbnailsAfterLabel.Text = "サムネイル数(後)";
            // 
            // label3
            // 
            mainCacheLabel.AutoSize = true;
            mainCacheLabel.Location = new System.Drawing.Point(14, 77);
            mainCacheLabel.Name = "label3";
            mainCacheLabel.Size = new System.Drawing.Size(137, 15);
            mainCacheLabel.TabIndex = 4;
            mainCacheLabel.Text = "メイン画面キャッシュ数";
            // 
            // label4
            // 
            thumbnailCacheLabel.AutoSize = true;
            thumbnailCacheLabel.Location = new System.Drawing.Point(14, 102);
            thumbnailCacheLabel.Name = "label4";
            thumbnailCacheLabel.Size = new System.Drawing.Size(134, 15);
            thumbnailCacheLabel.TabIndex = 5;
            thumbnailCacheLabel.Text = "サムネイルキャッシュ数";
            // 
            // numericUpDown1
            // 
            ThumbnailsBefore.Location = new System.Drawing.Point(159, 24);
            ThumbnailsBefore.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            ThumbnailsBefore.Name = "numericUpDown1";
            ThumbnailsBefore.Size = new System.Drawing.Size(52, 22);
            ThumbnailsBefore.TabIndex = 7;
            ThumbnailsBefore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ThumbnailsBefore.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // numericUpDown2
            // 
            ThumbnailsAfter.Location = new System.Drawing.Point(159, 49);
            ThumbnailsAfter.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            ThumbnailsAfter.Name = "numericUpDown2";
            ThumbnailsAfter.Size = new System.Drawing.Size(52, 22);
            ThumbnailsAfter.TabIndex = 8;
            ThumbnailsAfter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ThumbnailsAfter.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numericUpDown3
            // 
            MainCacheCount.Location = new System.Drawing.Point(159, 75);
            MainCacheCount.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            MainCacheCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            MainCacheCount.Name = "numericUpDown3";
            MainCacheCount.Size = new System.Drawing.Size(52, 22);
            MainCacheCount.TabIndex = 9;
            MainCacheCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            MainCacheCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numericUpDown4
            // 
            ThumbnailCacheCount.Location = new System.Drawing.Point(159, 100);
            ThumbnailCacheCount.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            ThumbnailCacheCount.Name = "numericUpDown4";
            ThumbnailCacheCount.Size = new System.Drawing.Size(52, 22);
            ThumbnailCacheCount.TabIndex = 10;
            ThumbnailCacheCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ThumbnailCacheCount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // checkBoxSubFolder
            // 
            IncludeSubFolders.AutoSize = true;
            IncludeSubFolders.Checked = true;
            IncludeSubFolders.CheckState = System.Windows.Forms.CheckState.Checked;
            IncludeSubFolders.Location = new System.Drawing.Point(26, 157);
            IncludeSubFolders.Name = "checkBoxSubFolder";
            IncludeSubFolders.Size = new System.Drawing.Size(190, 19);
            IncludeSubFolders.TabIndex = 11;
            IncludeSubFolders.Text = "常にサブフォルダも検索対象";
            IncludeSubFolders.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            restartGroupBox.Controls.Add(thumbnailsBeforeLabel);
            restartGroupBox.Controls.Add(thumbnailsAfterLabel);
            restartGroupBox.Controls.Add(ThumbnailCacheCount);
            restartGroupBox.Controls.Add(mainCacheLabel);
            restartGroupBox.Controls.Add(MainCacheCount);
            restartGroupBox.Controls.Add(thumbnailCacheLabel);
            restartGroupBox.Controls.Add(ThumbnailsAfter);
            restartGroupBox.Controls.Add(ThumbnailsBefore);
            restartGroupBox.Location = new System.Drawing.Point(10, 12);
            restartGroupBox.Name = "groupBox1";
            restartGroupBox.Size = new System.Drawing.Size(226, 133);
            restartGroupBox.TabIndex = 12;
            restartGroupBox.TabStop = false;
            restartGroupBox.Text = "再起動後に有効";
            // 
            // ClassFormConfig
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(246, 222);
            ControlBox = false;
            Controls.Add(restartGroupBox);
            Controls.Add(IncludeSubFolders);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Margin = new System.Windows.Forms.Padding(4);
            Name = "ClassFormConfig";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "設定";
            VisibleChanged += new System.EventHandler(ConfigForm_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(ThumbnailsBefore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ThumbnailsAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(MainCacheCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ThumbnailCacheCount)).EndInit();
            restartGroupBox.ResumeLayout(false);
            restartGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public ConfigForm()
        {
            InitializeComponent();
        }

        //このフォームがVisibleになるときに実行されます。
        private void ConfigForm_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible)
            {
                // For example, leaving SavedMainCacheCount at 0 or SavedThumbnailCacheCount at 5
                // throws here, because those are below the minimums of 1 and 10.
                ThumbnailsBefore.Value = SavedThumbnailsBefore;
                ThumbnailsAfter.Value = SavedThumbnailsAfter;
                MainCacheCount.Value = SavedMainCacheCount;
                ThumbnailCacheCount.Value = SavedThumbnailCacheCount;
                IncludeSubFolders.Checked = SavedIncludeSubFolders;
            }
        }

        //OK
        private void okButton_Click(object sender, System.EventArgs e)
        {
            // The decimal-to-int casts lose nothing because these controls use the default of zero
            // decimal places.
            SavedThumbnailsBefore = (int)ThumbnailsBefore.Value;
            SavedThumbnailsAfter = (int)ThumbnailsAfter.Value;
            SavedMainCacheCount = (int)MainCacheCount.Value;
            SavedThumbnailCacheCount = (int)ThumbnailCacheCount.Value;
            SavedIncludeSubFolders = IncludeSubFolders.Checked;

            // The caller checks DialogResult to learn whether the Saved* fields were replaced.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            //フォームを閉じる
            Close();
        }

        //キャンセル
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            // The Saved* fields keep their previous values, and the next show restores the
            // controls from them.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            //フォームを閉じる
            Close();
        }

        }

}
