/*
 * Business operations on auth records, each wrapped the same way: a new AuthDAL, the inherited
 * scope transaction begun and handed to it through SyncTrans, a single DAL call, then Commit. On
 * any exception the method rolls back and reports through ErrorHandler.HandleError; if that
 * returns, the method gives back what it had so far. Commit clears the scope's transaction, so
 * repeated calls on one instance each get a new transaction. The exception is an instance joined
 * to an outer transaction with SyncTrans, where only the outer owner commits.
 */
using System;
using PelraRo.Framework.DataAccess;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;

namespace PelraRo.Framework.Extension.Organization
{
	public class AuthBLL:TransactionScope
	{		
		/// <summary>
		/// The probe entity carries only AuthID, and ConvertFrom fills that same object from the
		/// DAL result. If the DAL call throws, the caller gets that id and nothing else.
		/// </summary>
		public AuthEntity GetEntity(string authID)
		{
			AuthDAL dal=new AuthDAL();
			AuthEntity entity=new AuthEntity();
			
			try
			{
				dal.SyncTrans(BeginTransaction());
				
				entity.AuthID=authID;
				
				entity.ConvertFrom(dal.GetEntity(entity));
                Commit();
			}
			catch(Exception ex)
			{
				Rollback();
				ErrorHandler.HandleError(ex);
			}
			
			return entity;
		}
		
		/// <summary>
		/// Counts through a blank AuthEntity and the caller's query; the result stays 0 if the call
		/// throws and HandleError returns.
		/// </summary>
		public int GetEntitiesCount(QueryEntity query)
		{
			int count=0;
			AuthDAL dal=new AuthDAL();
			AuthEntity entity=new AuthEntity();
            try
            {
                dal.SyncTrans(BeginTransaction());
                count = dal.GetEntitiesCount(entity, query);

                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
			
			return count;
		}

		public AuthEntities GetEntities(QueryEntity query)
		{
			AuthDAL dal=new AuthDAL();
			AuthEntity entity=new AuthEntity();
			AuthEntities entities=new AuthEntities();
			
			try
            {
                dal.SyncTrans(BeginTransaction());

                entities.ConvertFrom(dal.GetEntities(entity, query));
                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
            return entities;
		}

        public string Insert(AuthEntity auth)
		{
			AuthDAL dal=new AuthDAL();
            try
            {
                dal.SyncTrans(BeginTransaction());
                // AuthID is always replaced by a fresh GetGuid value before the insert, so any id
                // the caller set is dropped. The returned id may have no row behind it if the
                // insert was rolled back.
                auth.AuthID = dal.GetGuid();

                dal.InsertEntity(auth);
                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
			
			return auth.AuthID;
		}
		
		public void Update(AuthEntity auth)
		{
			AuthDAL dal=new AuthDAL();
            try
            {
                dal.SyncTrans(BeginTransaction());

                dal.UpdateEntity(auth);
                Commit();

            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
		}	
	
		/// <summary>
		/// Sends both the entity and the query to UpdateEntity; the overload above passes the
		/// entity alone.
		/// </summary>
		public void Update(AuthEntity auth,QueryEntity query)
		{
			AuthDAL dal=new AuthDAL();
            try
            {
                dal.SyncTrans(BeginTransaction());

                dal.UpdateEntity(auth, query);
                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
		}
		
		public void Delete(string authID)
		{
			AuthDAL dal=new AuthDAL();
			AuthEntity entity=new AuthEntity();
			try
            {
                dal.SyncTrans(BeginTransaction());

                entity.AuthID = authID;
                dal.DeleteEntity(entity);
                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
		}
		
		public void Delete(QueryEntity query)
		{
			AuthDAL dal=new AuthDAL();
			AuthEntity entity=new AuthEntity();

            try
            {
                dal.SyncTrans(BeginTransaction());

                dal.DeleteEntity(entity, query);
                Commit();
            }
            catch (Exception ex)
            {
                Rollback();
                ErrorHandler.HandleError(ex);
            }
		}
	}
}
