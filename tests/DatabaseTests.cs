/*
 * Runs the data-access classes against the test database that TestDb.Ensure prepares. The tests
 * cover a paged listing of picture groups with its total, date bounds given as unpadded
 * year-month-day strings, the columns and key of a table, and the rollback of a statement list.
 * Each test makes its rows distinct with a fresh name, type code or article ID, so rows left by
 * earlier runs do not change the counts it checks.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// 数据层经 SQL Server 替代提供程序运行：分页存储过程、自增键、TOP、日期条件、标签子树函数、表结构、事务回滚
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the database is ensured before each test
        /// runs.
        /// </summary>
        public DatabaseTests() { TestDb.Ensure(); }

        /// <summary>
        /// Inserts one picture group under the given tag, using the name as both group name and
        /// title, and returns the new key as a string, which the tests parse as an int.
        /// </summary>
        static string AddGroup(ObneBex.SYS.DAL.Pic.PicDAL dal, string name, string tagID)
        {
            var v = new NameValueCollection { { "TagID", tagID }, { "GPName", name }, { "StateID", "1" }, { "title", name } };
            return dal.Insert(v);
        }

        [Fact]
        public void PagedListOfATagSubtreeWithItsTotal()
        {
            var dal = new ObneBex.SYS.DAL.Pic.PicDAL();
            // A fresh eight-character name lets the listing filter down to just the three groups
            // made here.
            string name = "g" + Guid.NewGuid().ToString("n").Substring(0, 8);
            string id1 = AddGroup(dal, name, "434"), id2 = AddGroup(dal, name, "2"), id3 = AddGroup(dal, name, "710");
            // Keys are expected to grow with each insert.
            Assert.True(int.Parse(id2) > int.Parse(id1));
            // Of the three groups, tagged 434, 2 and 710, the listing given tag 432 is expected to
            // report a total of 2 in its first table, while its second table holds only one row
            // for the page asked for.
            DataSet ds = dal.ListPage("1", "2", "1", name, "432", "");
            Assert.Equal(2, Convert.ToInt32(ds.Tables[0].Rows[0][1]));
            Assert.Single(ds.Tables[1].Rows);
            Assert.Equal(name, ds.Tables[1].Rows[0]["GPName"]);
            // GetLableData reads one column of the row that matches the where clause, here the
            // third group's name by its key.
            Assert.Equal(name, new ObneBex.SYS.DAL.BaseDAL().GetLableData("P_GPic", "GPID=" + id3, "GPName"));
        }

        [Fact]
        public void DateBoundsGivenAsYearMonthDayStrings()
        {
            var front = new ObneBex.Front.DAL.Analysis.AnalysisDAL();
            string type = "t" + Guid.NewGuid().ToString("n").Substring(0, 8);
            // Four consecutive days are saved under a new type code, so the count over the two
            // middle days shows that both bounds are inclusive.
            foreach (var day in new[] { "2024-04-30", "2024-05-01", "2024-05-02", "2024-05-03" })
                front.Save(type + day, "1", day, type, "c");
            DataTable dt = new ObneBex.SYS.DAL.Analysis.AnalysisDAL().List("1", "2024-5-1", "2024-5-2");
            Assert.Equal(2, Convert.ToInt32(dt.Select("TypeCode='" + type + "'")[0]["cnum"]));
        }

        [Fact]
        public void TableStructureComesFromPTablelist()
        {
            DataTable dt = new ObneBex.SYS.DAL.BaseDAL().TbStructure("P_GPic");
            // The key column is expected first, compared ignoring case, with pk given as the text
            // 1, and it is the only key column.
            Assert.Equal("GPID", dt.Rows[0]["colname"].ToString(), true);
            Assert.Equal("1", dt.Rows[0]["pk"].ToString());
            Assert.Single(dt.Select("pk=1"));
            // A table with no key column gives no row with pk 1.
            Assert.Empty(new ObneBex.SYS.DAL.BaseDAL().TbStructure("D_Config").Select("pk=1"));
        }

        [Fact]
        public void StatementListRollsBackAsAUnit()
        {
            // A random article ID keeps this test's rows apart from rows left by other runs.
            int article = new Random().Next(1000000, 9000000);
            // The second statement names a table that does not exist, so running the list fails
            // part way.
            var sql = new ArrayList { "INSERT INTO [A_ArticleKey]([ArticleID],[wordCode],[wordLength]) VALUES(" + article + ",1,2)", "INSERT INTO [NoSuchTable](x) VALUES(1)" };
            new ObneBex.SYS.DAL.Article.ArticleDAL().UpdateArticleKey(sql);
            // GetLableData gives an empty string when no row matches, so this shows the first
            // insert was undone together with the failing one.
            Assert.Equal("", new ObneBex.SYS.DAL.BaseDAL().GetLableData("A_ArticleKey", "ArticleID=" + article, "wordCode"));
            sql.RemoveAt(1);
            // With the failing statement removed, the same insert is expected to be committed.
            new ObneBex.SYS.DAL.Article.ArticleDAL().UpdateArticleKey(sql);
            Assert.Equal("1", new ObneBex.SYS.DAL.BaseDAL().GetLableData("A_ArticleKey", "ArticleID=" + article, "wordCode"));
        }
    }
}
