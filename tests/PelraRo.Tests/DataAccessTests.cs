/*
 * Tests the business classes of the Extension namespaces (menus, menu items, organs, departments,
 * users, visit logs, auth keys and role-department links) against the database, each test giving
 * its rows fresh random names and deleting most of what it made. Queries are built through
 * QueryEntity.BuildQueryWhere with property names, or with the list queries' own aliased columns,
 * and some tests add order, grouping, paging or brackets to them. The transaction tests check that
 * a failing step or a shared rollback leaves no rows behind.
 */
using System;
using System.Data;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.DataAccess;
using PelraRo.Framework.Extension.Menu;
using PelraRo.Framework.Extension.Organization;
using Xunit;

namespace PelraRo.Tests
{
	/// <summary>
	/// The Extension BLLs through the Access DAL base, against the database stand-in (stubs/db).
	/// </summary>
	public class DataAccessTests
	{
		public DataAccessTests()
		{
			// xUnit builds a new instance of the class for each test, so TestSettings.Restore runs
			// before every test.
			TestSettings.Restore();
		}

		private static string NewName()
		{
			// Gives "t" plus the first 10 hex digits of a new GUID, 11 characters in all; tests
			// name or prefix their rows with it, so queries on it rarely find rows from other
			// tests or runs.
			return "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
		}

		private static QueryEntity Where(string field, CompareTypeEnum compare, object value)
		{
			// One condition on a new QueryEntity; callers may add more conditions, order or paging
			// to the returned object.
			QueryEntity query = new QueryEntity();
			query.BuildQueryWhere(field, compare, value);
			return query;
		}

		private static string AddOrgan(string name, string desc)
		{
			OrganEntity organ = new OrganEntity();
			organ.OrganName = name;
			organ.OrganDesc = desc;
			// Returns the ID that Insert hands back, which the tests use to read, link and delete
			// the organ.
			return new OrganBLL().Insert(organ);
		}

		private static string AddDept(string name, string organID, string parentID)
		{
			DeptEntity dept = new DeptEntity();
			dept.DeptName = name;
			dept.OrganID = organID;
			dept.ParentID = parentID;
			// An empty parentID is passed on as it is; the tests use it for a top-level
			// department.
			return new DeptBLL().Insert(dept);
		}

		private static string AddUser(string name, string deptID)
		{
			UserEntity user = new UserEntity();
			user.UserName = name;
			user.LoginName = name + "L";
			user.LoginPassword = "pw";
			// Unlike the other BLLs' Insert, this one also takes the department ID, which it links
			// the user to.
			return new UserBLL().Insert(user, deptID);
		}

		[Fact]
		public void MenuBll_CrudAndGetMenusOrdered()
		{
			string prefix = NewName();
			MenuBLL bll = new MenuBLL();
			// The menus are inserted in reverse of their MenuOrder, so the check below shows
			// GetMenus sorts by MenuOrder and not by insertion.
			MenuEntity second = new MenuEntity();
			second.MenuText = prefix + "b";
			second.MenuOrder = 2;
			string secondID = bll.Insert(second);
			MenuEntity first = new MenuEntity();
			first.MenuText = prefix + "a";
			first.MenuOrder = 1;
			string firstID = new MenuBLL().Insert(first);

			MenuEntities menus = new MenuBLL().GetMenus();
			int firstAt = -1, secondAt = -1;
			// GetMenus returns every menu, other tests' included, so only the relative positions
			// of these two are compared.
			for (int i = 0; i < menus.Count; i++)
			{
				if (menus[i].MenuID == firstID) firstAt = i;
				if (menus[i].MenuID == secondID) secondAt = i;
			}
			Assert.True(firstAt >= 0 && firstAt < secondAt);

			QueryEntity query = Where("MenuText", CompareTypeEnum.Like, prefix);
			// The prefix is new, so the Like query finds just the two menus inserted above.
			Assert.Equal(2, new MenuBLL().GetEntitiesCount(query));
			Assert.Equal(2, new MenuBLL().GetEntities(query).Count);

			MenuEntity read = new MenuBLL().GetEntity(firstID);
			read.MenuUrl = "x.aspx";
			new MenuBLL().Update(read);
			Assert.Equal("x.aspx", new MenuBLL().GetEntity(firstID).MenuUrl);

			new MenuBLL().Delete(firstID);
			// GetEntity on a deleted ID still returns an entity, with empty fields; a null field
			// shows the row is gone.
			Assert.Null(new MenuBLL().GetEntity(firstID).MenuText);
			// Deleting by query removes the second menu, the only one left with the prefix.
			new MenuBLL().Delete(query);
			Assert.Equal(0, new MenuBLL().GetEntitiesCount(query));
		}

