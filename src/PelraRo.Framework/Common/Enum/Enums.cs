/*
 * Serializable enumerations used across the framework: CommandTypeEnum picks the IDBUtil
 * overloads' command kind, IsolationLevelEnum is the argument of ITransaction.BeginTransaction,
 * and ErrorTypeEnum decides which error page WebPage shows.
 */
using System;

namespace PelraRo.Framework.Common.Enum
{
	/// <summary>
	/// 以枚举的方式保存框架支持的数据库类型
	/// </summary>
	[Serializable]
	public enum DataBaseTypeEnum
	{
		/// <summary>
		/// 未知
		/// </summary>
		Unknown,
		/// <summary>
		/// SQLServer
		/// </summary>
		SQLServer,
		/// <summary>
		/// Oracle
		/// </summary>
		Oracle,
		/// <summary>
		/// Access
		/// </summary>
		Access
	}

    /// <summary>
    /// 数据类型
    /// </summary>
	[Serializable]
	public enum DataTypeEnum
	{
		Default,
		Integer,
		Long,
        Float,
        Double,
		Decimal,
		String,
		DateTime,
        Object
	}

	[Serializable]
	public enum RelationTypeEnum
	{
		InnerJoin,
		LeftJoin,
		RightJoin,
		Union,
		UnionAll
	}

	[Serializable]
	public enum OrderTypeEnum
	{
		Asc,
		Des
	}

    [Serializable]
    public enum BracketTypeEnum
    {
        NoBracket,
        LeftBracket,
        RightBracket,
        FullBracket
    }

	[Serializable]
	public enum CommandTypeEnum
	{
		Text,
		StoredProcedure,
		TableDirect
	}

	[Serializable]
	public enum CompareTypeEnum
	{
		Equal,
		NotEqual,
		MoreThan,
		MoreThanEqual,
		LessThan,
		LessThanEqual,
		Like,
		In,
		NotIn,		
		Empty
	}

	/// <summary>
	/// WebPage.OnError shows only the message for BusinessError, while UnknownError and TechError
	/// both get the debug or run error page; exceptions that are not Error are tagged UnknownError
	/// there.
	/// </summary>
	[Serializable]
	public enum ErrorTypeEnum
	{
		UnknownError,
		BusinessError,
		TechError
	}

	/// <summary>
	/// Values follow declaration order from 0, Default 0 through Unspecified 6.
	/// </summary>
	[Serializable]
	public enum IsolationLevelEnum
	{
		Default,
		Chaos,
		ReadCommitted,
		ReadUncommitted,
		RepeatableRead,
		Serializable,
		Unspecified
	}

	[Serializable]
	public enum LogicTypeEnum
	{
		And,
		Or
	}

	[Serializable]
	public enum ParameterDirectionEnum
	{
		Input,
		InputOutput,
		Output,
		ReturnValue,
	}
}
