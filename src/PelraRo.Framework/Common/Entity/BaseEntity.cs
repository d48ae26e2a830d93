/*
 * Base for entity classes that maps their properties to a database table through
 * ORMapingAttribute, read by reflection on every call with no caching. The attribute on the class
 * gives the table name. Each property's attribute gives its column name, an optional table name, a
 * primary-key flag, and whether the property takes part in select, insert and update. Lookups by
 * name compare exactly, case-sensitive, and stop at the first match. ConvertTo copies the property
 * values into a one-row DataTable, while ConvertFrom and Parse copy a chosen row back, matching
 * columns by field name and by property name respectively.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Reflection;

using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Common.Entity
{
	/// <summary>
	/// 描述：实体基类，每个实体都会扩展此类，这个类主要实现了数据和对象属性映射的操作/
	/// 包括设置、获取属性，取得类的属性在数据库中对应的表名、字段名，属性值与数据库类型的转化//
	/// </summary>
	[Serializable]
	public class BaseEntity
	{
		public BaseEntity()
		{
		}

		#region 数据表属性映射方法
		/// <summary>
		/// 取得实体类所对应的数据库表名称
		/// </summary>
		/// <returns></returns>
		public string GetTableName()
		{
			string name = "";			
			Type t = this.GetType();
			// The entity class must carry ORMapingAttribute, since att is used without a null
			// check.
			ORMapingAttribute att = (ORMapingAttribute)Attribute.GetCustomAttribute(t, typeof(ORMapingAttribute));
			name = att.TableName;
			return name;
		}
		/// <summary>
		/// 取得某个属性所对应的数据库表名称,也可以在类没有基表的时候得到自身的表名称
		/// 应用场景：一个实体类有很多属性会出自不同的数据库表，这个方法可以取得实体类的指定
		/// 属性对应的表名。同样可以使用GetTableName方法取得的表名是否为空串来判断是否有基表，
		/// 继而决定要不否使用此方法来获得自身的表名称
		/// </summary>
		/// <param name="propertyName">类中的属性</param>
		/// <returns></returns>
		public string GetTableName(string propertyName)
		{
			string name = GetTableName();
			Type t = this.GetType();
			// Only public instance properties declared on the concrete class itself are searched,
			// not those inherited from an intermediate class; every lookup below uses the same
			// filter.
			foreach (PropertyInfo propinfo in t.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly))
			{
				if (propinfo.Name == propertyName)
				{
					ORMapingAttribute att = (ORMapingAttribute)Attribute.GetCustomAttribute(propinfo, typeof(ORMapingAttribute));
					// An empty TableName on the property keeps the class table name, and an
					// unknown propertyName also returns the class table name.
					if (att.TableName != "")
						name = att.TableName;
					break;
				}
			}
			return name;
		}

		/// <summary>
		/// 取得数据库中字段名称对应的属性名称
		/// </summary>
		/// <param name="fieldName">数据表字段名称</param>
		/// <returns></returns>
		public string GetPropertyName(string fieldName)
		{
			string name = fieldName;
			Type t = this.GetType();
			foreach (PropertyInfo propinfo in t.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly))
			{
				// Every declared property must carry the attribute, because each one is read until
				// a match; if none maps to fieldName, the input comes back unchanged, e.g.
				// "dept_name" returns "dept_name".
				ORMapingAttribute att = (ORMapingAttribute)Attribute.GetCustomAttribute(propinfo, typeof(ORMapingAttribute));
				if(att.FieldName == fieldName)
				{
					name = propinfo.Name;
					break;
				}
			}
			return name;
		}

		/// <summary>
		/// 取得实体类中所有属性名称
		/// </summary>
		/// <returns></returns>
		public string[] GetPropertyNames()
		{
			Type t = this.GetType();
			// Names come in the order reflection returns the declared properties.
			PropertyInfo[] properties = t.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly);
			string[] names = new string[properties.Length];
			for (int i = 0; i < properties.Length; i++)
				names[i] = properties[i].Name;

			return names;
		}
		/// <summary>
		/// 取得属性名称对应的数据库字段名称
		/// </summary>
		/// <param name="propertyName">属性名称</param>
		/// <returns></returns>
		public string GetFieldName(string propertyName)
		{
			// An unknown property name is returned unchanged as the field name.
			string name = propertyName;
			Type t = this.GetType();
			foreach (PropertyInfo propinfo in t.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly))
			{
				if (propinfo.Name == propertyName)
				{
					ORMapingAttribute att = (ORMapingAttribute)Attribute.GetCustomAttribute(propinfo, typeof(ORMapingAttribute));
					name = att.FieldName;
					break;
				}
			}
			
			return name;
		}

		/// <summary>
		/// 取得属性对应的数据库表所有字段名称
		/// </summary>
		/// <returns></returns>
		public string[] GetFieldNames()
		{	
			Type t = this.GetType();
			PropertyInfo[] properties = t.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly);
			string[] names = new string[properties.Length];
			for (int i = 0; i < properties.Length; i++)
			{
				// Every declared property must carry the attribute, or att is null here.
				ORMapingAttribute att = (ORMapingAttribute)Attribute.GetCustomAttribute(properties[i], typeof(ORMapingAttribute));
				names[i] = att.FieldName;
			}
			
			return names;
		}
		#endregion		

		#region 属性访问
		/// <summary>
		/// 按照属性名取得属性值
		/// </summary>
		/// <param name="propertyName">属性名称</param>
		/// <returns></returns>
		public object GetPropertyValue(string propertyName)
		{
			object value = null;
			Type t = this.GetType();
			foreach (PropertyInfo info in t.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly))
			{
				if ( info.Name == propertyName)
				{
					// The loop only confirms the name exists before InvokeMember reads it, so null
					// means either an unknown name or a property holding null.
					value = t.InvokeMember(propertyName, BindingFlags.GetProperty|BindingFlags.Public|BindingFlags.Instance, null, this, null);
					break;
				}
			}			
			return value;
		}
		/// <summary>
		/// 取得属性类型
		/// </summary>
		/// <param name="propertyName">属性名称
		/// </param>
		/// <returns></returns>
		public DataTypeEnum GetDataType(string propertyName)
		{
			DataTypeEnum type = DataTypeEnum.Default;
			Type t = this.GetType();
			PropertyInfo[] info = t.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly);
			// Property names are tried first and mapped field names second, so a name matching
			// both resolves by property; Default is returned when neither matches. Converter
			// receives the property type's full name, such as System.Int32.
			for (int i = 0; i < info.Length; i++)
				if ( info[i].Name == propertyName)
				{
					type = Converter.GetDataType(info[i].PropertyType.ToString());
					return type;
				}
			
			for (int i = 0; i < info.Length; i++)
			{
				ORMapingAttribute att = (ORMapingAttribute)Attribute.GetCustomAttribute(info[i], typeof(ORMapingAttribute));
				if (att.FieldName == propertyName)
				{
					type = Converter.GetDataType(info[i].PropertyType.ToString());
					return type;
				}
			}
			return type;
		}
		/// <summary>
		/// 属性是否是用于定义数据表主键
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public bool IsPK(string propertyName)
		{
			// An unknown name gives false here, as it does in IsSelected, IsInserted and IsUpdated
			// below.
			bool isPK = false;
			Type t = this.GetType();
			foreach (PropertyInfo propinfo in t.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly))
			{
				if (propinfo.Name == propertyName)
				{
					ORMapingAttribute att = (ORMapingAttribute)Attribute.GetCustomAttribute(propinfo, typeof(ORMapingAttribute));
					isPK = att.IsPK;
					break;
				}
			}
			return isPK;
		}
		/// <summary>
		/// 属性是否用于做Select操作
		/// </summary>
		/// <param name="propertyName">属性名称</param>
		/// <returns></returns>
		public bool IsSelected(string propertyName)
		{
			bool isSelect = false;
			Type t = this.GetType();
			foreach (PropertyInfo propinfo in t.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly))
			{
				if (propinfo.Name == propertyName)
				{
					ORMapingAttribute att = (ORMapingAttribute)Attribute.GetCustomAttribute(propinfo, typeof(ORMapingAttribute));
					isSelect = att.IsSelected;
					break;
				}
			}
			return isSelect;
		}
		/// <summary>
		/// 属性是否用于做Insert操作
		/// </summary>
		/// <param name="propertyName">属性名称</param>
		/// <returns></returns>
		public bool IsInserted(string propertyName)
		{
			bool isInsert = false;
			Type t = this.GetType();
			foreach (PropertyInfo propinfo in t.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly))
			{
				if (propinfo.Name == propertyName)
				{
					ORMapingAttribute att = (ORMapingAttribute)Attribute.GetCustomAttribute(propinfo, typeof(ORMapingAttribute));
					isInsert = att.IsInserted;
					break;
				}
			}
			return isInsert;
		}
		/// <summary>
		/// 属性是否用于做update操作
		/// </summary>
		/// <param name="propertyName">属性名称</param>
		/// <returns></returns>
		public bool IsUpdated(string propertyName)
		{
			bool isUpdate = false;
			Type t = this.GetType();
			foreach (PropertyInfo propinfo in t.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly))
			{
				if (propinfo.Name == propertyName)
				{
					ORMapingAttribute att = (ORMapingAttribute)Attribute.GetCustomAttribute(propinfo, typeof(ORMapingAttribute));
					isUpdate = att.IsUpdated;
					break;
				}
			}
			return isUpdate;
		}

		#endregion

		#region 转化为DataTable
		/// <summary>
		/// 将实体数据转化为DataTable
		/// </summary>
		/// <returns></returns>
		public System.Data.DataTable ConvertTo()
		{
			DataTable dt = new DataTable();
			DataRow dr = null;
			object value = null;
			Type t = this.GetType();
			PropertyInfo[] info = t.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly);
			// Each declared property becomes one column, named by the property rather than the
			// field, and typed by the property type.
			for (int i = 0; i < info.Length; i++)
				dt.Columns.Add(info[i].Name, info[i].PropertyType);

			dr = dt.NewRow();
			for (int i = 0; i < info.Length; i++)
			{
				value = t.InvokeMember(info[i].Name, BindingFlags.GetProperty|BindingFlags.Public|BindingFlags.Instance, null, this, null);
				// Null values are skipped, so those cells stay DBNull.
				if (value != null)
					dr[i] = value;
			}

			dt.Rows.Add(dr);
			return dt;
		}

		/// <summary>
		/// 将DataTable中的第一行数据按实体属性映射关系解析到实体中
		/// </summary>
		/// <param name="table">DataTable</param>
		public void ConvertFrom(System.Data.DataTable table)
		{
			// Columns are matched by mapped field name; Parse below matches by property name
			// instead.
			ConvertFrom(table, 0, false);
		}

		/// <summary>
		/// 将DataTable中指定行的数据按实体属性映射关系解析到实体中
		/// </summary>
		/// <param name="table">DataTable</param>
		/// <param name="rowIndex">行的索引</param>
		public void ConvertFrom(System.Data.DataTable table, int  rowIndex)
		{
			ConvertFrom(table, rowIndex, false);
		}

		/// <summary>
		/// 按属性名称将DataTable中的第一行数据解析到实体中
		/// </summary>
		/// <param name="table">DataTable</param>
		public void Parse(System.Data.DataTable table)
		{
			ConvertFrom(table, 0, true);
		}

		/// <summary>
		/// 按属性名称将DataTable中指定行的数据解析到实体中
		/// </summary>
		/// <param name="table">DataTable</param>
		/// <param name="rowIndex">行的索引</param>
		public void Parse(System.Data.DataTable table, int rowIndex)
		{
			ConvertFrom(table, rowIndex, true);
		}

		/// <summary>
		/// 解析数据
		/// </summary>
		/// <param name="table">DataTable</param>
		/// <param name="rowIndex">行的索引</param>
		/// <param name="byProperty">是否按属性名称解析</param>
		private void ConvertFrom(System.Data.DataTable table, int rowIndex, bool byProperty)
		{
			// A null or empty table, or a rowIndex at or past the row count, leaves the entity
			// unchanged without error; with 2 rows, rowIndex 2 returns here.
			if ( table == null || table.Rows.Count == 0 || table.Rows.Count <= rowIndex )
				return;

			string name = "";
			object value = null;
			Type t = this.GetType();
			PropertyInfo[] propinfo = t.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly);
			for (int i = 0; i < propinfo.Length; i++)
			{
				// With byProperty false, every declared property must carry the attribute, since
				// its FieldName is read without a null check.
				if (byProperty)
					name = propinfo[i].Name;
				else
				{
					ORMapingAttribute att = (ORMapingAttribute)Attribute.GetCustomAttribute(propinfo[i], typeof(ORMapingAttribute));
					name = att.FieldName;
				}
				// Properties whose column is absent from the table keep their current values.
				if (table.Columns.Contains(name))
				{
					value = table.Rows[rowIndex][name];
					// DBNull becomes null. Object-typed properties take the raw column value, and
					// others are converted, e.g. a Decimal 3.0 read into an Int32 property becomes
					// 3, and into an int? property 3 as well.
					if (value == DBNull.Value)
						value = null;
					else if (propinfo[i].PropertyType != typeof(object))
						value = System.Convert.ChangeType(value, Nullable.GetUnderlyingType(propinfo[i].PropertyType) ?? propinfo[i].PropertyType);
					t.InvokeMember(propinfo[i].Name, BindingFlags.SetProperty|BindingFlags.Public|BindingFlags.Instance, null, this, new object[] { value });
				}
			}
		}
		#endregion
	}
}
