/*
 * Exception used by the project modifiers, with or without the original exception as the inner
 * exception.
 */
using System;

namespace EnableLicensing
{
	public class ProjectException : Exception
	{
		public ProjectException(string message) : base(message)
		{}

		public ProjectException(string message, Exception innerException) : base(message, innerException)
		{}
	}
}
