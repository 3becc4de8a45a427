/*
 * Main window: a list of image files with file and image details, a zoomed preview of the selected
 * image, and a strip of thumbnails around it. All of it is driven from a context menu whose items
 * also run on single key presses. OpenFolder fills the list in stages (scan, file info, image
 * info) under a progress dialog. Each list item carries a string array in its Tag, which
 * SetSubItems maps onto the columns currently visible. Column visibility, cache and thumbnail
 * counts, and registered move/copy folders are read from a tab-separated settings file at
 * construction and written back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
namespace PhotoInfo
{
    public class MainForm : System.Windows.Forms.Form
    {
        //リストの列
        public class ColumnInfo
        {
            /// <summary>
            /// Header text and pixel width used when UpdateColumns adds the column; Kind goes into
            /// the comparer's per-column sort kinds.
            /// </summary>
            public string Header;
            public int Width;
            public ListViewItemComparer.SortKind Kind;
            /// <summary>
            /// nh is the visibility flag: set from the constructor's shown argument, overwritten
            /// per index by the settings file, and checked by UpdateColumns, SetSubItems and
            /// ReadImageInfo.
            /// </summary>
            public bool nh;

            public ColumnInfo(string header, int width, ListViewItemComparer.SortKind kind, bool shown)
            {
                Header = header;
                Width = width;
                Kind = kind;
                nh = shown;
            }
        }

        //右クリック項目
        public class CommandItem
        {
            public string Text;
            /// <summary>
            /// nq is the key that runs this item from MainForm_KeyDown and is also shown as the
            /// menu's shortcut text; Folder and Copy are set only for move/copy items made by
            /// AddTransferItem.
            /// </summary>
            public Keys nq;
            /// <summary>
            /// Run is invoked with the CommandItem itself as sender, which transferItem_Click
            /// relies on to find its folder.
            /// </summary>
            public EventHandler Run;
            public string Folder;
            public bool Copy;

            public CommandItem(string text, Keys key, EventHandler run)
            {
                Text = text;
                nq = key;
                Run = run;
            }
        }

        //画像のキャッシュ(最後に使った指定数の画像を保持)
        public class ImageCache
        {
            /// <summary>
            /// paths and images are parallel lists ordered from least to most recently used, so
            /// index 0 is evicted first.
            /// </summary>
            private int size;
            private bool thumbnail;
            private List<string> paths = new List<string>();
            private List<Image> images = new List<Image>();

            public ImageCache(int size, bool thumbnail)
            {
                this.size = size;
                this.thumbnail = thumbnail;
            }

            public Image Get(string path)
            {
                // A hit reuses the stored image and a miss loads it; either way the entry moves to
                // the end. With size 2, Get A, B, A, C evicts B and keeps A and C.
                int index = paths.IndexOf(path);
                // A null from a failed load is cached like any image, so that file is not reopened
                // until its entry is evicted.
                Image image = (index >= 0) ? images[index] : Load(path);
                Remove(path);
                paths.Add(path);
                images.Add(image);
                // With size 0 the new entry is dropped at once, but the image is still returned.
                if (paths.Count > size)
                {
                    paths.RemoveAt(0);
                    images.RemoveAt(0);
                }
                return image;
            }

            /// <summary>
            /// Lets a later Get load the path from disk again; used after a file has been moved
            /// away.
            /// </summary>
            public void Remove(string path)
            {
                int index = paths.IndexOf(path);
                if (index >= 0)
                {
                    paths.RemoveAt(index);
                    images.RemoveAt(index);
                }
            }

            //ファイルを開いたままにしないよう、複製した画像を返す
            private Image Load(string path)
            {
                try
                {
                    // Image.FromFile throws OutOfMemoryException for files GDI+ cannot decode, and
                    // the catch turns that into null.
                    using (Image image = Image.FromFile(path))
                    {
                        if (!thumbnail)
                        {
                            return new Bitmap(image);
                        }
                        // Fits a 96x96 box while keeping the aspect ratio: 400x300 gives scale
                        // 0.24 and a 96x72 bitmap. Math.Max keeps very thin images at least 1
                        // pixel, e.g. 2000x1 would otherwise get height 0.
                        double scale = Math.Min(96.0 / image.Width, 96.0 / image.Height);
                        return new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                    }
                }
                catch (OutOfMemoryException)
                {
                    return null;
                }
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.FlowLayoutPanel thumbnailPanel;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

        /// <summary>
        /// Fixed column order. Each entry's index is also the index into every item's values array
        /// and the number written in Column lines of the settings file. Entries 0–4 are filled when
        /// a folder is opened and entries 5–14 by ReadImageValues; entries 5 onward start hidden.
        /// </summary>
        public ColumnInfo[] bt = new ColumnInfo[] {
            new ColumnInfo("No", 50, ListViewItemComparer.SortKind.Integer, true),
            new ColumnInfo("ファイル名", 160, ListViewItemComparer.SortKind.Text, true),
            new ColumnInfo("フォルダ", 200, ListViewItemComparer.SortKind.Text, true),
            new ColumnInfo("ファイルサイズ", 100, ListViewItemComparer.SortKind.Integer, true),
            new ColumnInfo("更新日時", 140, ListViewItemComparer.SortKind.Date, true),
            new ColumnInfo("幅", 60, ListViewItemComparer.SortKind.Integer, false),
            new ColumnInfo("高さ", 60, ListViewItemComparer.SortKind.Integer, false),
            new ColumnInfo("画素数", 90, ListViewItemComparer.SortKind.Integer, false),
            new ColumnInfo("撮影日時", 140, ListViewItemComparer.SortKind.Date, false),
            new ColumnInfo("メーカー", 100, ListViewItemComparer.SortKind.Text, false),
            new ColumnInfo("機種", 100, ListViewItemComparer.SortKind.Text, false),
            new ColumnInfo("シャッター速度", 100, ListViewItemComparer.SortKind.Fraction, false),
            new ColumnInfo("ISO感度", 70, ListViewItemComparer.SortKind.Integer, false),
            new ColumnInfo("縦横", 60, ListViewItemComparer.SortKind.Text, false),
            new ColumnInfo("回転", 60, ListViewItemComparer.SortKind.Text, false)
        };
        /// <summary>
        /// Built by the constructor from the 36 keys A–Z and 0–9.
        /// </summary>
        public Keys[] cc;
        /// <summary>
        /// ck holds the fixed menu commands and cj the move/copy commands added from settings or
        /// RegisterFolder. Both are listed in the menu and matched by MainForm_KeyDown.
        /// </summary>
        public CommandItem[] ck;
        public List<CommandItem> cj = new List<CommandItem>();

        //設定ファイル(プログラムと同じフォルダ)
        public static string SettingsFile = Path.Combine(Application.StartupPath, "PhotoInfo.ini");
        /// <summary>
        /// The dialogs are created once and reused; the constructor gives each one a MainForm
        /// back-reference.
        /// </summary>
        public ColumnSelectionForm columnSelectionForm = new ColumnSelectionForm();
        public ConfigForm configForm = new ConfigForm();
        public KeyAssignForm keyAssignForm = new KeyAssignForm();
        public ProgressForm progressForm = new ProgressForm();
        /// <summary>
        /// Replaced by UpdateColumns whenever the visible columns change.
        /// </summary>
        private ListViewItemComparer comparer;
        private ImageCache mainCache;
        private ImageCache thumbnailCache;
        private PictureBox[] thumbnails;
        /// <summary>
        /// Number of thumbnail slots before the selected item; the remaining slots of thumbnails
        /// show items after it.
        /// </summary>
        private int thumbnailsBefore;

        protected override void Dispose(bool disposing)
        {
            // The designer container owns the context menu, so disposing it disposes the menu too.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        //コントローラの初期化を行うメソッドです。
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            splitContainer = new System.Windows.Forms.SplitContainer();
            listView = new System.Windows.Forms.ListView();
            pictureBox = new System.Windows.Forms.PictureBox();
            thumbnailPanel = new System.Windows.Forms.FlowLayoutPanel();
            contextMenu = new System.Windows.Forms.ContextMenuStrip(components);
            folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox)).BeginInit();
            SuspendLayout();
            // 
            // splitContainer
            // 
            splitContainer.ContextMenuStrip = contextMenu;
            splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer.Location = new System.Drawing.Point(0, 0);
            splitContainer.Name = "splitContainer";
            splitContainer.Panel1.Controls.Add(listView);
            splitContainer.Panel2.Controls.Add(pictureBox);
            splitContainer.Panel2.Controls.Add(thumbnailPanel);
            splitContainer.Size = new System.Drawing.Size(1000, 650);
            splitContainer.SplitterDistance = 520;
            splitContainer.TabIndex = 0;
            // 
            // listView
            // 
            listView.ContextMenuStrip = contextMenu;
            listView.Dock = System.Windows.Forms.DockStyle.Fill;
            listView.FullRowSelect = true;
            listView.HideSelection = false;
            listView.Name = "listView";
            listView.TabIndex = 0;
            listView.UseCompatibleStateImageBehavior = false;
            listView.View = System.Windows.Forms.View.Details;
            listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(listView_ColumnClick);
            listView.SelectedIndexChanged += new System.EventHandler(listView_SelectedIndexChanged);
            // 
            // pictureBox
            // 
            pictureBox.ContextMenuStrip = contextMenu;
            pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            pictureBox.Name = "pictureBox";
            pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            pictureBox.TabStop = false;
            // 
            // thumbnailPanel
            // 
            thumbnailPanel.ContextMenuStrip = contextMenu;
            thumbnailPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            thumbnailPanel.Height = 100;
            thumbnailPanel.Name = "thumbnailPanel";
            thumbnailPanel.WrapContents = false;
            // 
            // contextMenu
            // 
            contextMenu.Name = "contextMenu";
            // 
            // MainForm
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(1000, 650);
            ContextMenuStrip = contextMenu;
            Controls.Add(splitContainer);
            KeyPreview = true;
            Name = "MainForm";
            Text = "PhotoInfo";
            KeyDown += new System.Windows.Forms.KeyEventHandler(MainForm_KeyDown);
            FormClosed += new System.Windows.Forms.FormClosedEventHandler(MainForm_FormClosed);
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBox)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Order matters here. Back-references come first, then defaults from the dialog controls,
        /// then LoadSettings overrides them. Only after that are the columns, menu, caches and
        /// thumbnail boxes built from the resulting values.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            columnSelectionForm.MainForm = this;
            configForm.MainForm = this;
            keyAssignForm.MainForm = this;
            progressForm.MainForm = this;
            //設定の初期値はダイアログの値
            configForm.SavedThumbnailsBefore = (int)configForm.ThumbnailsBefore.Value;
            configForm.SavedThumbnailsAfter = (int)configForm.ThumbnailsAfter.Value;
            configForm.SavedMainCacheCount = (int)configForm.MainCacheCount.Value;
            configForm.SavedThumbnailCacheCount = (int)configForm.ThumbnailCacheCount.Value;
            configForm.SavedIncludeSubFolders = configForm.IncludeSubFolders.Checked;

            //右クリック項目に割り当てられるキー(A～Z, 0～9)
            List<Keys> keys = new List<Keys>();
            // The cast works because Keys values for letters and digits equal their character
            // codes: 'A' is Keys.A and '0' is Keys.D0.
            for (char c = 'A'; c <= 'Z'; c++)
            {
                keys.Add((Keys)c);
            }
            for (char c = '0'; c <= '9'; c++)
            {
                keys.Add((Keys)c);
            }
            cc = keys.ToArray();
            ck = new CommandItem[] {
                new CommandItem("フォルダを開く", Keys.O, openFolderItem_Click),
                new CommandItem("表示する列の選択", Keys.L, columnSelectionItem_Click),
                new CommandItem("設定", Keys.S, configItem_Click),
                new CommandItem("移動先の登録", Keys.M, moveItem_Click),
                new CommandItem("コピー先の登録", Keys.C, copyItem_Click)
            };
            LoadSettings();
            UpdateColumns();
            UpdateMenu();

            //キャッシュとサムネイル(起動時の設定で作成)
            mainCache = new ImageCache(configForm.SavedMainCacheCount, false);
            thumbnailCache = new ImageCache(configForm.SavedThumbnailCacheCount, true);
            thumbnailsBefore = configForm.SavedThumbnailsBefore;
            // One 96x96 box per slot; the size matches the bitmaps the thumbnail ImageCache
            // produces.
            thumbnails = new PictureBox[thumbnailsBefore + configForm.SavedThumbnailsAfter];
            for (int i = 0; i < thumbnails.Length; i++)
            {
                thumbnails[i] = new PictureBox();
                thumbnails[i].ContextMenuStrip = contextMenu;
                thumbnails[i].Size = new System.Drawing.Size(96, 96);
                thumbnails[i].SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
                thumbnailPanel.Controls.Add(thumbnails[i]);
            }
        }

        //設定ファイルを読み込む
        private void LoadSettings()
        {
            // With no settings file, the defaults taken from the dialog stay in effect.
            if (!File.Exists(SettingsFile))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(SettingsFile))
            {
                // At most three tab-separated fields are split off, so a folder path in the third
                // field stays whole even if it holds a tab. Lines with an unknown first field are
                // skipped.
                string[] fields = line.Split(new char[] { '\t' }, 3);
                switch (fields[0])
                {
                    case "ThumbnailsBefore":
                        configForm.SavedThumbnailsBefore = int.Parse(fields[1]);
                        break;
                    case "ThumbnailsAfter":
                        configForm.SavedThumbnailsAfter = int.Parse(fields[1]);
                        break;
                    case "MainCacheCount":
                        configForm.SavedMainCacheCount = int.Parse(fields[1]);
                        break;
                    case "ThumbnailCacheCount":
                        configForm.SavedThumbnailCacheCount = int.Parse(fields[1]);
                        break;
                    case "IncludeSubFolders":
                        configForm.SavedIncludeSubFolders = bool.Parse(fields[1]);
                        break;
                    case "Column":
                        // A Column line gives a bt index and the visibility flag;
                        // "Column\t5\tTrue" shows the width column.
                        bt[int.Parse(fields[1])].nh = bool.Parse(fields[2]);
                        break;
                    case "Move":
                    case "Copy":
                        // Move and Copy lines hold a key name, then the folder; items are appended
                        // in file order, which becomes their menu order.
                        AddTransferItem(fields[0] == "Copy", fields[2], (Keys)Enum.Parse(typeof(Keys), fields[1]));
                        break;
                }
            }
        }

        //設定ファイルに書き込む
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Rewrites the whole settings file in the format LoadSettings reads; bool values come
            // out as True or False, which bool.Parse accepts.
            List<string> lines = new List<string>();
            lines.Add("ThumbnailsBefore\t" + configForm.SavedThumbnailsBefore);
            lines.Add("ThumbnailsAfter\t" + configForm.SavedThumbnailsAfter);
            lines.Add("MainCacheCount\t" + configForm.SavedMainCacheCount);
            lines.Add("ThumbnailCacheCount\t" + configForm.SavedThumbnailCacheCount);
            lines.Add("IncludeSubFolders\t" + configForm.SavedIncludeSubFolders);
            for (int i = 0; i < bt.Length; i++)
            {
                lines.Add("Column\t" + i + "\t" + bt[i].nh);
            }
            foreach (CommandItem item in cj)
            {
                // The key is written as its Keys enum name, such as "A" or "D1", which Enum.Parse
                // turns back into the same key.
                lines.Add((item.Copy ? "Copy" : "Move") + "\t" + item.nq + "\t" + item.Folder);
            }
            File.WriteAllLines(SettingsFile, lines.ToArray());
        }

        //キーの表示名("A", "1"など)
        public string fq(Keys key)
        {
            // Correct for letter and digit keys, whose Keys values equal their character codes, so
            // Keys.D1 gives "1".
            return ((char)key).ToString();
        }

        //右クリックメニューを作り直す
        private void UpdateMenu()
        {
            // Rebuilds everything: fixed commands, a separator only when move/copy items exist,
            // and then those items.
            contextMenu.Items.Clear();
            foreach (CommandItem item in ck)
            {
                AddMenuItem(item);
            }
            if (cj.Count > 0)
            {
                contextMenu.Items.Add(new ToolStripSeparator());
            }
            foreach (CommandItem item in cj)
            {
                AddMenuItem(item);
            }
        }

        private void AddMenuItem(CommandItem item)
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Text);
            menuItem.ShortcutKeyDisplayString = fq(item.nq);
            // Tag carries the CommandItem so that menuItem_Click can find it.
            menuItem.Tag = item;
            menuItem.Click += new EventHandler(menuItem_Click);
            contextMenu.Items.Add(menuItem);
        }

        private void menuItem_Click(object sender, EventArgs e)
        {
            CommandItem item = (CommandItem)((ToolStripItem)sender).Tag;
            // Passes the CommandItem as sender, the same as MainForm_KeyDown, so handlers get the
            // same sender from either path.
            item.Run(item, e);
        }

        //右クリック項目のキーが押されたらその項目を実行
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys held with Ctrl, Shift or Alt are left to the focused control.
            if (e.Modifiers != Keys.None)
            {
                return;
            }
            // Fixed commands are searched before registered ones and only the first match runs. A
            // key shared with a fixed command, or with an earlier registered item, runs only that
            // earlier item.
            List<CommandItem> items = new List<CommandItem>(ck);
            items.AddRange(cj);
            foreach (CommandItem item in items)
            {
                if (item.nq == e.KeyCode)
                {
                    // Stops the key press from also reaching the focused control, such as the
                    // list's type-to-find.
                    e.SuppressKeyPress = true;
                    item.Run(item, e);
                    return;
                }
            }
        }

        //表示する列を設定し直す
        private void UpdateColumns()
        {
            // BeginUpdate and EndUpdate keep the list from redrawing while the columns and every
            // item's subitems are rebuilt.
            listView.BeginUpdate();
            listView.Columns.Clear();
            List<ListViewItemComparer.SortKind> kinds = new List<ListViewItemComparer.SortKind>();
            foreach (ColumnInfo column in bt)
            {
                if (column.nh)
                {
                    listView.Columns.Add(column.Header, column.Width);
                    kinds.Add(column.Kind);
                }
            }
            foreach (ListViewItem item in listView.Items)
            {
                SetSubItems(item);
            }
            // kinds has one entry per visible column in display order, so comparer indexes line up
            // with listView column indexes. A fresh comparer carries over no earlier sort column.
            comparer = new ListViewItemComparer(kinds.Count);
            comparer.ColumnSortKinds = kinds.ToArray();
            listView.ListViewItemSorter = comparer;
            listView.EndUpdate();
        }

        //表示する列の値を項目に設定
        private void SetSubItems(ListViewItem item)
        {
            // The Tag array holds the values. Subitems after the first are cleared and rebuilt
            // from it, so this can run again after the columns change or image values arrive.
            string[] values = (string[])item.Tag;
            item.Text = values[0];
            while (item.SubItems.Count > 1)
            {
                item.SubItems.RemoveAt(1);
            }
            // Index 0 always goes to item.Text, and each later visible column adds one subitem. A
            // null, meaning image values not read yet, is shown as an empty string.
            for (int i = 1; i < bt.Length; i++)
            {
                if (bt[i].nh)
                {
                    item.SubItems.Add(values[i] ?? "");
                }
            }
        }

        //進捗ダイアログを表示
        private void ShowProgress(int stage, int count)
        {
            // Stage numbers used: 0 scanning, 1 file info, 2 image info, 3 moving, 4 copying. The
            // bar runs from 0 to count.
            progressForm.Hide();
            progressForm.Stage = stage;
            progressForm.progressBar.Maximum = count;
            progressForm.progressBar.Value = 0;
            progressForm.Show(this);
        }

        //進捗ダイアログを閉じて一覧にフォーカスを戻す
        private void HideProgress()
        {
            progressForm.Hide();
            listView.Focus();
        }

        //進捗を表示し、中止されたかを返す
        private bool StepProgress(int index, string file)
        {
            progressForm.statusLabel.Text = file;
            progressForm.progressBar.Value = index;
            // Pumps messages so the dialog repaints and takes input; callers stop their loop as
            // soon as this returns true.
            Application.DoEvents();
            return progressForm.Cancelled;
        }

        private void openFolderItem_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                OpenFolder(folderBrowserDialog.SelectedPath);
            }
        }

        private void configItem_Click(object sender, EventArgs e)
        {
            configForm.ShowDialog(this);
        }

        private void moveItem_Click(object sender, EventArgs e)
        {
            RegisterFolder(false);
        }

        private void copyItem_Click(object sender, EventArgs e)
        {
            RegisterFolder(true);
        }

        //移動先・コピー先のフォルダとキーを登録
        private void RegisterFolder(bool copy)
        {
            // Asks for a folder, then for a key in a dialog placed at the mouse pointer;
            // cancelling either dialog adds nothing.
            if (folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            keyAssignForm.Location = Cursor.Position;
            if (keyAssignForm.ShowDialog(this) == DialogResult.OK)
            {
                AddTransferItem(copy, folderBrowserDialog.SelectedPath, keyAssignForm.SelectedKey);
                // The menu is rebuilt so the new item and its key work at once; the item is saved
                // only when the form closes.
                UpdateMenu();
            }
        }

        private void AddTransferItem(bool copy, string folder, Keys key)
        {
            // The menu text is the operation label followed by the folder, and every such item
            // runs transferItem_Click.
            CommandItem item = new CommandItem((copy ? "コピー: " : "移動: ") + folder, key, transferItem_Click);
            item.Folder = folder;
            item.Copy = copy;
            cj.Add(item);
        }

        //選択された画像を項目のフォルダに移動またはコピー
        private void transferItem_Click(object sender, EventArgs e)
        {
            // sender is the CommandItem, passed by menuItem_Click or MainForm_KeyDown.
            CommandItem target = (CommandItem)sender;
            // The selected items are copied out first, because a move removes items from the list,
            // which would change SelectedItems during the loop.
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (ListViewItem item in listView.SelectedItems)
            {
                items.Add(item);
            }
            ShowProgress(target.Copy ? 4 : 3, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                string path = PhotoPath(items[i]);
                if (StepProgress(i, path))
                {
                    break;
                }
                string destination = Path.Combine(target.Folder, Path.GetFileName(path));
                // An existing file at the destination is never overwritten: the source stays, and
                // for a move its list item stays too.
                if (File.Exists(destination))
                {
                    //同じ名前のファイルがあればそのまま
                    continue;
                }
                if (target.Copy)
                {
                    File.Copy(path, destination);
                }
                else
                {
                    File.Move(path, destination);
                    // After a move the item leaves the list and both caches, so no cached image of
                    // the old path remains.
                    listView.Items.Remove(items[i]);
                    mainCache.Remove(path);
                    thumbnailCache.Remove(path);
                }
            }
            HideProgress();
        }

        //項目の画像ファイルのパス
        private static string PhotoPath(ListViewItem item)
        {
            // values[2] is the directory and values[1] the file name, as set in OpenFolder.
            string[] values = (string[])item.Tag;
            return Path.Combine(values[2], values[1]);
        }

        //選択された画像と、その前後のサムネイルを表示
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }
            // Only the first selected item drives the preview and thumbnails.
            int index = listView.SelectedItems[0].Index;
            pictureBox.Image = mainCache.Get(PhotoPath(listView.Items[index]));
            for (int i = 0; i < thumbnails.Length; i++)
            {
                // Slots skip the selected item itself. With 2 before, 2 after and index 10, slots
                // 0–3 show items 8, 9, 11 and 12. Slots past either end of the list are cleared to
                // null.
                int n = index - thumbnailsBefore + i + ((i >= thumbnailsBefore) ? 1 : 0);
                thumbnails[i].Image = (n >= 0 && n < listView.Items.Count) ? thumbnailCache.Get(PhotoPath(listView.Items[n])) : null;
            }
        }

        //フォルダの画像ファイルを読み込む
        public void OpenFolder(string folder)
        {
            //ファイル名の取得
            ShowProgress(0, 1);
            // The scan reports no per-file progress; the label shows the folder, and the scanner's
            // own message pumping keeps the dialog responsive.
            progressForm.statusLabel.Text = folder;
            List<string> files = DirectoryScanner.GetFiles(folder, configForm.SavedIncludeSubFolders);
            // null means the scan was cancelled, and the list keeps what it had.
            if (files == null)
            {
                HideProgress();
                return;
            }
            //ファイル情報の取得
            ShowProgress(1, files.Count);
            // Items are built off-screen and swapped in together, so the list changes only after
            // this loop.
            List<ListViewItem> items = new List<ListViewItem>();
            for (int i = 0; i < files.Count; i++)
            {
                // On cancel, the items built so far still replace the list, but no image values
                // are read for them.
                if (StepProgress(i, files[i]))
                {
                    break;
                }
                FileInfo info = new FileInfo(files[i]);
                // One slot per bt entry. Slots 5 onward stay null, which ReadImageInfo treats as
                // not yet read.
                string[] values = new string[bt.Length];
                // No is 1-based in scan order, so the third file found gets "3". The size uses
                // digit grouping, so 10000 bytes show as "10,000".
                values[0] = (i + 1).ToString();
                values[1] = info.Name;
                values[2] = info.DirectoryName;
                values[3] = info.Length.ToString("#,0");
                values[4] = info.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss");
                ListViewItem item = new ListViewItem();
                item.Tag = values;
                SetSubItems(item);
                items.Add(item);
            }
            HideProgress();
            listView.Items.Clear();
            listView.Items.AddRange(items.ToArray());
            if (!progressForm.Cancelled)
            {
                ReadImageInfo();
            }
        }

        private void columnSelectionItem_Click(object sender, EventArgs e)
        {
            columnSelectionForm.ShowDialog(this);
            // After the dialog is accepted, image values are read for items lacking them, in case
            // image columns were just made visible.
            if (columnSelectionForm.Accepted)
            {
                UpdateColumns();
                ReadImageInfo();
            }
        }

        //列のクリックでその列を並べ替える
        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The comparer gets the clicked display index and ListView.Sort reorders with it.
            // Whether a repeated click reverses the order is decided inside ListViewItemComparer.
            comparer.ColumnIndex = e.Column;
            comparer.SortColumn = e.Column;
            listView.Sort();
        }

        //画像情報が未取得の項目を読み込む(画像情報の列が表示されているときのみ)
        private void ReadImageInfo()
        {
            // Image values are needed only when some column from index 5 on is visible; otherwise
            // no item is collected and no dialog appears.
            bool shown = false;
            for (int i = 5; i < bt.Length; i++)
            {
                shown |= bt[i].nh;
            }
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (ListViewItem item in listView.Items)
            {
                // A null values[5] marks an item never read. ReadImageValues sets it even for
                // unreadable files, so each item is read at most once.
                if (shown && ((string[])item.Tag)[5] == null)
                {
                    items.Add(item);
                }
            }
            if (items.Count == 0)
            {
                return;
            }
            ShowProgress(2, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                string path = PhotoPath(items[i]);
                // Cancelling leaves the remaining items unread, and the next call picks them up.
                if (StepProgress(i, path))
                {
                    break;
                }
                ReadImageValues(path, (string[])items[i].Tag);
                SetSubItems(items[i]);
            }
            HideProgress();
        }

        //画像情報(幅～回転)を取得
        private static void ReadImageValues(string path, string[] values)
        {
            // Every image slot starts as an empty string, so missing Exif values and files that
            // fail to load show as blanks.
            for (int i = 5; i < values.Length; i++)
            {
                values[i] = "";
            }
            try
            {
                using (Image image = Image.FromFile(path))
                {
                    values[5] = image.Width.ToString();
                    values[6] = image.Height.ToString();
                    // Pixel count with digit grouping: 4000x3000 gives "12,000,000".
                    values[7] = (image.Width * image.Height).ToString("#,0");
                    DateTime taken;
                    // The Exif date text uses colons in the date part. It is reformatted to the
                    // list's slash style, and text that does not match leaves the column blank.
                    if (DateTime.TryParseExact(ExifText(image, 0x9003), "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out taken))
                    {
                        values[8] = taken.ToString("yyyy/MM/dd HH:mm:ss");
                    }
                    values[9] = ExifText(image, 0x010F);
                    values[10] = ExifText(image, 0x0110);
                    // Read as two unsigned 32-bit numbers, numerator then denominator. 1 and 250
                    // give "1/250", and a denominator of 1 gives only the numerator, such as "2".
                    byte[] exposure = Exif(image, 0x829A);
                    if (exposure != null)
                    {
                        uint numerator = BitConverter.ToUInt32(exposure, 0);
                        uint denominator = BitConverter.ToUInt32(exposure, 4);
                        values[11] = (denominator == 1) ? numerator.ToString() : numerator + "/" + denominator;
                    }
                    byte[] iso = Exif(image, 0x8827);
                    if (iso != null)
                    {
                        // Only the first two bytes are read as the value.
                        values[12] = BitConverter.ToUInt16(iso, 0).ToString();
                    }
                    byte[] orientation = Exif(image, 0x0112);
                    // With no orientation tag, turn is 0, which maps to empty rotation text.
                    int turn = (orientation == null) ? 0 : BitConverter.ToUInt16(orientation, 0);
                    // Indexed by the orientation value: 1, 3, 6 and 8 have labels, other values
                    // give blank, and values past the table are caught by the check below.
                    string[] rotations = { "", "なし", "", "180°", "", "", "右90°", "", "左90°" };
                    values[14] = (turn < rotations.Length) ? rotations[turn] : "";
                    // For 6 and 8 the width and height are swapped before comparing, so a picture
                    // stored sideways is classed as it is displayed. A 20x10 image with no tag
                    // compares height 10 against width 20 and is landscape (横長).
                    bool sideways = (turn == 6 || turn == 8);
                    values[13] = ((sideways ? image.Width : image.Height) > (sideways ? image.Height : image.Width)) ? "縦長" : "横長";
                }
            }
            catch (OutOfMemoryException)
            {
                //画像でないファイルは空のまま
            }
        }

        //Exif情報の値(無ければnull)
        private static byte[] Exif(Image image, int id)
        {
            // Checks PropertyIdList first because GetPropertyItem throws for an id the image
            // lacks. The raw bytes are returned undecoded.
            return (Array.IndexOf(image.PropertyIdList, id) >= 0) ? image.GetPropertyItem(id).Value : null;
        }

        private static string ExifText(Image image, int id)
        {
            byte[] value = Exif(image, id);
            // ASCII text with trailing NUL terminators removed; a missing tag gives an empty
            // string.
            return (value == null) ? "" : Encoding.ASCII.GetString(value).TrimEnd('\0');
        }
    }
}
