/*
 * Reads the application's appSettings on every property access, with no caching, and turns the
 * text values into a database type, two on/off flags and log file settings. The DBType, ShowErrors
 * and LogEnabled keys must be present, since their values are upper-cased without a null check.
 */
using System;
using System.Configuration;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.Common
{
	/// <summary>
	/// 系统配置文件管理类
	/// </summary>
	internal sealed class Config
	{
		public static DataBaseTypeEnum DBType
		{
			get
			{
				DataBaseTypeEnum result = DataBaseTypeEnum.Unknown;
				string tpSetting = ConfigurationSettings.AppSettings["DBType"].ToUpper().Trim();
				// Matching ignores case and surrounding spaces, so " sqlserver " gives SQLServer;
				// any other text leaves Unknown.
				switch (tpSetting)
				{
					case "SQLSERVER":
						result = DataBaseTypeEnum.SQLServer;
						break;
					case "ORACLE":
						result = DataBaseTypeEnum.Oracle;
						break;
					case "ACCESS":
						result = DataBaseTypeEnum.Access;
						break;
				}
				return result;
			}
		}

		public static string DBConnection
		{
			get { return ConfigurationSettings.AppSettings["DBConnection"];}
		}

		public static bool ShowErrors
		{
			get
			{
				// Only the text FALSE, in any case, turns errors off; any other value, including
				// an empty one, leaves them on.
				if (ConfigurationSettings.AppSettings["ShowErrors"].ToUpper().Trim() == "FALSE")
					return false;
				return true;
			}
		}

		public static bool LogEnabled
		{
			get
			{
				string tp = ConfigurationSettings.AppSettings["LogEnabled"].ToUpper().Trim();
				// The default is the reverse of ShowErrors: only TRUE enables logging, and
				// anything else disables it.
				if (tp == "TRUE")
					return true;
				return false;
			}
		}

		public static string LogFile
		{
			get 
			{
				string name =  ConfigurationSettings.AppSettings["LogFile"];
				// An empty setting falls back to the fixed path below.
				if (name.Length <= 0)
					name = @"c:\log.txt";
				
				return name;
			}
		}

		public static string LogMaxSize
		{
			get
			{
				string  size = ConfigurationSettings.AppSettings["LogMaxSize"];
				// The size is returned as text, for example the default 10M, and is not parsed
				// here.
				if (size.Length <= 0)
					size = "10M";
			
				return size;
			}
		}
	}
}
