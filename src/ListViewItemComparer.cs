/*
 * Compares two ListView rows by the text in one column, so a ListView can sort them. The text is
 * read according to the column's SortKind: as plain text, as integers with commas, as dates or as
 * fractions. The result is negated when that column's direction flag is set. Setting SortColumn
 * flips that flag each time, so repeated clicks on the same column alternate between the two
 * orders.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PhotoInfo
{
	/// <summary>
	/// リストビューのインサート比較クラス
	/// </summary>
	public class ListViewItemComparer : IComparer
	{
		/// <summary>
		/// 列の型
		/// </summary>
		public enum SortKind { Text, Integer, Date, Fraction };

		/// <summary>
		/// 各列の型
		/// </summary>
		public SortKind[] ColumnSortKinds;
		/// <summary>
		/// 比較対象列
		/// </summary>
		public int ColumnIndex;
		/// <summary>
		/// 各列のソート順種別
		/// </summary>
		private bool[] descending;
		/// <summary>
		/// 最後にソートを行った列
		/// </summary>
		private int lastSortColumn;

		/// <summary>
		/// 列クリック時に入力する列番号
		/// </summary>
		public int SortColumn
		{
			// The flag starts false, so the first set of a column makes it true; for example,
			// column 3 set twice goes true, then false. An index at or beyond columnCount throws.
			set
			{
				descending[value] = (!descending[value]);
				lastSortColumn = value;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="columnCount">列数</param>
		public ListViewItemComparer(int columnCount)
		{
			// Every entry starts as Text, the first enum member, until the caller sets it.
			ColumnSortKinds = new SortKind[columnCount];
			descending = new bool[columnCount];
		}

		/// <summary>
		/// 比較
		/// </summary>
		/// <param name="x">比較元</param>
		/// <param name="y">比較先</param>
		/// <returns></returns>
		public int Compare(object x, object y)
		{
			int result = 0;

			ListViewItem itemX = (ListViewItem)x;
			ListViewItem itemY = (ListViewItem)y;

			switch (ColumnSortKinds[lastSortColumn])
			{
				case SortKind.Text://文字列の場合
					result = string.Compare(itemX.SubItems[ColumnIndex].Text, itemY.SubItems[ColumnIndex].Text);
					break;
				case SortKind.Integer://整数の場合
					int intX;
					try
					{
						// Commas are removed first, so "1,234" parses as 1234; blank or
						// non-numeric text counts as 0 and sorts with zeros.
						intX = int.Parse(itemX.SubItems[ColumnIndex].Text.Replace(",", ""));
					}
					catch
					{
						intX = 0;
					}
					int intY;
					try
					{
						intY = int.Parse(itemY.SubItems[ColumnIndex].Text.Replace(",", ""));
					}
					catch
					{
						intY = 0;
					}
					// Only the sign of this difference matters to the sort.
					result = intX - intY;
					break;
				case SortKind.Date://日付の場合
					DateTime dateX;
					try
					{
						dateX = DateTime.Parse(itemX.SubItems[ColumnIndex].Text);
					}
					catch
					{
						// Unparsable text sorts after every real date in ascending order.
						dateX = DateTime.MaxValue;
					}
					DateTime dateY;
					try
					{
						dateY = DateTime.Parse(itemY.SubItems[ColumnIndex].Text);
					}
					catch
					{
						dateY = DateTime.MaxValue;
					}
					result = DateTime.Compare(dateX, dateY);
					break;
				case SortKind.Fraction://有理数の場合
					double valueX, valueY;
					try
					{
						int numeratorX, denominatorX;
						string textX = itemX.SubItems[ColumnIndex].Text;
						// "1/250" gives 1 / 250 = 0.004, a text without a slash such as "3" gives
						// 3, and any parse failure gives 0.
						int slashX = textX.IndexOf('/');
						if (slashX == -1)
						{
							numeratorX = int.Parse(textX);
							denominatorX = 1;
						}
						else
						{
							numeratorX = int.Parse(textX.Substring(0, slashX));
							denominatorX = int.Parse(textX.Substring(slashX + 1));
						}
						valueX = (double)numeratorX / denominatorX;
					}
					catch
					{
						valueX = 0;
					}
					try
					{
						int numeratorY, denominatorY;
						string textY = itemY.SubItems[ColumnIndex].Text;
						int slashY = textY.IndexOf('/');
						if (slashY == -1)
						{
							numeratorY = int.Parse(textY);
							denominatorY = 1;
						}
						else
						{
							numeratorY = int.Parse(textY.Substring(0, slashY));
							denominatorY = int.Parse(textY.Substring(slashY + 1));
						}
						valueY = (double)numeratorY / denominatorY;
					}
					catch
					{
						valueY = 0;
					}
					// Doubles are compared explicitly rather than subtracted, because a small
					// difference such as 0.004 would truncate to 0 as an int.
					if (valueX > valueY)
					{
						result = 1;
					}
					else if (valueX < valueY)
					{
						result = -1;
					}
					else
					{
						result = 0;
					}
					break;
			}
			// Applied after every kind, so descending order reverses all four comparisons alike.
			if (descending[lastSortColumn])
			{
				result = -result;
			}

			return result;
		}
	}

}
