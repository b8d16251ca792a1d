/*
 * Packs values into one string as "$"-terminated fields and reads them back in the same order,
 * consuming the string from the front. The Add methods append to a ref string. The Get methods
 * parse the first field, strip it along with its "$", and return false without changing anything
 * when no "$" remains. Strings carry a length prefix, so they may contain "$". GetSystemString
 * returns its argument unchanged.
 */
using System;
using EVDANO.Renrelia;

namespace EVDANO.Renrelia {
	public class Util
	{
		public static string GetSystemString (string data)
		{
			return data;
		}

		public class StringBuilder{
			public static bool GetIntValue(ref string source, ref int resInt){
				int posDelimiter = source.IndexOf("$");
				if(posDelimiter == -1)
					return false;
				
				// int.Parse throws on text such as "abc", and in that case source is left
				// unchanged.
				resInt = int.Parse(source.Substring(0, posDelimiter));
				source = source.Remove(0, posDelimiter + 1);
				return true;
			}
			
			public static bool GetLongValue(ref string source, ref long resLong){
				int posDelimiter = source.IndexOf("$");
				if(posDelimiter == -1)
					return false;
				
				resLong = long.Parse(source.Substring(0, posDelimiter));
				source = source.Remove(0, posDelimiter + 1);
				return true;
			}
			
			public static bool GetDoubleValue(ref string source, ref double resDouble){
				int posDelimiter = source.IndexOf("$");
				if(posDelimiter == -1)
					return false;
				
				resDouble = double.Parse(source.Substring(0, posDelimiter));
				source = source.Remove(0, posDelimiter + 1);
				return true;
			}
			
			public static bool GetBoolValue(ref string source, ref bool resBool){
				int posDelimiter = source.IndexOf("$");
				if(posDelimiter == -1)
					return false;
				
				// Only the exact text "true" reads as true; "True" or "1" read as false.
				resBool = (source.Substring(0, posDelimiter) == "true" ? true : false);
				source = source.Remove(0, posDelimiter + 1);
				return true;
			}
			
			public static bool GetStringValue(ref string source, ref string resString){
				int posDelimiter = source.IndexOf("$");
				if(posDelimiter == -1)
					return false;
				
				int resStringLength = int.Parse(source.Substring(0, posDelimiter));
				source = source.Remove(0, posDelimiter + 1);
				// Example: "3$a$b$true$" gives length 3 and resString "a$b"; removing 4 characters
				// (the value and its closing "$") leaves "true$".
				resString = source.Substring(0, resStringLength);
				source = source.Remove(0, resStringLength + 1);
				return true;
			}
			
			public static void AddIntValue(ref string source, int value){
				source += value + "$";
			}
			
			public static void AddLongValue(ref string source, long value){
				source += value + "$";
			}
			
			public static void AddDoubleValue(ref string source, double value){
				// The double is formatted with the current culture, which is the same culture
				// double.Parse in GetDoubleValue reads with.
				source += value + "$";
			}
			
			public static void AddBoolValue(ref string source, bool value){
				if(value)
					source += "true$";
				else
					source += "false$";
			}
			
			public static void AddStringValue(ref string source, string value){
				// A null value throws here on Length; an empty value writes "0$$".
				source += value.Length + "$";
				source += value + "$";
			}
		}
	}
}
