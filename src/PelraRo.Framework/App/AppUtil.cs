/*
 * Static helpers for web pages: the current time and date from the local clock, reading a whole
 * file into bytes, and filling a drop-down list from a DataTable.
 */
using System;
using System.IO;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OracleClient;

namespace PelraRo.Framework.App
{
	public class AppUtil
	{
		public AppUtil(){}

		///<summary>
		/// 获取当前时间
		///</summary>
		/// <returns></returns>
		public static DateTime GetCurrentDateTime()
		{
            return DateTime.Now;
		}

		///<summary>
		/// 获取当前日期
		///</summary>
		/// <returns></returns>
		public static DateTime GetCurrentDate()
		{
			// Date strips the time part, e.g. 14:30 on a given day becomes midnight of that same
			// day.
			return AppUtil.GetCurrentDateTime().Date;
		}

        /// <summary>
        /// 从指定文件路径得到文件二进制数组
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static byte[] GetFileBytes(string filePath)
        {
            //创建文件句柄
            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            //创建文件读取器
            BinaryReader binaryReader = new BinaryReader(fs);
            // The whole length is read in one call, so the file's size must fit in an int-sized
            // array.
            byte[] bytes;
            try
            {
                //从文件中读取的字节数组
                bytes = binaryReader.ReadBytes((int)fs.Length);
            }
            finally
            {
                //关闭对象，读取出错时也关闭
                binaryReader.Close();
                fs.Close();
            }


            return bytes;
        }


        /// <summary>
        /// 用指定的字段绑定下拉列表
        /// </summary>
        /// <param name="control"></param>
        /// <param name="dt"></param>
        /// <param name="fieldText"></param>
        /// <param name="fieldValue"></param>
        public static void BindDropDownList(DropDownList control, DataTable dt, string fieldText, string fieldValue)
        {
            // Existing items are dropped first, so repeated binding replaces the list. Each row
            // adds one item whose text and value are read by column name, and a DBNull cell
            // becomes an empty string.
            control.Items.Clear();
            foreach (DataRow row in dt.Rows)
            {
                control.Items.Add(new ListItem(row[fieldText].ToString(), row[fieldValue].ToString()));
            }
        }

        /// <summary>
        /// 用指定的字段绑定下拉列表,带缺省默认项
        /// </summary>
        /// <param name="control"></param>
        /// <param name="dt"></param>
        /// <param name="fieldText"></param>
        /// <param name="fieldValue"></param>
        /// <param name="defaultText">显示默认文本</param>
        /// <param name="defaultValue">显示默认值</param>
        public static void BindDropDownList(DropDownList control, DataTable dt, string fieldText, string fieldValue, string defaultText, string defaultValue)
        {
            control.Items.Clear();
            // The default item is added before the rows, so it sits at index 0 and is the first
            // entry shown.
            control.Items.Add(new ListItem(defaultText, defaultValue));
            foreach (DataRow row in dt.Rows)
            {
                control.Items.Add(new ListItem(row[fieldText].ToString(), row[fieldValue].ToString()));
            }
        }

	}
}