		[Fact]
		public void MenuItemBll_GetMenuItemsBringsTheMenuTextThroughItsRelation()
		{
			MenuEntity menu = new MenuEntity();
			menu.MenuText = NewName();
			string menuID = new MenuBLL().Insert(menu);
			// Inserted with order 2 and then 1; item1 coming first below shows GetMenuItems sorts
			// by MenuItemOrder.
			foreach (int order in new int[] { 2, 1 })
			{
				MenuItemEntity item = new MenuItemEntity();
				item.MenuID = menuID;
				item.MenuItemText = "item" + order;
				item.MenuItemOrder = order;
				new MenuItemBLL().Insert(item);
			}

			MenuItemEntities items = new MenuItemBLL().GetMenuItems(menuID);
			Assert.Equal(2, items.Count);
			Assert.Equal("item1", items[0].MenuItemText);
			// MenuText is never set on the items; it is read from the menu row through the
			// relation.
			Assert.Equal(menu.MenuText, items[1].MenuText);

			MenuItemEntity read = new MenuItemBLL().GetEntity(items[0].MenuItemID);
			Assert.Equal(menu.MenuText, read.MenuText);
			read.MenuItemText = "renamed";
			new MenuItemBLL().Update(read);
			QueryEntity query = Where("MenuID", CompareTypeEnum.Equal, menuID);
			Assert.Equal("renamed", new MenuItemBLL().GetEntity(read.MenuItemID).MenuItemText);
			new MenuItemBLL().Delete(read.MenuItemID);
			// Of the two items one is left after deleting by ID; the Delete by query then removes
			// it.
			Assert.Equal(1, new MenuItemBLL().GetEntitiesCount(query));
			new MenuItemBLL().Delete(query);
			Assert.Equal(0, new MenuItemBLL().GetEntities(query).Count);
			new MenuBLL().Delete(menuID);
		}

		[Fact]
		public void OrganBll_NamesAreUnique()
		{
			string name = NewName();
			string id = AddOrgan(name, "d");
			// A second organ with the same name is refused with a business error, and the count
			// shows nothing was written.
			Error err = Assert.Throws<Error>(() => AddOrgan(name, "again"));
			Assert.Equal(ErrorTypeEnum.BusinessError, err.ErrorType);
			Assert.Equal(1, new OrganBLL().GetEntitiesCount(Where("OrganName", CompareTypeEnum.Equal, name)));

			string otherID = AddOrgan(NewName(), "d");
			OrganEntity other = new OrganBLL().GetEntity(otherID);
			other.OrganName = name;
			// Renaming another organ to a taken name is refused as well, while the update below,
			// which keeps the organ's own name, goes through.
			Assert.Throws<Error>(() => new OrganBLL().Update(other));

			OrganEntity organ = new OrganBLL().GetEntity(id);
			organ.OrganDesc = "changed";
			new OrganBLL().Update(organ);
			Assert.Equal("changed", new OrganBLL().GetEntity(id).OrganDesc);
			new OrganBLL().Delete(id);
			new OrganBLL().Delete(otherID);
			Assert.Null(new OrganBLL().GetEntity(id).OrganName);
		}

