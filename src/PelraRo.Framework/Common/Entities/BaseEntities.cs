/*
 * Serializable list of BaseEntity objects that converts to and from a DataTable by reflection. The
 * instance is its own enumerator, with Current and MoveNext sharing one position field. ConvertTo
 * builds columns from the public properties of the first entity and adds one row per entity.
 * ConvertFrom creates entities of the same runtime type as the ID prototype, matching table
 * columns either to property names or to field names taken from ORMapingAttribute.
 */
using System;
using System.Data;
using System.Collections;
using System.Reflection;
using PelraRo.Framework.Common.Entity;



namespace PelraRo.Framework.Common.Entities
{
    /// <summary>
    /// BaseEntities的集合类.
    /// 可以被初始化,也可以转换为DataTable.
    /// </summary>
    [Serializable]
    public class BaseEntities :  IEnumerable, IEnumerator
    {

        /// <summary>
        /// Prototype whose runtime type ConvertFrom instantiates for every row; it has to be set
        /// before a non-empty table is converted.
        /// </summary>
        private  BaseEntity m_entityID;
        /// <summary>
        /// Enumeration index, where -1 means before the first entity.
        /// </summary>
        private  int m_position;
        private  ArrayList m_values;   		


        /// <summary>Construct a new Entities</summary>
        public BaseEntities()
        {
            m_entityID = null;
            m_position = -1;
            m_values = new ArrayList();

        }

        protected BaseEntity ID
        {
            get { return m_entityID; }
            set { m_entityID = value; }
        }

        protected BaseEntity GetEntity(int index)
        {//by user

            return (BaseEntity)m_values[index];
        }

        protected void SetEntity(BaseEntity entity, int index)
        {//by user			
            m_values[index] = entity;
        }


        protected void AddEntity(BaseEntity entity)
        {//by user	
            // Null entities are ignored, so the count does not grow.
            if (entity != null)
                m_values.Add(entity);
        }

        protected void RemoveEntity(int index)
        {
            m_values.RemoveAt(index);
        }

        protected void ClearEntity()
        {
            m_values.Clear();
        }



        protected int CountEntity()
        {
            return m_values.Count;
        }
        /// <summary>
        /// Returns this object, reset to the start, so only one enumeration can run at a time.
        /// </summary>
        public IEnumerator GetEnumerator()
        {			
            Reset();
            return this;
        }

        public void Reset()
        {
            m_position = -1;
        }
        /// <summary>
        /// Before the first MoveNext the position is -1, and the ArrayList index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Object Current
        {		
            get { return GetEntity(m_position); }
        }

