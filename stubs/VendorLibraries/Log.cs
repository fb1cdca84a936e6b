// Stand-in for the vendor's ValteMex.Logging library, which is not to be had: the logger that
// the TFTP Server writes its errors and warnings to, through System.Diagnostics.Trace.
using System.Diagnostics;

namespace ValteMex.Logging
{
    public class Log
    {
        /// <summary>
        /// Off unless a configuration file turns it on, for example with
        /// &lt;system.diagnostics&gt;&lt;switches&gt;&lt;add name="ValteMexDebug" value="1" /&gt;.
        /// </summary>
        private static readonly BooleanSwitch DebugSwitch = new BooleanSwitch("ValteMexDebug", "Debug output of the ValteMex tools");

        public bool IsDebugEnabled
        {
            get { return DebugSwitch.Enabled; }
        }

        public void Error(string message)
        {
            Trace.TraceError(message);
        }

        public void Warn(string message)
        {
            Trace.TraceWarning(message);
        }
    }
}