		[Fact]
		public void DeptBll_GetDeptAndGetDeptsBringOrganAndParentNamesPageByPage()
		{
			string organName = NewName();
			string organID = AddOrgan(organName, "");
			string prefix = NewName();
			string parentID = AddDept(prefix + "parent", organID, "");
			// The parent has an empty parent ID; the child points at it.
			string childID = AddDept(prefix + "child", organID, parentID);

			DeptEntity child = new DeptBLL().GetDept(childID);
			Assert.Equal(prefix + "parent", child.ParentName);
			Assert.Equal(organName, child.OrganName);

			// The list pages name their own query's column, as UserSetup does.
			QueryEntity query = new QueryEntity(1, 1);
			query.BuildQueryWhere("p.dept_name", CompareTypeEnum.Like, prefix);
			Assert.Equal(2, new DeptBLL().GetDeptsCount(query));
			DeptEntities page = new DeptBLL().GetDepts(query);
			// Both page values are 1: the count still finds both departments with the prefix (2),
			// but GetDepts returns one row, and page 2 returns the other.
			Assert.Equal(1, page.Count);
			query.PageIndex = 2;
			Assert.NotEqual(page[0].DeptID, new DeptBLL().GetDepts(query)[0].DeptID);

			// A prefix names the joined table of a column: c is the parent, p the department.
			string child2ID = AddDept(prefix + "child2", organID, parentID);
			QueryEntity byParent = new QueryEntity();
			byParent.BuildQueryWhere("dept_name", CompareTypeEnum.Equal, prefix + "parent", "c");
			byParent.BuildQueryGroup("dept_id", "c");
			// Both children have the parent as c; grouping on c.dept_id folds them into one group,
			// so the count is 1 rather than 2.
			Assert.Equal(1, new DeptBLL().GetDeptsCount(byParent));
			QueryEntity byParentName = new QueryEntity();
			byParentName.BuildQueryWhere("dept_name", CompareTypeEnum.Like, prefix, "p");
			// The parent's own parent name is NULL, which MariaDB sorts first.
			byParentName.BuildQueryOrder("dept_name", OrderTypeEnum.Asc, "c");
			// All three departments match the p prefix; only the parent has no parent of its own,
			// so ascending by c.dept_name puts it first.
			Assert.Equal(prefix + "parent", new DeptBLL().GetDepts(byParentName)[0].DeptName);
			new DeptBLL().Delete(child2ID);

			DeptEntity read = new DeptBLL().GetEntity(childID);
			read.DeptDesc = "desc";
			new DeptBLL().Update(read);
			Assert.Equal("desc", new DeptBLL().GetEntity(childID).DeptDesc);
			new DeptBLL().Delete(childID);
			// Deleting the parent through a query on DeptID removes the last department with the
			// prefix, so the count below is 0.
			new DeptBLL().Delete(Where("DeptID", CompareTypeEnum.Equal, parentID));
			Assert.Equal(0, new DeptBLL().GetEntitiesCount(Where("DeptName", CompareTypeEnum.Like, prefix)));
			new OrganBLL().Delete(organID);
		}

		[Fact]
		public void UserBll_InsertLinksTheDeptInOneTransactionAndKeepsNamesUnique()
		{
			string deptName = NewName();
			string deptID = AddDept(deptName, AddOrgan(NewName(), ""), "");
			string name = NewName();
			UserBLL bll = new UserBLL();
			UserEntity added = new UserEntity();
			added.UserName = name;
			added.LoginName = name + "L";
			added.LoginPassword = "pw";
			string userID = bll.Insert(added, deptID);

			// A query made without paging, as UserModify makes it, reads the user.
			QueryEntity byID = Where("u.user_id", CompareTypeEnum.Equal, userID);
			DataTable users = new UserBLL().GetUsers(byID);
			Assert.Equal(1, users.Rows.Count);
			// DeptName comes from the department the Insert linked the user to.
			Assert.Equal(deptName, users.Rows[0]["DeptName"]);
			Assert.Equal(1, new UserBLL().GetUsersCount(byID));

			Error err = Assert.Throws<Error>(() => AddUser(name, deptID));
			Assert.Equal(ErrorTypeEnum.BusinessError, err.ErrorType);
			UserEntity sameLogin = new UserEntity();
			sameLogin.UserName = NewName();
			sameLogin.LoginName = name + "L";
			// A new user name with a login name already in use is refused too.
			Assert.Throws<Error>(() => new UserBLL().Insert(sameLogin, deptID));

			// A failing dept link (no dept key) rolls the user back too, also on a BLL that has
			// committed a call before.
			UserEntity orphanUser = new UserEntity();
			// UserName and LoginName both get the same fresh name, which orphan keeps for the
			// count below.
			string orphan = orphanUser.UserName = orphanUser.LoginName = NewName();
			err = Assert.Throws<Error>(() => bll.Insert(orphanUser, null));
			Assert.Equal(ErrorTypeEnum.TechError, err.ErrorType);
			// bll is the same instance whose first Insert committed; the null department makes the
			// link fail with a technical error, and the count of 0 shows the user row written
			// before it was rolled back.
			Assert.Equal(0, new UserBLL().GetEntitiesCount(Where("UserName", CompareTypeEnum.Equal, orphan)));

			UserEntity user = new UserBLL().GetEntity(userID);
			user.LoginPassword = "new";
			new UserBLL().Update(user);
			Assert.Equal("new", new UserBLL().GetEntity(userID).LoginPassword);
			// The user's department links are deleted first, then the user.
			new DeptUserBLL().Delete(Where("UserID", CompareTypeEnum.Equal, userID));
			new UserBLL().Delete(userID);
			Assert.Equal(0, new UserBLL().GetEntities(Where("UserID", CompareTypeEnum.Equal, userID)).Count);
		}

