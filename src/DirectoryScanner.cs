/*
 * Collects the paths of image files under a folder, depth-first. At each level the names are
 * sorted case-insensitively, and a folder's own files come before those of its subfolders.
 * Scanning pumps window messages at each folder, so a Cancel call made in the meantime makes
 * GetFiles return null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
namespace PhotoInfo
{
    //フォルダ内の画像ファイルを列挙するクラス
    public static class DirectoryScanner
    {
        /// <summary>
        /// Matched against the lower-cased extension, so "PHOTO.JPG" is included.
        /// </summary>
        private static readonly string[] extensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff" };
        private static bool cancelled = false;

        //列挙を中止する
        public static void Cancel()
        {
            cancelled = true;
        }

        //画像ファイルの一覧を返す(中止されたときはnull)
        public static List<string> GetFiles(string folder, bool includeSubFolders)
        {
            // Reset at each start, so a cancel left over from an earlier scan does not stop this
            // one.
            cancelled = false;
            List<string> files = new List<string>();
            return Scan(folder, includeSubFolders, files) ? files : null;
        }

        private static bool Scan(string folder, bool includeSubFolders, List<string> files)
        {
            Application.DoEvents();
            if (cancelled)
            {
                return false;
            }
            string[] names = Directory.GetFiles(folder);
            Array.Sort(names, StringComparer.OrdinalIgnoreCase);
            foreach (string name in names)
            {
                if (Array.IndexOf(extensions, Path.GetExtension(name).ToLowerInvariant()) >= 0)
                {
                    files.Add(name);
                }
            }
            if (includeSubFolders)
            {
                string[] folders = Directory.GetDirectories(folder);
                Array.Sort(folders, StringComparer.OrdinalIgnoreCase);
                foreach (string subFolder in folders)
                {
                    // A cancel seen deep in the tree ends every level of the recursion.
                    if (!Scan(subFolder, true, files))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
