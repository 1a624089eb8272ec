using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace wJangbu
{
	/// <summary>
	/// Wraps one SQLite connection per instance; Open must run before any other member, since all
	/// of them use the field it sets.
	/// </summary>
	class sqlite
	{
		string dbName = "JangbuDB.sqlite";
		private SQLiteConnection con;
		private SQLiteCommand cmd;

		public void Open()
		{
			con = new SQLiteConnection("Data Source=" + Application.StartupPath + "\\" + dbName + ";Version=3;");
			con.Open();

			// The create statement has no "if not exists", so on every start after the first it
			// throws; the empty catch lets that pass.
			try
			{
				string sql = "create table jangbu (idx integer primary key AUTOINCREMENT, gu varchar(255), list1 varchar(255)," +
					" list2 varchar(255), list3 varchar(255), ymd datetime, inmoney double, outmoney double, bigo varchar(255))";
				using (cmd = new SQLiteCommand(sql, con))
					cmd.ExecuteNonQuery();
			}
			catch { }
		}

		/// <summary>
		/// conecction 종료함수
		/// </summary>
		public void Close()
		{
			con.Close();
		}

		/// <summary>
		/// 쿼리문을 전송함수. 입력, 수정, 삭제 쿼리에 사용.
		/// </summary>
		/// <param name="strCmd">쿼리문</param>
		/// <returns>해당 전송쿼리에 대한결과값 반환</returns>
		public int ExecuteNonQuery(string strCmd)
		{
			using (cmd = new SQLiteCommand(strCmd, con))
				return cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// 쿼리문을 전송하는 함수.
		/// </summary>
		/// <param name="strCmd">쿼리문</param>
		/// <returns>해당 전송쿼리에 대한결과값 반환</returns>
		public object MyExecuteScalar(string strCmd)
		{
			using (cmd = new SQLiteCommand(strCmd, con))
				return cmd.ExecuteScalar();
		}

		/// <summary>
		/// 쿼리문을 전송하는 함수. select 쿼리에 사용.
		/// </summary>
		/// <param name="strCmd">select 쿼리문</param>
		/// <returns>쿼리에 대한 결과값을 DataSet형태로 반환.</returns>
		public DataSet FillData(string strCmd)
		{
			DataSet ds = new DataSet();
			using (SQLiteDataAdapter da = new SQLiteDataAdapter(strCmd, con))
				da.Fill(ds);
			return ds;
		}

		/// <summary>
		/// Select 쿼리시 reader 정보 반환
		/// </summary>
		/// <param name="strCmd">select 쿼리문</param>
		public SQLiteDataReader ExecuteReader(string strCmd)
		{
			// The reader holds the shared connection; close it before Close is called.
			cmd = new SQLiteCommand(strCmd, con);
			return cmd.ExecuteReader();
		}
	}
}
