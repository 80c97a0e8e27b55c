/*
 * Carries a task's class type and event type plus a parameter dictionary, from which the result
 * and the error are read on demand.
 */
using System;
using System.Collections.Generic;

namespace TORVATRA.Unity
{
    [Obsolete("use TORVATRA.Unity.SdkPlugin instead.")]
    public class TaskEventArgs : EventArgs
    {
        public TaskEventArgs(TaskEventClassType classType, TaskEventType eventType)
        {
            this.ClassType = classType;
            this.EventType = eventType;
            this.Parameters = new Dictionary<string, object>();
        }
        public TaskEventClassType ClassType { get; private set; }
        public TaskEventType EventType { get; private set; }
        /// <summary>
        /// Result and Error read the "result" and "error" keys, and a missing key gives null.
        /// </summary>
        internal IDictionary<string, object> Parameters { get; private set; }
        public object Result
        {
            get
            {
                object result;
                if (this.Parameters.TryGetValue("result", out result) == true)
                {
                    return result;
                }
                return null;
            }
        }
        public Exception Error
        {
            get
            {
                object error;
                if (this.Parameters.TryGetValue("error", out error) == true)
                {
                    // The stored error must be a string for this cast. Each read wraps it in a new
                    // Exception, so two reads never return the same instance.
                    return new Exception((string)error);
                }

                return null;
            }
        }
    }
}
