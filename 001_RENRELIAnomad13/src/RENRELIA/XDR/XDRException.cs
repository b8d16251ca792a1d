/*
 * Error type that message Load methods throw when a read identifier does not match.
 */
using System;

namespace RENRELIA.XDR
{
	public class XDRException : Exception
	{
		public XDRException(string msg) : base(msg) 
		{
		}
	}
}
