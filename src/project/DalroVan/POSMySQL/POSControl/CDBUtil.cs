/*
 * Wraps MySQL access: EstablishConnection returns a connection that is already open, and List and
 * sqlExecute run SQL on a connection the caller passes in, so the caller opens it first and
 * disposes it afterwards.
 */
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    //ตัวช่วยฐานข้อมูลของ back office: เปิด connection, อ่านเป็น DataTable, สั่ง SQL
    public class CDBUtil
    {
        public MySqlConnection EstablishConnection()
        {
            // A missing POSMySQL entry makes the indexer return null, so this throws.
            MySqlConnection objConn = new MySqlConnection(ConfigurationManager.ConnectionStrings["POSMySQL"].ConnectionString);
            objConn.Open();
            return objConn;
        }

        public DataTable List(string sql, MySqlConnection objConn)
        {
            DataTable dt = new DataTable();
            using (MySqlDataAdapter da = new MySqlDataAdapter(sql, objConn))
            {
                da.Fill(dt);
            }
            return dt;
        }

        //sql อาจมีหลายคำสั่งในสตริงเดียว; error ส่งต่อให้ผู้เรียก
        public void sqlExecute(string sql, MySqlConnection objConn)
        {
            using (MySqlCommand cmd = new MySqlCommand(sql, objConn))
            {
                // The affected-row count is discarded.
                cmd.ExecuteNonQuery();
            }
        }
    }
}
