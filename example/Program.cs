/*
 * Opens the ledger database, appends one income and one expense row, then prints the balance,
 * every row and the row count before closing the connection.
 */
using System;
using System.Data;

namespace wJangbu
{
	static class Program
	{
		static void Main()
		{
			sqlite db = new sqlite();
			db.Open();
			// Starting from an empty table, the balance printed next is 3000 - 120 = 2880; rows
			// persist between runs, so each run adds two more.
			db.ExecuteNonQuery("insert into jangbu (gu, list1, inmoney, outmoney) values ('in', 'salary', 3000, 0), ('out', 'food', 0, 120)");
			Console.WriteLine("balance: " + db.MyExecuteScalar("select sum(inmoney - outmoney) from jangbu"));
			foreach (DataRow row in db.FillData("select idx, gu, list1, inmoney, outmoney from jangbu").Tables[0].Rows)
			{
				Console.WriteLine(string.Join(" | ", row.ItemArray));
			}
			int count = 0;
			using (var reader = db.ExecuteReader("select idx from jangbu"))
			{
				while (reader.Read())
				{
					count++;
				}
			}
			Console.WriteLine("entries: " + count);
			db.Close();
		}
	}
}
