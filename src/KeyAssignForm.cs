/*
 * Lets the user pick one key from MainForm.cc that is not already taken by any nq value in
 * MainForm.cj or MainForm.ck. Each free key is shown through MainForm.fq. The choice is returned
 * in SelectedKey with DialogResult OK. StartPosition is Manual, so the caller places the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace PhotoInfo
{
    public class KeyAssignForm : System.Windows.Forms.Form
    {
        public MainForm MainForm = null;
        public Keys SelectedKey;
        /// <summary>
        /// Parallel to the combo box items: combo index i maps to candidateKeys[i].
        /// </summary>
        private List<Keys> candidateKeys;

        public KeyAssignForm()
        {
            InitializeComponent();
        }

        //このフォームがVisibleになるときに実行されます。
        private void KeyAssignForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                //既に登録されているキーがフォーム右クリック項目の中にあればリストから除外する
                bool[] used = new bool[this.MainForm.cc.Length];
                for (int i = 0; i < used.Length; i++)
                {
                    used[i] = false;
                }
                // Every nq in cj and ck must occur in cc; Array.IndexOf returns -1 otherwise, and
                // indexing used with -1 throws.
                for (int i = 0; i < this.MainForm.cj.Count; i++)
                {
                    used[Array.IndexOf(this.MainForm.cc, this.MainForm.cj[i].nq)] = true;
                }
                for (int i = 0; i < this.MainForm.ck.Length; i++)
                {
                    used[Array.IndexOf(this.MainForm.cc, this.MainForm.ck[i].nq)] = true;
                }
                //コンボボックスにリストを設定
                keyComboBox.Items.Clear();
                // Rebuilt alongside the items, so if cc is {A, B, C} and B is used, the combo
                // shows A and C, and choosing index 1 yields C.
                candidateKeys = new List<Keys>();
                for (int i = 0; i < used.Length; i++)
                {
                    if (!used[i])
                    {
                        keyComboBox.Items.Add(this.MainForm.fq(this.MainForm.cc[i]));
                        candidateKeys.Add(this.MainForm.cc[i]);
                    }
                }
                //空いているキーがなければ選べない
                keyComboBox.SelectedIndex = (candidateKeys.Count > 0) ? 0 : -1;
                // With no free key, SelectedIndex is -1 and OK is disabled, so okButton_Click
                // never indexes candidateKeys with -1.
                okButton.Enabled = (candidateKeys.Count > 0);
            }
        }

        /// <summary>
        /// The DropDownList style forbids free text, so SelectedIndex always names a listed key
        /// while OK is enabled.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            //キーを取得
            SelectedKey = candidateKeys[keyComboBox.SelectedIndex];
            DialogResult = DialogResult.OK;
            //フォームを閉じる
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // SelectedKey is left unchanged on cancel.
            DialogResult = DialogResult.Cancel;
            //フォームを閉じる
            Close();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox keyComboBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;

        private void InitializeComponent()
        {
            keyComboBox = new System.Windows.Forms.ComboBox();
            okButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // comboBox1
            // 
            keyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            keyComboBox.FormattingEnabled = true;
            keyComboBox.Location = new System.Drawing.Point(6, 4);
            keyComboBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            keyComboBox.Name = "comboBox1";
            keyComboBox.Size = new System.Drawing.Size(94, 27);
            keyComboBox.TabIndex = 9;
            // 
            // button2
            // 
            okButton.Location = new System.Drawing.Point(6, 35);
            okButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            okButton.Name = "button2";
            okButton.Size = new System.Drawing.Size(94, 27);
            okButton.TabIndex = 10;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // button1
            // 
            cancelButton.Location = new System.Drawing.Point(6, 64);
            cancelButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            cancelButton.Name = "button1";
            cancelButton.Size = new System.Drawing.Size(94, 27);
            cancelButton.TabIndex = 11;
            cancelButton.Text = "キャンセル";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // ClassFormKeyAssign
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            AutoSize = true;
            ClientSize = new System.Drawing.Size(108, 95);
            ControlBox = false;
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(keyComboBox);
            Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Margin = new System.Windows.Forms.Padding(5);
            Name = "ClassFormKeyAssign";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "キー選択";
            VisibleChanged += new System.EventHandler(KeyAssignForm_VisibleChanged);
            ResumeLayout(false);

        }
    }

}
