/*
 * Tests transfer items read from the settings file, where each line is a kind, a key and a
 * destination folder separated by tabs. OpenWithItem writes one such line, creates three photos,
 * opens them and selects the first two, and a key press then moves or copies that selection. The
 * last test checks which keys the key-assignment form offers.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
namespace PhotoInfo.Tests
{
    public class TransferTests
    {
        static TestForm OpenWithItem(string folder, string item)
        {
            // The settings file lives in its own folder so it is not listed among the photos.
            string settings = Path.Combine(TestData.NewFolder(), "settings.ini");
            File.WriteAllLines(settings, new[] { item });
            foreach (string name in new[] { "a.jpg", "b.jpg", "c.jpg" })
                TestData.SavePhoto(folder, name, 4, 4);
            TestForm form = TestData.NewForm(settings);
            form.OpenFolder(folder);
            TestData.List(form).Items[0].Selected = true;
            TestData.List(form).Items[1].Selected = true;
            return form;
        }

        [Fact]
        public void KeyOfAMoveItemMovesTheSelectedPhotosOutOfTheList()
        {
            string folder = TestData.NewFolder();
            string destination = TestData.NewFolder();
            // A different b.jpg already at the destination blocks that move.
            File.WriteAllText(Path.Combine(destination, "b.jpg"), "other");
            TestForm form = OpenWithItem(folder, "Move\tX\t" + destination);

            form.Press(Keys.X);
            Assert.True(File.Exists(Path.Combine(destination, "a.jpg")));
            Assert.False(File.Exists(Path.Combine(folder, "a.jpg")));
            //同じ名前のファイルがあれば移動しない
            Assert.Equal("other", File.ReadAllText(Path.Combine(destination, "b.jpg")));
            Assert.True(File.Exists(Path.Combine(folder, "b.jpg")));
            // Only the moved a.jpg leaves the list.
            Assert.Equal(new[] { "b.jpg", "c.jpg" }, TestData.Column(form, 1));

            //登録した項目は再起動後も残る
            form.Close();
            // SettingsFile still holds the path OpenWithItem set, so the restarted form reads the
            // same file.
            form = TestData.NewForm(MainForm.SettingsFile);
            Assert.Equal(new[] { "移動: " + destination }, form.cj.Select(item => item.Text));
            Assert.Equal(Keys.X, form.cj[0].nq);
            form.Dispose();
        }

        [Fact]
        public void KeyOfACopyItemCopiesTheSelectedPhotos()
        {
            string folder = TestData.NewFolder();
            string destination = TestData.NewFolder();
            TestForm form = OpenWithItem(folder, "Copy\tD1\t" + destination);

            form.Press(Keys.D1);
            // Both selected files are copied and, unlike a move, the list keeps every row.
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, Directory.GetFiles(destination).Select(Path.GetFileName).OrderBy(name => name));
            Assert.True(File.Exists(Path.Combine(folder, "a.jpg")));
            Assert.Equal(new[] { "a.jpg", "b.jpg", "c.jpg" }, TestData.Column(form, 1));
            form.Dispose();
        }

        [Fact]
        public void KeyAssignFormOffersOnlyKeysThatNoItemHas()
        {
            TestForm form = OpenWithItem(TestData.NewFolder(), "Move\tX\t" + TestData.NewFolder());
            form.keyAssignForm.Show();
            // The form has a single combo box, and its items are read while the form is shown.
            string[] offered = form.keyAssignForm.Controls.OfType<ComboBox>().Single().Items.Cast<string>().ToArray();
            form.keyAssignForm.Hide();
            // The item's X and five other keys are excluded from the 36.
            Assert.Equal(36 - 6, offered.Length);
            Assert.Empty(offered.Intersect(new[] { "X", "O", "L", "S", "M", "C" }));
            Assert.Contains("1", offered);
            form.Dispose();

            //空いているキーがなくても開け、OKは押せない
            File.WriteAllLines(MainForm.SettingsFile, form.cc.Except(form.ck.Select(item => item.nq)).Select(key => "Copy\t" + key + "\t" + TestData.NewFolder()));
            form = TestData.NewForm(MainForm.SettingsFile);
            // 31 items are expected, and with these the form must still open but keep OK disabled.
            Assert.Equal(36 - 5, form.cj.Count);
            form.keyAssignForm.Show();
            Assert.False(TestData.Find<Button>(form.keyAssignForm, "OK").Enabled);
            form.keyAssignForm.Hide();
            form.Dispose();
        }
    }
}
