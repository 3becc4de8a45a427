/*
 * Shows a dialog of check boxes, in a file group and an image group, for MainForm.bt entries 2
 * through 14. When the form becomes visible, each box is loaded from the nh flag of its entry. OK
 * writes every box back to the same entry and sets Accepted to true. Cancel leaves bt untouched
 * and sets Accepted to false. MainForm must be assigned before the form is shown, because both the
 * show handler and OK dereference it.
 */
namespace PhotoInfo
{

    public class ColumnSelectionForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox folderCheckBox;
        private System.Windows.Forms.CheckBox fileSizeCheckBox;
        private System.Windows.Forms.CheckBox modifiedCheckBox;
        private System.Windows.Forms.GroupBox imageInfoGroupBox;
        private System.Windows.Forms.CheckBox isoCheckBox;
        private System.Windows.Forms.CheckBox shutterSpeedCheckBox;
        private System.Windows.Forms.CheckBox modelCheckBox;
        private System.Windows.Forms.CheckBox makerCheckBox;
        private System.Windows.Forms.CheckBox takenDateCheckBox;
        private System.Windows.Forms.CheckBox pixelCountCheckBox;
        private System.Windows.Forms.CheckBox heightCheckBox;
        private System.Windows.Forms.CheckBox widthCheckBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.CheckBox rotationCheckBox;
        private System.Windows.Forms.CheckBox orientationCheckBox;
        private System.Windows.Forms.GroupBox fileInfoGroupBox;

