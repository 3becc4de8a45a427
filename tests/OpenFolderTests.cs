/*
 * Drives MainForm.OpenFolder against temporary folders and checks the resulting list columns:
 * number, file name, folder, size and modification time. The second test uses the progress form's
 * only button to abort the scan at each of its two stages, then checks which rows remain.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
namespace PhotoInfo.Tests
{
    public class OpenFolderTests
    {
        [Fact]
        public void OpenFolderListsImageFilesWithFileInformation()
        {
            string folder = TestData.NewFolder();
            string a = TestData.SavePhoto(folder, "a.jpg", 8, 6);
            // The upper-case extension must still be recognised, while note.txt must be skipped.
            TestData.SavePhoto(folder, "B.PNG", 8, 6);
            File.WriteAllText(Path.Combine(folder, "note.txt"), "text");
            string sub = Directory.CreateDirectory(Path.Combine(folder, "sub")).FullName;
            TestData.SavePhoto(sub, "c.jpeg", 8, 6);
            MainForm form = TestData.NewForm(Path.Combine(folder, "settings.ini"));

            form.OpenFolder(folder);
            Assert.Equal(new[] { "1", "2", "3" }, TestData.Column(form, 0));
            Assert.Equal(new[] { "a.jpg", "B.PNG", "c.jpeg" }, TestData.Column(form, 1));
            // Subfolders are included by default, so c.jpeg appears with its own folder in column
            // 2.
            Assert.Equal(new[] { folder, folder, sub }, TestData.Column(form, 2));
            FileInfo info = new FileInfo(a);
            // Size uses thousands separators and time a fixed year-first format, both taken from
            // the file system.
            Assert.Equal(info.Length.ToString("#,0"), TestData.Column(form, 3)[0]);
            Assert.Equal(info.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss"), TestData.Column(form, 4)[0]);

            // With subfolders turned off, the rescan drops c.jpeg.
            form.configForm.SavedIncludeSubFolders = false;
            form.OpenFolder(folder);
            Assert.Equal(new[] { "a.jpg", "B.PNG" }, TestData.Column(form, 1));
            form.Dispose();
        }

        [Fact]
        public void AbortKeepsTheListInStageZeroAndTheFilesReadInStageOne()
        {
            string folder = TestData.NewFolder();
            TestData.SavePhoto(folder, "a.jpg", 8, 6);
            TestData.SavePhoto(folder, "b.jpg", 8, 6);
            MainForm form = TestData.NewForm(Path.Combine(folder, "settings.ini"));
            form.OpenFolder(folder);
            Button abort = form.progressForm.Controls.OfType<Button>().Single();

            //ファイル名取得中の中止
            TestData.SavePhoto(folder, "c.jpg", 8, 6);
            // The click is queued on the form's message loop, so it runs only once OpenFolder
            // processes messages. The expected list shows the new c.jpg dropped and the earlier
            // rows kept.
            form.BeginInvoke(new Action(() => abort.PerformClick()));
            form.OpenFolder(folder);
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, TestData.Column(form, 1));

            //ファイル情報取得中の中止
            form.progressForm.statusLabel.TextChanged += (sender, e) =>
            {
                if (form.progressForm.Stage == 1 && form.progressForm.statusLabel.Text.EndsWith("c.jpg"))
                    abort.PerformClick();
            };
            form.OpenFolder(folder);
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, TestData.Column(form, 1));
            form.Dispose();
        }
    }
}
