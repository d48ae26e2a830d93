/*
 * Runs organ reads and writes through OrganDAL, each public method inside its own transaction from
 * the TransactionScope base. The DAL gets the transaction, performs one operation, and Commit
 * follows, while any exception leads to Rollback and then ErrorHandler.HandleError. Insert and
 * both Update overloads first call IsExisted so that no two organs share a name. Insert also takes
 * a new OrganID from the DAL's GetGuid before writing.
 */
using System;
using System.Data;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.DataAccess;

namespace PelraRo.Framework.Extension.Organization
{
	public class OrganBLL :TransactionScope
	{
		public OrganEntity GetEntity(string organID)
		{
			OrganDAL dal = new OrganDAL();
			OrganEntity organ = new OrganEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				// OrganID is set on the entity before GetEntity is called. ConvertFrom then copies
				// the result into that same object, which is returned.
				organ.OrganID = organID;
				organ.ConvertFrom(dal.GetEntity(organ));
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return organ;
		}

		public int GetEntitiesCount (QueryEntity query)
		{
			int count = 0;
			OrganDAL dal = new OrganDAL();
			OrganEntity organ = new OrganEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				count = dal.GetEntitiesCount(organ, query);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return count;
		}

		public OrganEntities GetEntities(QueryEntity query)
		{
			OrganDAL dal = new OrganDAL();
			OrganEntity organ = new OrganEntity();
			OrganEntities organs = new  OrganEntities();
			try
			{
				dal.SyncTrans(BeginTransaction());
				organs.ConvertFrom(dal.GetEntities(organ, query));
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
			return organs;
		}



        public string Insert(OrganEntity organ)
		{
			OrganDAL dal = new OrganDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
                // Passing "-1" means no existing row is excluded, so any stored organ with this
                // name is a clash. For example, with "HQ" stored under ID "a1", inserting another
                // "HQ" finds that "a1" != "-1" and takes the error branch.
                if (this.IsExisted("-1", organ.OrganName))
                {
                    ErrorHandler.ThrowBusinessError("组织名称：" + organ.OrganName + " 已存在！");
                }
                else
                {
                    // The key is fetched only after the name check passes, and it replaces any
                    // OrganID the caller set.
                    organ.OrganID = dal.GetGuid();
                    dal.InsertEntity(organ);
                }
                Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
            // On success this is the value from GetGuid. On the duplicate branch it is whatever
            // OrganID the caller's object already held.
            return organ.OrganID;
		}


		public void Update(OrganEntity organ)
		{
			OrganDAL dal = new OrganDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
                // The organ's own ID is excluded, so keeping its current name is allowed. Updating
                // "a1", still named "HQ", finds only row "a1" and passes, while renaming "b2" to
                // "HQ" finds "a1" and takes the error branch.
                if (IsExisted(organ.OrganID, organ.OrganName))
                {
                    ErrorHandler.ThrowBusinessError("组织名称：" + organ.OrganName + " 已存在！");
                }
                else
                {
                    dal.UpdateEntity(organ);
                }
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}

		public void Update(OrganEntity organ,QueryEntity query)
		{
			OrganDAL dal = new OrganDAL();
			try
			{
				dal.SyncTrans(BeginTransaction());
                if (IsExisted(organ.OrganID, organ.OrganName))
                {
                    ErrorHandler.ThrowBusinessError("组织名称：" + organ.OrganName + " 已存在！");
                }
                else
                {
                    dal.UpdateEntity(organ, query);
                }
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}


		public void Delete(string organID)
		{
			OrganDAL dal = new OrganDAL();
			OrganEntity organ = new OrganEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				organ.OrganID = organID;
				dal.DeleteEntity(organ);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}

		public void Delete(QueryEntity query)
		{
			OrganDAL dal = new OrganDAL();
			OrganEntity organ = new OrganEntity();
			try
			{
				dal.SyncTrans(BeginTransaction());
				dal.DeleteEntity(organ, query);
				Commit();
			}
			catch (Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError (ex);
			}
		}


        /// <summary>
        /// 组织名称不能重复
        /// </summary>
        private bool IsExisted(string orgID, string orgName)
        {
            // Loads the organs whose OrganName equals orgName and returns true at the first one
            // whose OrganID differs from orgID. An empty result returns false.
            bool flag = false;
            OrganDAL dal = new OrganDAL();
            QueryEntity query = new QueryEntity();
            query.BuildQueryWhere("OrganName", CompareTypeEnum.Equal, orgName);
            OrganEntity organ = new OrganEntity();
            OrganEntities organs = new OrganEntities();
            organs.ConvertFrom(dal.GetEntities(organ, query));
            foreach (OrganEntity org in organs)
            {
                // Rechecks the name with C#'s exact, case-sensitive string equality, on top of the
                // query's filter.
                if (org.OrganName == orgName && org.OrganID != orgID)
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
    }
}