		[Fact]
		public void VisitLogAuthAndRoleDept_RelationJoinKeyColumnAndUpdateByQuery()
		{
			// VisitLog reads the user's name through its RelationName join.
			string name = NewName();
			VisitLogEntity log = new VisitLogEntity();
			// The department ID is a fresh random string that names no department; only the user
			// is needed here.
			log.UserID = AddUser(name, NewName());
			// UserName is never set on the log; GetEntity reads it from the user row through the
			// join.
			Assert.Equal(name, new VisitLogBLL().GetEntity(new VisitLogBLL().Insert(log)).UserName);

			// The column named key needs quoting.
			AuthEntity auth = new AuthEntity();
			auth.Key = NewName();
			new AuthBLL().Insert(auth);
			// The query on Key goes through, and its count of 1 finds the one row inserted with
			// the new key.
			Assert.Equal(1, new AuthBLL().GetEntitiesCount(Where("Key", CompareTypeEnum.Equal, auth.Key)));

			// Update(entity, query) sets the key columns of the rows the query finds.
			RoleDeptEntity roleDept = new RoleDeptEntity();
			roleDept.RoleID = NewName();
			roleDept.DeptID = "before";
			new RoleDeptBLL().Insert(roleDept);
			QueryEntity byRole = Where("RoleID", CompareTypeEnum.Equal, roleDept.RoleID);
			roleDept.DeptID = "moved";
			// byRole still holds the RoleID; the update moves DeptID, a key column, from "before"
			// to "moved" on the row it finds.
			new RoleDeptBLL().Update(roleDept, byRole);
			Assert.Equal("moved", new RoleDeptBLL().GetEntities(byRole)[0].DeptID);
		}

		[Fact]
		public void SharedTransaction_IsCommittedOrRolledBackWholeThroughSyncTrans()
		{
			// Rollback first, then commit, each pass with its own new names.
			foreach (bool commit in new bool[] { false, true })
			{
				string organName = NewName();
				Transaction tran = new Transaction();
				ITransaction trans = tran.BeginTransaction();
				OrganBLL organs = new OrganBLL();
				// Both BLLs join the same transaction through SyncTrans; the department is
				// inserted with the organ ID from an insert not yet committed.
				organs.SyncTrans(trans);
				OrganEntity organ = new OrganEntity();
				organ.OrganName = organName;
				string organID = organs.Insert(organ);
				DeptBLL depts = new DeptBLL();
				depts.SyncTrans(trans);
				DeptEntity dept = new DeptEntity();
				dept.DeptName = organName;
				dept.OrganID = organID;
				depts.Insert(dept);
				if (commit)
					tran.Commit();
				else
					tran.Rollback();
				// A rollback must remove both rows and a commit keep both: 0 or 1 for each table.
				int expected = commit ? 1 : 0;
				Assert.Equal(expected, new OrganBLL().GetEntitiesCount(Where("OrganName", CompareTypeEnum.Equal, organName)));
				Assert.Equal(expected, new DeptBLL().GetEntitiesCount(Where("DeptName", CompareTypeEnum.Equal, organName)));
			}
		}

