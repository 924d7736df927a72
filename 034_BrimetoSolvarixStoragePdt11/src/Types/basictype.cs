/*
 * Lists ten basic value kinds, numbered 0 (boolean) through 9 (String).
 */
using System;

namespace Brimeto.Solvarix.Storage.Pdt11.Types
{
	public enum basictype
	{
		boolean,
		Char,
		Byte,
		Int,
		Int16,
		Int64,
		Float,
		Double,
		Decimal,
		String
	}
}
