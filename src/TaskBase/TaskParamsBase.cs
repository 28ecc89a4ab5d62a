/*
 * Holds a task's parameter as an untyped object plus setting flags. The parameterless constructor
 * leaves paramSimple null and moduleServer None.
 */
using System;

namespace FrameworkClasses.TaskBase
{
    public class TaskParamsBase
    {
        public object paramSimple;

        [Flags] public enum EnumSettings { None, DataSend = 0x01 };
        public EnumSettings moduleServer;

        public TaskParamsBase() { }
        public TaskParamsBase(object taskParamIn)
        {
            paramSimple = taskParamIn;
        }
    }
}
