using System;
using PelraRo.Framework.Common.Entities;
namespace PelraRo.Framework.Extension.Privilege
{
	/// <summary>
	/// RolePrivilege - collection of business entity class for the table '角色权限'..
	/// </summary>
	[Serializable]
	public class RolePrivilegeEntities : BaseEntities
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public RolePrivilegeEntities():base()
		{
			// Sets ID to an empty entity of the element type before any item is added.
			this.ID = new RolePrivilegeEntity();
		}
		#endregion
		
		#region Indexers
		/// <summary>
		/// Entity collection indexer
		/// </summary>
		public  RolePrivilegeEntity this[int index]
    	{
        	// Delegates to GetItem and SetItem, so the index rules are those of BaseEntities.
        	get { return this.GetItem(index); }
            set { this.SetItem(value, index); }
    	}
		#endregion

		#region Methods
		/// <summary>
		///  Get entity by the specified index.
		/// </summary>
		public RolePrivilegeEntity GetItem(int index)
		{
			// The cast throws if the slot holds an entity that is not a RolePrivilegeEntity.
			return (RolePrivilegeEntity)this.GetEntity(index);
		}
		/// <summary>
		/// Set entity by the specified index.
		/// </summary>
		public void SetItem(RolePrivilegeEntity entity, int index)
		{
			this.SetEntity(entity, index);
		}
		/// <summary>
		/// Add entity to the end of entity collection.
		/// </summary>
		public void Add(RolePrivilegeEntity entity)
		{
			this.AddEntity(entity);
		}
		/// <summary>
		/// Remove entity of the specified index.
		/// </summary>
		public void Remove(int index)
		{
			this.RemoveEntity(index);
		}
		/// <summary>
		/// Clear all entities of the collection.
		/// </summary>
		public void Clear()
		{
			this.ClearEntity();
		}
		#endregion	

		#region Properties
		/// <summary>
		/// Count of the entity collection.
		/// </summary>
		public int Count
		{
			// Counts through the base class, so it reflects Add, Remove and Clear made through
			// this wrapper.
			get{return this.CountEntity();}
		}
		#endregion
	}
}
