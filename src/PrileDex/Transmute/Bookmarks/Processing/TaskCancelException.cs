/*
 * Two exception types for task processing: one for cancellation with no message, and one for
 * errors with message and inner-exception constructors.
 */
using System;

namespace PrileDex.Transmute.Bookmarks.Processing
{
	class TaskCancelException : System.Exception
	{ 
		public TaskCancelException() {}
	}

	class TaskErrorException : System.Exception
	{
		public TaskErrorException() : base() {}
		public TaskErrorException(string message) : base(message) {}
		public TaskErrorException(string message, System.Exception innerException): base(message, innerException) {}
	}
}
