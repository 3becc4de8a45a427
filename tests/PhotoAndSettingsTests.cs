/*
 * Checks the picture and thumbnails shown for a selected row. It also checks that dialog values
 * saved by one form are read back by a new form using the same settings file, and that
 * MainForm.ImageCache keeps the least recently used images out.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
namespace PhotoInfo.Tests
{
    public class PhotoAndSettingsTests
    {
        [Fact]
        public void SelectedPhotoIsShownWithThumbnailsOfItsNeighbours()
        {
            string folder = TestData.NewFolder();
            // Widths 10 to 50 with height 10 make each photo identifiable by its scaled size.
            for (int i = 1; i <= 5; i++)
                TestData.SavePhoto(folder, i + ".png", i * 10, 10);
            string settings = Path.Combine(folder, "settings.ini");
            // Each settings line is a name and a value separated by a tab.
            File.WriteAllLines(settings, new[] { "ThumbnailsBefore\t1", "ThumbnailsAfter\t2" });
            TestForm form = TestData.NewForm(settings);
            form.OpenFolder(folder);

            TestData.List(form).Items[2].Selected = true;
            // Row 2 is 3.png, and it is shown at its own 30-pixel width.
            Assert.Equal(30, ((PictureBox)form.Controls.Find("pictureBox", true)[0]).Image.Width);
            //サムネイルは96x96に収まる大きさ: 20x10→96x48, 40x10→96x24, 50x10→96x19
            Control panel = form.Controls.Find("thumbnailPanel", true)[0];
            // One thumbnail before and two after give 2.png, 4.png and 5.png, in that order.
            Assert.Equal(new[] { 48, 24, 19 }, panel.Controls.Cast<PictureBox>().Select(box => box.Image.Height));

            TestData.List(form).Items[2].Selected = false;
            // Row 2 is deselected first so only the last row, 5.png, stays selected. Its one
            // neighbour before exists and the two after do not, so those boxes hold no image.
            TestData.List(form).Items[4].Selected = true;
            Assert.Equal(new[] { true, false, false }, panel.Controls.Cast<PictureBox>().Select(box => box.Image != null));
            form.Dispose();
        }

        [Fact]
        public void SettingsAndShownColumnsSurviveARestart()
        {
            string settings = Path.Combine(TestData.NewFolder(), "settings.ini");
            TestForm form = TestData.NewForm(settings);
            //設定ファイルが無いときはダイアログの初期値
            ConfigForm config = form.configForm;
            // The values are, in order: thumbnails before, thumbnails after, main cache, thumbnail
            // cache and include subfolders.
            Assert.Equal(new object[] { 2, 1, 1, 10, true }, new object[] { config.SavedThumbnailsBefore,
                config.SavedThumbnailsAfter, config.SavedMainCacheCount, config.SavedThumbnailCacheCount, config.SavedIncludeSubFolders });
            config.SavedThumbnailsBefore = 3;
            config.SavedThumbnailCacheCount = 20;
            config.SavedIncludeSubFolders = false;
            form.bt[6].nh = true;
            // The test expects closing the form to write the changed values to the settings file.
            form.Close();

            form = TestData.NewForm(settings);
            config = form.configForm;
            Assert.Equal(new object[] { 3, 1, 1, 20, false }, new object[] { config.SavedThumbnailsBefore,
                config.SavedThumbnailsAfter, config.SavedMainCacheCount, config.SavedThumbnailCacheCount, config.SavedIncludeSubFolders });
            Assert.Equal("高さ", TestData.List(form).Columns[5].Text);
            // Three thumbnails before plus one after.
            Assert.Equal(3 + 1, form.Controls.Find("thumbnailPanel", true)[0].Controls.Count);
            decimal shown = 0;
            // When the dialog opens, the hook reads its ThumbnailsBefore control and presses
            // cancel, so S is expected to open the dialog showing the saved 3.
            TestData.Answer(config, dialog => shown = config.ThumbnailsBefore.Value, "キャンセル");
            form.Press(Keys.S);
            Assert.Equal(3, shown);
            form.Dispose();
        }

        [Fact]
        public void CacheKeepsOnlyTheLastUsedImagesUpToItsSize()
        {
            string folder = TestData.NewFolder();
            string[] paths = Enumerable.Range(1, 3).Select(i => TestData.SavePhoto(folder, i + ".png", 4, 4)).ToArray();
            // With room for two images, reading paths[0] again makes paths[1] the oldest. Loading
            // paths[2] then evicts paths[1] and keeps the instance for paths[0].
            MainForm.ImageCache cache = new MainForm.ImageCache(2, false);
            System.Drawing.Image first = cache.Get(paths[0]);
            System.Drawing.Image second = cache.Get(paths[1]);
            Assert.Same(first, cache.Get(paths[0]));
            cache.Get(paths[2]);
            Assert.Same(first, cache.Get(paths[0]));
            Assert.NotSame(second, cache.Get(paths[1]));
        }
    }
}
