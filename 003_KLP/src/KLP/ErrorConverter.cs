/*
 * Converts errors between the Thrift struct and KLP Error, copying the string and mapping the code
 * by name through EnumConverter; Compare checks both fields across the two forms.
 */
using System;

namespace KLP
{
	public class ErrorConverter
	{
		public static Error Convert(bridetia.klp.protocol.error.Error value)
		{
			Error error = new Error();
			error.ErrorString = value.Error_string;

			try
			{
				error.Code = EnumConverter.GetEnum<ErrorCode>(value.Error_code);
			}
			catch (ArgumentException)
			{
				// A Thrift code with no KLP counterpart becomes Internal instead of failing the
				// whole conversion.
				error.Code = ErrorCode.Internal;
			}


			return error;
		}

		public static bridetia.klp.protocol.error.Error Convert(Error value)
		{
			bridetia.klp.protocol.error.Error error = new bridetia.klp.protocol.error.Error();
			// There is no fallback in this direction: a KLP code missing from the Thrift enum
			// throws ArgumentException.
			error.Error_code = EnumConverter.GetEnum<bridetia.klp.protocol.error.ErrorCode>(value.Code);
			error.Error_string = value.ErrorString;

			return error;
		}

		public static bool Compare(Error klpError, bridetia.klp.protocol.error.Error thriftError)
		{
			bool sameString = klpError.ErrorString == thriftError.Error_string;
			// Codes count as equal when each maps by name into the other enum type and the mapped
			// Thrift code is the KLP code.
			bool sameCode = EnumConverter.CanParse<ErrorCode, bridetia.klp.protocol.error.ErrorCode>(klpError.Code, thriftError.Error_code)
				&& EnumConverter.GetEnum<ErrorCode>(thriftError.Error_code) == klpError.Code;

			return sameString && sameCode;
		}

		public static bool Compare(bridetia.klp.protocol.error.Error thriftError, Error klpError)
		{
			// Argument order does not matter, because this forwards to the other overload.
			return Compare(klpError, thriftError);
		}
	}
}