        /// <summary>
        /// Must be set by the caller before showing; a null here makes the VisibleChanged handler
        /// throw.
        /// </summary>
        public MainForm MainForm = null;
        /// <summary>
        /// Set by whichever button closed the form, so after Close it tells the caller whether bt
        /// was updated.
        /// </summary>
        public bool Accepted = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }


        //コントローラの初期化を行うメソッドです。
        private void InitializeComponent()
        {
            folderCheckBox = new System.Windows.Forms.CheckBox();
            fileSizeCheckBox = new System.Windows.Forms.CheckBox();
            modifiedCheckBox = new System.Windows.Forms.CheckBox();
            imageInfoGroupBox = new System.Windows.Forms.GroupBox();
            orientationCheckBox = new System.Windows.Forms.CheckBox();
            rotationCheckBox = new System.Windows.Forms.CheckBox();
            isoCheckBox = new System.Windows.Forms.CheckBox();
            shutterSpeedCheckBox = new System.Windows.Forms.CheckBox();
            modelCheckBox = new System.Windows.Forms.CheckBox();
            makerCheckBox = new System.Windows.Forms.CheckBox();
            takenDateCheckBox = new System.Windows.Forms.CheckBox();
            pixelCountCheckBox = new System.Windows.Forms.CheckBox();
            heightCheckBox = new System.Windows.Forms.CheckBox();
            widthCheckBox = new System.Windows.Forms.CheckBox();
            okButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            fileInfoGroupBox = new System.Windows.Forms.GroupBox();
            imageInfoGroupBox.SuspendLayout();
            fileInfoGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBox02
            // 
            folderCheckBox.AutoSize = true;
            folderCheckBox.Location = new System.Drawing.Point(16, 18);
            folderCheckBox.Margin = new System.Windows.Forms.Padding(4);
            folderCheckBox.Name = "checkBox02";
            folderCheckBox.Size = new System.Drawing.Size(69, 19);
            folderCheckBox.TabIndex = 0;
            folderCheckBox.Text = "フォルダ";
            folderCheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBox03
            // 
            fileSizeCheckBox.AutoSize = true;
            fileSizeCheckBox.Location = new System.Drawing.Point(171, 18);
            fileSizeCheckBox.Name = "checkBox03";
            fileSizeCheckBox.Size = new System.Drawing.Size(103, 19);
            fileSizeCheckBox.TabIndex = 1;
            fileSizeCheckBox.Text = "ファイルサイズ";
            fileSizeCheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBox04
            // 
            modifiedCheckBox.AutoSize = true;
            modifiedCheckBox.Location = new System.Drawing.Point(85, 18);
            modifiedCheckBox.Name = "checkBox04";
            modifiedCheckBox.Size = new System.Drawing.Size(86, 19);
            modifiedCheckBox.TabIndex = 3;
            modifiedCheckBox.Text = "更新日時";
            modifiedCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            imageInfoGroupBox.Controls.Add(orientationCheckBox);
            imageInfoGroupBox.Controls.Add(rotationCheckBox);
            imageInfoGroupBox.Controls.Add(isoCheckBox);
            imageInfoGroupBox.Controls.Add(shutterSpeedCheckBox);
            imageInfoGroupBox.Controls.Add(modelCheckBox);
            imageInfoGroupBox.Controls.Add(makerCheckBox);
            imageInfoGroupBox.Controls.Add(takenDateCheckBox);
            imageInfoGroupBox.Controls.Add(pixelCountCheckBox);
            imageInfoGroupBox.Controls.Add(heightCheckBox);
            imageInfoGroupBox.Controls.Add(widthCheckBox);
            imageInfoGroupBox.Location = new System.Drawing.Point(12, 54);
            imageInfoGroupBox.Name = "groupBox1";
            imageInfoGroupBox.Size = new System.Drawing.Size(295, 123);
            imageInfoGroupBox.TabIndex = 4;
            imageInfoGroupBox.TabStop = false;
            imageInfoGroupBox.Text = "画像情報(取得に時間がかかります)";
            // 
            // checkBox13
            // 
            orientationCheckBox.AutoSize = true;
            orientationCheckBox.Location = new System.Drawing.Point(6, 98);
            orientationCheckBox.Name = "checkBox13";
            orientationCheckBox.Size = new System.Drawing.Size(194, 19);
            orientationCheckBox.TabIndex = 7;
            orientationCheckBox.Text = "縦横(縦長画像/横長画像)";
            orientationCheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBox14
            // 
            rotationCheckBox.AutoSize = true;
            rotationCheckBox.Location = new System.Drawing.Point(93, 73);
            rotationCheckBox.Name = "checkBox14";
            rotationCheckBox.Size = new System.Drawing.Size(56, 19);
            rotationCheckBox.TabIndex = 12;
            rotationCheckBox.Text = "回転";
            rotationCheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBox12
            // 
            isoCheckBox.AutoSize = true;
            isoCheckBox.Location = new System.Drawing.Point(6, 73);
            isoCheckBox.Name = "checkBox12";
            isoCheckBox.Size = new System.Drawing.Size(80, 19);
            isoCheckBox.TabIndex = 11;
            isoCheckBox.Text = "ISO感度";
            isoCheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBox11
            // 
            shutterSpeedCheckBox.AutoSize = true;
            shutterSpeedCheckBox.Location = new System.Drawing.Point(174, 73);
            shutterSpeedCheckBox.Name = "checkBox11";
            shutterSpeedCheckBox.Size = new System.Drawing.Size(109, 19);
            shutterSpeedCheckBox.TabIndex = 10;
            shutterSpeedCheckBox.Text = "シャッター速度";
            shutterSpeedCheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBox10
            // 
            modelCheckBox.AutoSize = true;
            modelCheckBox.Location = new System.Drawing.Point(174, 48);
            modelCheckBox.Name = "checkBox10";
            modelCheckBox.Size = new System.Drawing.Size(56, 19);
            modelCheckBox.TabIndex = 9;
            modelCheckBox.Text = "機種";
            modelCheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBox09
            // 
            makerCheckBox.AutoSize = true;
            makerCheckBox.Location = new System.Drawing.Point(93, 48);
            makerCheckBox.Name = "checkBox09";
            makerCheckBox.Size = new System.Drawing.Size(71, 19);
            makerCheckBox.TabIndex = 8;
            makerCheckBox.Text = "メーカー";
            makerCheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBox08
            // 
            takenDateCheckBox.AutoSize = true;
            takenDateCheckBox.Location = new System.Drawing.Point(6, 48);
            takenDateCheckBox.Name = "checkBox08";
            takenDateCheckBox.Size = new System.Drawing.Size(86, 19);
            takenDateCheckBox.TabIndex = 7;
            takenDateCheckBox.Text = "撮影日時";
            takenDateCheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBox07
            // 
            pixelCountCheckBox.AutoSize = true;
            pixelCountCheckBox.Location = new System.Drawing.Point(174, 23);
            pixelCountCheckBox.Name = "checkBox07";
            pixelCountCheckBox.Size = new System.Drawing.Size(71, 19);
            pixelCountCheckBox.TabIndex = 6;
            pixelCountCheckBox.Text = "画素数";
            pixelCountCheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBox06
            // 
            heightCheckBox.AutoSize = true;
            heightCheckBox.Location = new System.Drawing.Point(93, 23);
            heightCheckBox.Name = "checkBox06";
            heightCheckBox.Size = new System.Drawing.Size(51, 19);
            heightCheckBox.TabIndex = 5;
            heightCheckBox.Text = "高さ";
            heightCheckBox.UseVisualStyleBackColor = true;
            // 
            // checkBox05
            // 
            widthCheckBox.AutoSize = true;
            widthCheckBox.Location = new System.Drawing.Point(6, 23);
            widthCheckBox.Name = "checkBox05";
            widthCheckBox.Size = new System.Drawing.Size(41, 19);
            widthCheckBox.TabIndex = 4;
            widthCheckBox.Text = "幅";
            widthCheckBox.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            okButton.Location = new System.Drawing.Point(66, 184);
            okButton.Name = "button1";
            okButton.Size = new System.Drawing.Size(88, 30);
            okButton.TabIndex = 5;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // button2
            // 
            cancelButton.Location = new System.Drawing.Point(160, 184);
            cancelButton.Name = "button2";
            cancelButton.Size = new System.Drawing.Size(88, 30);
            cancelButton.TabIndex = 6;
            cancelButton.Text = "キャンセル";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new System.EventHandler(cancelButton_Click);
            // 
            // groupBox2
            // 
            fileInfoGroupBox.Controls.Add(fileSizeCheckBox);
            fileInfoGroupBox.Controls.Add(folderCheckBox);
            fileInfoGroupBox.Controls.Add(modifiedCheckBox);
            fileInfoGroupBox.Location = new System.Drawing.Point(12, 4);
            fileInfoGroupBox.Name = "groupBox2";
            fileInfoGroupBox.Size = new System.Drawing.Size(295, 43);
            fileInfoGroupBox.TabIndex = 7;
            fileInfoGroupBox.TabStop = false;
            fileInfoGroupBox.Text = "ファイル情報";
            // 
            // ClassFormViewColumn
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(319, 222);
            ControlBox = false;
            Controls.Add(fileInfoGroupBox);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(imageInfoGroupBox);
            Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Margin = new System.Windows.Forms.Padding(4);
            Name = "ClassFormViewColumn";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "リストに表示する列の選択";
            VisibleChanged += new System.EventHandler(ColumnSelectionForm_VisibleChanged);
            imageInfoGroupBox.ResumeLayout(false);
            imageInfoGroupBox.PerformLayout();
            fileInfoGroupBox.ResumeLayout(false);
            fileInfoGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        public ColumnSelectionForm()
        {
            InitializeComponent();
        }


        //このフォームがVisibleになるときに実行されます。
        private void ColumnSelectionForm_VisibleChanged(object sender, System.EventArgs e)
        {
            // VisibleChanged fires on hiding as well as showing; the guard reloads the boxes only
            // when the form appears, so edits from an earlier cancelled visit are discarded.
            if (this.Visible)
            {
                // Index map: 2 folder, 3 size, 4 modified, 5 width, 6 height, 7 pixels, 8 taken, 9
                // maker, 10 model, 11 shutter, 12 ISO, 13 orientation, 14 rotation; it follows the
                // index, not the on-screen order.
                folderCheckBox.Checked = MainForm.bt[2].nh;
                fileSizeCheckBox.Checked = MainForm.bt[3].nh;
                modifiedCheckBox.Checked = MainForm.bt[4].nh;
                widthCheckBox.Checked = MainForm.bt[5].nh;
                heightCheckBox.Checked = MainForm.bt[6].nh;
                pixelCountCheckBox.Checked = MainForm.bt[7].nh;
                takenDateCheckBox.Checked = MainForm.bt[8].nh;
                makerCheckBox.Checked = MainForm.bt[9].nh;
                modelCheckBox.Checked = MainForm.bt[10].nh;
                shutterSpeedCheckBox.Checked = MainForm.bt[11].nh;
                isoCheckBox.Checked = MainForm.bt[12].nh;
                orientationCheckBox.Checked = MainForm.bt[13].nh;
                rotationCheckBox.Checked = MainForm.bt[14].nh;
            }
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            // Must use exactly the same index map as the show handler, or ticking one box would
            // change a different entry.
            MainForm.bt[2].nh = folderCheckBox.Checked;
            MainForm.bt[3].nh = fileSizeCheckBox.Checked;
            MainForm.bt[4].nh = modifiedCheckBox.Checked;
            MainForm.bt[5].nh = widthCheckBox.Checked;
            MainForm.bt[6].nh = heightCheckBox.Checked;
            MainForm.bt[7].nh = pixelCountCheckBox.Checked;
            MainForm.bt[8].nh = takenDateCheckBox.Checked;
            MainForm.bt[9].nh = makerCheckBox.Checked;
            MainForm.bt[10].nh = modelCheckBox.Checked;
            MainForm.bt[11].nh = shutterSpeedCheckBox.Checked;
            MainForm.bt[12].nh = isoCheckBox.Checked;
            MainForm.bt[13].nh = orientationCheckBox.Checked;
            MainForm.bt[14].nh = rotationCheckBox.Checked;

            //フォームを閉じる
            Accepted = true;
            // Accepted is assigned before Close so it is already set when the caller resumes.
            Close();
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            //フォームを閉じる
            Accepted = false;
            // Nothing is written to bt here, so unticked or ticked changes are dropped and
            // reloaded from bt on the next show.
            Close();
        }
    }

}
