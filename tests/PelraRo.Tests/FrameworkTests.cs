/*
 * Tests the framework's error handler, its mapping between entities and DataTables, and its
 * transaction and monitor interception, using the shared database and this process's appSettings.
 * OrganWriter, CountedEntity, MonitoredService and LogProbe are fixtures that the tests build and
 * call. Each test's constructor first calls TestSettings.Restore, so appSettings hold the test
 * values even after a page has run in this process.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using PelraRo.Framework.Aop.Attributes;
using PelraRo.Framework.Aop.Properties;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.Extension.Organization;
using Xunit;

namespace PelraRo.Tests
{
	/// <summary>
	/// A service object whose [Transaction] method works through the context's DB util.
	/// </summary>
	[TransactionAop]
	public class OrganWriter : ContextBoundObject
	{
		[Transaction]
		public void Add(string name, bool fail)
		{
			// The property is looked up on the current context, which belongs to the intercepted
			// object only while an intercepted call runs. Its DB util is the connection that the
			// test below expects to be committed on return and rolled back on throw.
			TransactionAopProperty tap = (TransactionAopProperty)Thread.CurrentContext.GetProperty(TransactionAopProperty.TRANSACTION_AOP_NAME);
			ParameterEntities parameters = new ParameterEntities();
			parameters.Add(new ParameterEntity(":id", Guid.NewGuid().ToString()));
			parameters.Add(new ParameterEntity(":name", name));
			tap.GetDBUtil().ExecuteNonQuery("INSERT INTO t_system_organ (organ_id, organ_name) VALUES (:id, :name)", ref parameters);
			// The throw comes after the insert, so the rolled-back name can only be found later if
			// the insert was kept.
			if (fail)
				throw new InvalidOperationException("after the insert");
		}

		/// <summary>An overload without [Transaction]: it shares Add's advice entry.</summary>
		public string Add(string name)
		{
			return name;
		}
	}

	/// <summary>An entity with an optional number.</summary>
	[ORMaping(TableName = "t_counted")]
	public class CountedEntity : BaseEntity
	{
		[ORMaping(FieldName = "amount", IsPK = false, IsSelected = true, IsInserted = true, IsUpdated = true)]
		public int? Amount { get; set; }
	}

	public class CountedEntities : BaseEntities
	{
		public CountedEntities()
		{
			ID = new CountedEntity();
		}
	}

	[MonitorAop]
	public class MonitoredService : ContextBoundObject
	{
		[Monitor]
		public string Work()
		{
			return "done";
		}
	}

	/// <summary>
	/// Handles an error in an application domain of its own, so that it reads its own settings.
	/// </summary>
	public class LogProbe : MarshalByRefObject
	{
		public bool Logs(string logFile)
		{
			try
			{
				FrameworkTests.Handle(new InvalidOperationException("disk gone"));
			}
			catch (Error)
			{
			}
			// Handle always ends in an Error, as the first test shows. Catching it lets the probe
			// go on to report whether the log file was written.
			return File.Exists(logFile);
		}
	}

	public class FrameworkTests
	{
		public FrameworkTests()
		{
			TestSettings.Restore();
		}

		internal static void Handle(Exception ex)
		{
			try
			{
				// Throwing and catching gives HandleError an exception with a stack trace, as it
				// would get from a real catch block.
				throw ex;
			}
			catch (Exception thrown)
			{
				ErrorHandler.HandleError(thrown);
			}
		}

		[Fact]
		public void ErrorHandler_LogsTechnicalErrorsButNotBusinessErrors()
		{
			// The test settings turn LogEnabled on and name this LogFile.
			string logFile = "/tmp/pelraro-test-log.txt";
			// Clearing the file first means the log read below holds only this run's entries;
			// File.Delete does nothing when the file is absent.
			File.Delete(logFile);
			Error err = Assert.Throws<Error>(() => Handle(new InvalidOperationException("disk gone")));
			Assert.Equal(ErrorTypeEnum.TechError, err.ErrorType);
			Assert.IsType<InvalidOperationException>(err.InnerException);
			Assert.Contains(err.ErrorID, File.ReadAllText(logFile));

			Error business = new Error("name taken");
			business.ErrorType = ErrorTypeEnum.BusinessError;
			// The length taken before the business error lets the check after it prove that
			// nothing was appended.
			long length = new FileInfo(logFile).Length;
			err = Assert.Throws<Error>(() => Handle(business));
			Assert.Equal(ErrorTypeEnum.BusinessError, err.ErrorType);
			Assert.Equal("name taken", err.Message);
			// HandleError throws a new Error even when given one, keeping its message and type.
			Assert.NotSame(business, err);
			Assert.Equal(length, new FileInfo(logFile).Length);

			// With LogEnabled other than TRUE nothing is written.
			AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
			// A new domain reads its own configuration file, so this temporary copy with FALSE
			// affects only the probe and leaves this process's settings untouched.
			setup.ConfigurationFile = Path.GetTempFileName();
			File.WriteAllText(setup.ConfigurationFile, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("\"LogEnabled\" value=\"TRUE\"", "\"LogEnabled\" value=\"FALSE\""));
			AppDomain domain = AppDomain.CreateDomain("LogEnabled FALSE", null, setup);
			try
			{
				File.Delete(logFile);
				LogProbe probe = (LogProbe)domain.CreateInstanceAndUnwrap(typeof(LogProbe).Assembly.FullName, typeof(LogProbe).FullName);
				Assert.False(probe.Logs(logFile));
			}
			finally
			{
				// The domain is unloaded before its configuration copy is deleted.
				AppDomain.Unload(domain);
				File.Delete(setup.ConfigurationFile);
			}
		}

		[Fact]
		public void Entities_MapTablesByFieldNameOrPropertyName()
		{
			DataTable byField = new DataTable();
			byField.Columns.Add("organ_id");
			byField.Columns.Add("organ_name");
			byField.Columns.Add("organ_desc");
			byField.Rows.Add("1", "first", DBNull.Value);
			byField.Rows.Add("2", "second", "d");

			OrganEntity organ = new OrganEntity();
			organ.OrganDesc = "old";
			// With two rows, a single entity takes the first row. The DBNull cell replaces "old"
			// with null instead of leaving it.
			organ.ConvertFrom(byField);
			Assert.Equal("first", organ.OrganName);
			Assert.Null(organ.OrganDesc);
			OrganEntities organs = new OrganEntities();
			organs.ConvertFrom(byField);
			Assert.Equal("d", organs[1].OrganDesc);

			// ConvertTo names its columns by property, which Parse reads but ConvertFrom does not,
			// as the untouched entity below shows.
			DataTable byProperty = organs.ConvertTo();
			Assert.Equal("second", byProperty.Rows[1]["OrganName"]);
			OrganEntities parsed = new OrganEntities();
			parsed.Parse(byProperty);
			Assert.Equal(2, parsed.Count);
			OrganEntity single = new OrganEntity();
			single.Parse(parsed[1].ConvertTo());
			Assert.Equal("2", single.OrganID);
			// A table of property names is not read by field name.
			OrganEntity untouched = new OrganEntity();
			untouched.ConvertFrom(byProperty);
			Assert.Null(untouched.OrganID);

			// Each foreach starts at the first entity.
			int seen = 0;
			foreach (OrganEntity each in organs)
				seen++;
			foreach (OrganEntity each in organs)
				seen++;
			Assert.Equal(4, seen);

			// A nullable property takes the cell's value converted to its underlying type.
			DataTable amounts = new DataTable();
			// The decimal 3m in the cell must come out as the int 3 in the int? property.
			amounts.Columns.Add("amount", typeof(decimal));
			amounts.Rows.Add(3m);
			CountedEntities counted = new CountedEntities();
			counted.ConvertFrom(amounts);
			foreach (CountedEntity each in counted)
				Assert.Equal(3, each.Amount);
			CountedEntity one = new CountedEntity();
			one.ConvertFrom(amounts);
			Assert.Equal(3, one.Amount);
		}

		[Fact]
		public void TransactionAop_CommitsOnReturnAndRollsBackOnThrow()
		{
			// A fresh prefix keeps the Like query below from matching rows left by other runs.
			string committed = "aop" + Guid.NewGuid().ToString("N").Substring(0, 8);
			string rolledBack = committed + "x";
			OrganWriter writer = new OrganWriter();
			writer.Add(committed, false);
			Assert.Throws<InvalidOperationException>(() => writer.Add(rolledBack, true));
			// The overload without [Transaction] runs, outside the transaction handling.
			Assert.Equal("plain", writer.Add("plain"));

			QueryEntity query = new QueryEntity();
			query.BuildQueryWhere("OrganName", CompareTypeEnum.Like, committed);
			OrganEntities found = new OrganBLL().GetEntities(query);
			// Like on the committed name would also match the rolled-back name, which only adds
			// "x". A count of 1 therefore shows that the second insert was undone.
			Assert.Equal(1, found.Count);
			Assert.Equal(committed, found[0].OrganName);
			// The committed row is deleted so that the table does not grow with each run.
			new OrganBLL().Delete(query);
		}

		[Fact]
		public void MonitorAop_WritesBeforeAndAfterLines()
		{
			// The console is restored in finally, so a failing call does not leave later output
			// captured.
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				MonitoredService service = new MonitoredService();
				Assert.Equal("done", service.Work());
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.Contains("Before Work", output.ToString());
			Assert.Contains("After done", output.ToString());
		}
	}
}
