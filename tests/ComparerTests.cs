/*
 * Checks how ListViewItemComparer orders two-column items on their second column for each sort
 * kind. The helper compares the same pair twice and reduces the result to the sign of the
 * ascending comparison.
 */
using System;
using System.Windows.Forms;
using Xunit;
using Kind = PhotoInfo.ListViewItemComparer.SortKind;
namespace PhotoInfo.Tests
{
    public class ComparerTests
    {
        //昇順での比較結果の符号(降順ではその逆)
        static int Compare(Kind kind, string x, string y)
        {
            ListViewItemComparer comparer = new ListViewItemComparer(2);
            // There is one kind per column, and column 0 is empty text in every item, so only the
            // kind under test decides the result.
            comparer.ColumnSortKinds = new[] { Kind.Text, kind };
            comparer.ColumnIndex = 1;
            comparer.SortColumn = 1;
            int descending = comparer.Compare(new ListViewItem(new[] { "", x }), new ListViewItem(new[] { "", y }));
            // Setting SortColumn to the same column a second time is expected to reverse the
            // order, and the assertion below checks this through opposite signs.
            comparer.SortColumn = 1;
            int ascending = comparer.Compare(new ListViewItem(new[] { "", x }), new ListViewItem(new[] { "", y }));
            Assert.Equal(-Math.Sign(descending), Math.Sign(ascending));
            return Math.Sign(ascending);
        }

        [Fact]
        public void ValuesCompareByTheirColumnsKind()
        {
            //桁区切りの整数、読めない文字は0
            Assert.Equal(1, Compare(Kind.Integer, "1,234", "999"));
            Assert.Equal(-1, Compare(Kind.Integer, "abc", "5"));
            //分数と整数、読めない文字は0
            Assert.Equal(1, Compare(Kind.Fraction, "2", "1/250"));
            Assert.Equal(1, Compare(Kind.Fraction, "1/60", "1/250"));
            Assert.Equal(-1, Compare(Kind.Fraction, "", "1/250"));
            //読めない日付は最後
            Assert.Equal(1, Compare(Kind.Date, "", "2024/05/06 07:08:09"));
            Assert.Equal(-1, Compare(Kind.Date, "2023/12/31 23:59:59", "2024/01/01 00:00:00"));
            Assert.Equal(1, Compare(Kind.Text, "b", "a"));
        }
    }
}