        public bool MoveNext()  
        {
            // The position advances only while another entity follows, e.g. with three entities it
            // moves from -1 to 0, 1 and 2, then returns false and stays at 2.
            if ( m_position < CountEntity() - 1 ) {
                m_position ++ ;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 把集合转换为DataTable
        /// </summary>
        /// <returns>返回集合对应的DataTable</returns>
        public DataTable ConvertTo()
        {			
            DataTable dt = new DataTable();
            DataRow tmpRow;
            object obj = null;

            for(int n=0;n<this.CountEntity();n++)
            {
                Type dataType=GetEntity(n).GetType();
                PropertyInfo [] pi = dataType.GetProperties();

                // Columns come from the first entity only, and every later entity is read by the
                // same property positions, so all entities are expected to share one type; an
                // empty collection returns a table with no columns.
                if(n==0)
                {
                    dt = new DataTable();

                    for(int j=0;j<pi.Length;j++)
                    {
                        // Nullable property types are unwrapped because a DataColumn cannot take a
                        // Nullable<T> type, e.g. int? gives an int column.
                        Type columnType = Nullable.GetUnderlyingType(pi[j].PropertyType) ?? pi[j].PropertyType;
                        dt.Columns.Add(pi[j].Name, columnType);
                    }
                }
                tmpRow = dt.NewRow();
                for(int j=0;j<pi.Length;j++)
                {
                    obj = dataType.InvokeMember(pi[j].Name, BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, GetEntity(n), null);
                    // A null property value leaves the cell at its default of DBNull.
                    if (obj != null)
                    {
                        tmpRow[j] = obj;
                    }
                }
                dt.Rows.Add(tmpRow);
            }
            return dt;
        }

        /// <summary>
        /// 根据Object属性所绑定的字段名称把DataTable转化为BaseEntities<br></br>
        /// 要求DataTable的字段名称必须要有一个和Object属性所绑定字段名称相同
        /// </summary>
        /// <param name="table">需转换的DataTable</param>
        public void ConvertFrom(DataTable table)
        {
            ConvertFrom(table, false);
        }


        /// <summary>
        /// 根据Object属性对象名称把DataTable转化为BaseEntities<br></br>
        /// 要求DataTable的字段名称必须要有一个和Object属性名称相同.注意:该方法仅用于此情况,一般情况应使用ConvertFrom方法,根据Object属性所绑定的字段名称把DataTable转化为BaseEntities
        /// </summary>
        /// <param name="table">需转换的DataTable</param>	
        public void Parse(DataTable table)
        {
            ConvertFrom(table, true);
        }


        /// <summary>
        /// 根据Object属性所绑定的字段名称或对象名称把DataTable转化为BaseEntities
        /// </summary>
        /// <param name="table">需转换的DataTable</param>
        /// <param name="byProperty">‘true’根据对象名称转化,'false'根据绑定字段名称转化</param>
        private void ConvertFrom(DataTable table, bool byProperty)
        {
            // A null or empty table returns before the list is cleared, so the existing entities
            // stay.
            if (table == null || table.Rows.Count <= 0)
                return;

            Type dataType;
            string fieldName = "";	
            BaseEntity entity;
            PropertyInfo[] pi;
            ORMapingAttribute orMaping;
            object obj = null;

            this.ClearEntity();

            for (int i = 0; i < table.Rows.Count; i++)
            {
                // The new entity is added before its properties are set; because the list was
                // cleared, GetEntity(i) returns this same object.
                entity = (BaseEntity)Activator.CreateInstance(this.ID.GetType());

                this.AddEntity(entity);

                dataType=entity.GetType();

                // DeclaredOnly limits mapping to properties declared on the concrete entity type,
                // so inherited properties are left unset.
                pi = dataType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

                for (int j = 0; j < pi.Length; j++)
                {
                    if (byProperty == true)
                        fieldName = pi[j].Name;
                    else
                    {
                        // In field-name mode each declared public property must carry
                        // ORMapingAttribute, because its FieldName is read directly.
                        orMaping = (ORMapingAttribute)Attribute.GetCustomAttribute(pi[j], typeof(ORMapingAttribute));
                        fieldName = orMaping.FieldName;
                    }

                    // Properties with no matching column keep the values the entity constructor
                    // gave them.
                    if (table.Columns.Contains(fieldName))
                    {
                        obj = table.Rows[i][fieldName];

                        // DBNull becomes null, and other values are converted to the property
                        // type, e.g. a decimal 5 for an int? property becomes int 5.
                        if (obj == DBNull.Value) 
                            obj = null;
                        else
                        {
                            //如果序列化发生过，序列化后PropertyType为Object,那么通过反射赋值时会出错，故修改
                            // A Nullable<T> property takes a value converted to T.
                            if (pi[j].PropertyType != typeof(object)) 
                                obj = Convert.ChangeType(obj, Nullable.GetUnderlyingType(pi[j].PropertyType) ?? pi[j].PropertyType);
                        }						

                        dataType.InvokeMember(pi[j].Name, BindingFlags.SetProperty | BindingFlags.Public | BindingFlags.Instance, null, this.GetEntity(i), new object[] { obj });
                    }
                }
            }
        }




    }
}
