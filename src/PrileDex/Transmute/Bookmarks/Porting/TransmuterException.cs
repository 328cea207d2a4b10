/*
 * Wraps an exception raised during transmutation together with the Activity being processed and a
 * short phase label, so a handler can report where it failed. The three-argument constructor
 * reuses the phase as the message. GetFormats builds a source-separator-target string from the
 * activity's two bookmark handlers. For any side whose activity, endpoint or handler is null or
 * empty, it substitutes a fallback resource string.
 */
using System;
using System.Security.Cryptography;

using PrileDex.Transmute.Bookmarks.Structure;
using PrileDex.Transmute.Bookmarks.Resources;

namespace PrileDex.Transmute.Bookmarks.Porting
{
	class TransmuterException : System.Exception
	{
		protected Activity _activity = null;
            /// <summary>
            /// Activity being processed by the transmuter.
            /// </summary>
            public Activity Activity
            {
                get { return _activity; }
                set { _activity = value; }
            }

            protected string _phase;
            /// <summary>
            /// Short label specifying phase of transmutation process.
            /// </summary>
            public string Phase
            {
                get { return _phase; }
                set { _phase = value; }
            }

        /// <summary>
        /// The phase also serves as the exception message.
        /// </summary>
        public TransmuterException(System.Exception innerException, Activity activity, string phase)
            : this(innerException, activity, phase, phase)
        {
            _activity = activity;
            _phase = phase;
        }
        public TransmuterException(System.Exception innerException, Activity activity, string phase, string message)
            : base(message, innerException)
        {
            _activity = activity;
            _phase = phase;
        }

            public string GetFormats()
            {
                // Both sides start with the same fallback, so each side falls back independently
                // of the other.
                string sourceFormat = Strings.Convert.Convert5CCA0C63B5E245129DF41B9776B55B57;
                string targetFormat = Strings.Convert.Convert5CCA0C63B5E245129DF41B9776B55B57;
                if (this.Activity != null)
                {
                    if (this.Activity.Source != null && !string.IsNullOrEmpty(this.Activity.Source.BookmarkHandler))
                        sourceFormat = this.Activity.Source.BookmarkHandler;
                    if (this.Activity.Target != null && !string.IsNullOrEmpty(this.Activity.Target.BookmarkHandler))
                        targetFormat = this.Activity.Target.BookmarkHandler;
                }
                // For example, a source handler "A" with a null target yields "A", then the
                // separator, then the fallback.
                return sourceFormat + Strings.Convert.Convert1AB672582DF1418B94B7A36C51197E2C + targetFormat;
            }
	}
}
