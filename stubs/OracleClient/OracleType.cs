// Stand-in for System.Data.OracleClient.OracleType (the enum of Oracle parameter types), see
// OracleConnection.cs. Only the members the framework and the code builder use are here.
namespace System.Data.OracleClient
{
	/// <summary>
	/// Oracle 参数类型（替身：映射到 MariaDB 的类型）
	/// </summary>
	public enum OracleType
	{
		Blob,
		DateTime,
		Double,
		Float,
		Int32,
		Number,
		VarChar
	}
}
