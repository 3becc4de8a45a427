/*
 * Shared helpers for the tests: temporary folders, blank photo files, a MainForm that reads a
 * given settings file and accepts simulated key presses, and lookups of the list view, its columns
 * and dialog buttons.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
namespace PhotoInfo.Tests
{
    //キーを押せるメインフォーム
    class TestForm : MainForm
    {
        public void Press(Keys key)
        {
            // Calls the protected key handler directly, so no focus or window message is needed.
            OnKeyDown(new KeyEventArgs(key));
        }
    }

    //テスト用のフォルダとメインフォーム
    static class TestData
    {
        public static string NewFolder()
        {
            // A random name under the temp folder keeps tests apart, and the folders are left in
            // place afterwards.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string SavePhoto(string folder, string name, int width, int height)
        {
            string path = Path.Combine(folder, name);
            // The bitmap is blank and only its size matters. The format follows a lower-case .png
            // ending, so any other name, B.PNG included, gets JPEG data.
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                bitmap.Save(path, name.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
            }
            return path;
        }

        public static string ExifPhoto = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "exif.jpg");

        public static TestForm NewForm(string settingsFile)
        {
            MainForm.SettingsFile = settingsFile;
            TestForm form = new TestForm();
            // Showing the form creates its window handle, which the tests' BeginInvoke calls and
            // selection events need.
            form.Show();
            return form;
        }

        //ダイアログが開いたら操作してボタンを押す
        public static void Answer(Form dialog, System.Action<Form> action, string button)
        {
            System.EventHandler shown = null;
            // The handler removes itself first so only the next showing is answered. It is
            // declared as null beforehand so the lambda can refer to itself.
            shown = (sender, e) =>
            {
                dialog.Shown -= shown;
                action(dialog);
                Find<Button>(dialog, button).PerformClick();
            };
            dialog.Shown += shown;
        }

        public static T Find<T>(Control parent, string text) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                // The search is depth-first: a control's children are searched before its later
                // siblings, and null means no match.
                T found = (control is T && control.Text == text) ? (T)control : Find<T>(control, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static ListView List(MainForm form)
        {
            // Searches all nested controls, and the indexing throws if no control has that name.
            return (ListView)form.Controls.Find("listView", true)[0];
        }

        public static string[] Column(MainForm form, int column)
        {
            return List(form).Items.Cast<ListViewItem>().Select(item => item.SubItems[column].Text).ToArray();
        }
    }
}
