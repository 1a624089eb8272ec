/*
 * Each test deletes the database file beside the executable and opens a new wrapper so the jangbu
 * table starts empty, then checks one wrapper method; all tests share that single file.
 */
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace wJangbu
{
	public class sqliteTests
	{
		/// <summary>
		/// The first row stores a literal backslash, which FillDataRunsTheQueryAsWritten matches;
		/// the amounts sum to 100 + (-30) = 70.
		/// </summary>
		const string Insert = "insert into jangbu (gu, inmoney, bigo) values ('in', 100, 'a\\b'), ('out', -30, 'ab')";

		static sqlite OpenFresh()
		{
			// Deleting first makes Open start from an empty table, so the counts and sums below
			// are exact.
			File.Delete(Application.StartupPath + "\\JangbuDB.sqlite");
			sqlite db = new sqlite();
			db.Open();
			return db;
		}

		[Fact]
		public void OpenCreatesTableAndReopenKeepsRows()
		{
			sqlite db = OpenFresh();
			Assert.True(File.Exists(Application.StartupPath + "\\JangbuDB.sqlite"));
			db.ExecuteNonQuery(Insert);
			db.Close();
			db = new sqlite();
			db.Open();
			// count(*) comes back as a 64-bit integer, hence 2L rather than 2.
			Assert.Equal(2L, db.MyExecuteScalar("select count(*) from jangbu"));
			db.Close();
		}

		[Fact]
		public void ExecuteNonQueryReturnsRowsAffected()
		{
			sqlite db = OpenFresh();
			Assert.Equal(2, db.ExecuteNonQuery(Insert));
			Assert.Equal(1, db.ExecuteNonQuery("update jangbu set bigo = 'x' where gu = 'in'"));
			Assert.Equal(2, db.ExecuteNonQuery("delete from jangbu"));
			db.Close();
		}

		[Fact]
		public void MyExecuteScalarReturnsOneValue()
		{
			sqlite db = OpenFresh();
			db.ExecuteNonQuery(Insert);
			Assert.Equal(70.0, db.MyExecuteScalar("select sum(inmoney) from jangbu"));
			db.Close();
		}

		[Fact]
		public void FillDataRunsTheQueryAsWritten()
		{
			sqlite db = OpenFresh();
			db.ExecuteNonQuery(Insert);
			var rows = db.FillData("select gu from jangbu where bigo = 'a\\b'").Tables[0].Rows;
			Assert.Single(rows);
			Assert.Equal("in", rows[0]["gu"]);
			db.Close();
		}

		[Fact]
		public void ExecuteReaderReadsTheRows()
		{
			sqlite db = OpenFresh();
			db.ExecuteNonQuery(Insert);
			using (SQLiteDataReader reader = db.ExecuteReader("select gu from jangbu order by idx"))
			{
				Assert.True(reader.Read() && reader.GetString(0) == "in");
				Assert.True(reader.Read() && reader.GetString(0) == "out");
				Assert.False(reader.Read());
			}
			db.Close();
		}

		[Fact]
		public void CommandsAfterCloseFail()
		{
			// Counts the process's open file descriptors; after Close the count must not exceed
			// this baseline, showing the scalar and fill calls left no handles open.
			int open = Directory.GetFiles("/proc/self/fd").Length;
			sqlite db = OpenFresh();
			db.ExecuteNonQuery(Insert);
			db.MyExecuteScalar("select 1");
			db.FillData("select 1");
			db.Close();
			Assert.True(Directory.GetFiles("/proc/self/fd").Length <= open);
			// A closed wrapper is unusable: further commands throw InvalidOperationException
			// instead of reopening.
			Assert.Throws<System.InvalidOperationException>(() => db.ExecuteNonQuery(Insert));
		}

		[Fact]
		public void BadSqlThrows()
		{
			sqlite db = OpenFresh();
			Assert.Throws<SQLiteException>(() => db.MyExecuteScalar("select nothing from nowhere"));
			db.Close();
		}
	}
}
