/*
 * Drives MainForm end to end through TestData helpers. It opens folders, chooses columns in the
 * dialog reached with the L key, and sorts by clicking a header.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
namespace PhotoInfo.Tests
{
    public class ColumnTests
    {
        [Fact]
        public void ChosenColumnsAreShownWithImageInformation()
        {
            string folder = TestData.NewFolder();
            File.Copy(TestData.ExifPhoto, Path.Combine(folder, "a.jpg"));
            TestData.SavePhoto(folder, "b.png", 20, 10);
            TestForm form = TestData.NewForm(Path.Combine(folder, "settings.ini"));
            form.OpenFolder(folder);

            // The answer is set before L is pressed, so the modal column dialog unchecks the
            // folder column, checks the image columns, then clicks OK.
            TestData.Answer(form.columnSelectionForm, dialog =>
            {
                TestData.Find<CheckBox>(dialog, "フォルダ").Checked = false;
                foreach (string name in new[] { "幅", "撮影日時", "メーカー", "機種", "シャッター速度", "ISO感度", "縦横(縦長画像/横長画像)", "回転" })
                    TestData.Find<CheckBox>(dialog, name).Checked = true;
            }, "OK");
            form.Press(Keys.L);

            ListView list = TestData.List(form);
            Assert.Equal(new[] { "No", "ファイル名", "ファイルサイズ", "更新日時", "幅", "撮影日時", "メーカー", "機種", "シャッター速度", "ISO感度", "縦横", "回転" },
                list.Columns.Cast<ColumnHeader>().Select(column => column.Text));
            Assert.Equal(new[] { "a.jpg", "564" }, Texts(list.Items[0]).Skip(1).Take(2));
            Assert.Equal(new[] { "40", "2024/05/06 07:08:09", "Maker", "Camera", "1/250", "200", "縦長", "右90°" },
                Texts(list.Items[0]).Skip(4));
            // b.png is 20x10 with no Exif data, so only the width and the landscape mark are
            // filled.
            Assert.Equal(new[] { "20", "", "", "", "", "", "横長", "" }, Texts(list.Items[1]).Skip(4));
            form.Dispose();
        }

        [Fact]
        public void HeaderClickSortsByTheColumnsKindAndTheNextClickReverses()
        {
            string folder = TestData.NewFolder();
            // These zero-filled files are not images; only their sizes matter here. Size is column
            // 3 because the folder column is shown by default.
            File.WriteAllBytes(Path.Combine(folder, "a.jpg"), new byte[900]);
            File.WriteAllBytes(Path.Combine(folder, "b.jpg"), new byte[10000]);
            File.WriteAllBytes(Path.Combine(folder, "c.jpg"), new byte[1100]);
            TestForm form = TestData.NewForm(Path.Combine(folder, "settings.ini"));
            form.OpenFolder(folder);
            ListView list = TestData.List(form);
            MethodInfo click = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance);

            // OnColumnClick is invoked through reflection to raise ColumnClick as a header click
            // would. The first click is expected to put the largest size first.
            click.Invoke(list, new object[] { new ColumnClickEventArgs(3) });
            Assert.Equal(new[] { "10,000", "1,100", "900" }, TestData.Column(form, 3));
            click.Invoke(list, new object[] { new ColumnClickEventArgs(3) });
            Assert.Equal(new[] { "900", "1,100", "10,000" }, TestData.Column(form, 3));
            form.Dispose();
        }

        static string[] Texts(ListViewItem item)
        {
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(subItem => subItem.Text).ToArray();
        }
    }
}
