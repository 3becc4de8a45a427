using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
namespace PhotoInfo.Tests
{
    //テスト用のフォルダとメインフォーム
    static class TestData
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string SavePhoto(string folder, string name, int width, int height)
        {
            string path = Path.Combine(folder, name);
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                bitmap.Save(path, name.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
            }
            return path;
        }

        public static MainForm NewForm(string settingsFile)
        {
            MainForm.SettingsFile = settingsFile;
            MainForm form = new MainForm();
            form.Show();
            return form;
        }

        public static ListView List(MainForm form)
        {
            return (ListView)form.Controls.Find("listView", true)[0];
        }

        public static string[] Column(MainForm form, int column)
        {
            return List(form).Items.Cast<ListViewItem>().Select(item => item.SubItems[column].Text).ToArray();
        }
    }
}