		[Fact]
		public void QueryBuilder_EveryCompareTypeOrBracketsOrderAndPaging()
		{
			string prefix = NewName();
			AddOrgan(prefix + "x", "x");
			AddOrgan(prefix + "y", "x");
			// Three organs: x and y with description "x", z with null, which the Empty check
			// counts on.
			AddOrgan(prefix + "z", null);

			// Each count starts from the prefix condition and adds one more, so only the three
			// organs above are seen; Empty is tested on OrganDesc, since every name is set.
			Func<CompareTypeEnum, object, int> count = (compare, value) =>
			{
				QueryEntity query = Where("OrganName", CompareTypeEnum.Like, prefix);
				query.BuildQueryWhere(compare == CompareTypeEnum.Empty ? "OrganDesc" : "OrganName", compare, value);
				return new OrganBLL().GetEntitiesCount(query);
			};
			// With names prefix+x, +y and +z: Equal y gives y (1), NotEqual x and z (2), MoreThan
			// z (1), MoreThanEqual y and z (2), LessThan x (1), LessThanEqual x and y (2).
			Assert.Equal(1, count(CompareTypeEnum.Equal, prefix + "y"));
			Assert.Equal(2, count(CompareTypeEnum.NotEqual, prefix + "y"));
			Assert.Equal(1, count(CompareTypeEnum.MoreThan, prefix + "y"));
			Assert.Equal(2, count(CompareTypeEnum.MoreThanEqual, prefix + "y"));
			Assert.Equal(1, count(CompareTypeEnum.LessThan, prefix + "y"));
			Assert.Equal(2, count(CompareTypeEnum.LessThanEqual, prefix + "y"));
			// Like "z" matches only prefix+z; In takes a comma-separated string here and NotIn an
			// array, which with x left out keeps y and z.
			Assert.Equal(1, count(CompareTypeEnum.Like, "z"));
			Assert.Equal(2, count(CompareTypeEnum.In, prefix + "x," + prefix + "z"));
			Assert.Equal(2, count(CompareTypeEnum.NotIn, new string[] { prefix + "x" }));
			// Only z has a null OrganDesc, so Empty counts 1.
			Assert.Equal(1, count(CompareTypeEnum.Empty, null));

			// prefix AND (x OR z): without the brackets the OR would take x alone.
			QueryEntity either = Where("OrganName", CompareTypeEnum.Like, prefix);
			either.BuildQueryWhere("OrganName", CompareTypeEnum.Equal, prefix + "x");
			either.BuildQueryWhere("OrganName", CompareTypeEnum.Equal, prefix + "z", LogicTypeEnum.Or);
			// Entry 0 is the prefix condition; brackets around entries 1 and 2 give prefix AND (x
			// OR z).
			either.WhereEntities[1].BracketType = BracketTypeEnum.LeftBracket;
			either.WhereEntities[2].BracketType = BracketTypeEnum.RightBracket;
			either.BuildQueryOrder("OrganName", OrderTypeEnum.Des);
			OrganEntities found = new OrganBLL().GetEntities(either);
			Assert.Equal(2, found.Count);
			// Descending by name puts z before x.
			Assert.Equal(prefix + "z", found[0].OrganName);

			QueryEntity paged = Where("OrganName", CompareTypeEnum.Like, prefix);
			paged.BuildQueryOrder("OrganName", OrderTypeEnum.Asc);
			paged.PageIndex = 2;
			paged.PageSize = 1;
			// Ascending gives x, y, z; with one row per page, page 2 is y.
			Assert.Equal(prefix + "y", new OrganBLL().GetEntities(paged)[0].OrganName);

			// Deletes the three organs through the prefix query; the count of 0 checks that the
			// delete took them all.
			new OrganBLL().Delete(Where("OrganName", CompareTypeEnum.Like, prefix));
			Assert.Equal(0, new OrganBLL().GetEntitiesCount(Where("OrganName", CompareTypeEnum.Like, prefix)));
		}
	}
}
