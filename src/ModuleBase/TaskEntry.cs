/*
 * Describes one task reachable from a task config: the owning config, the resolved type and
 * internal name, an optional subtask filter, its parameters and picture settings, and whether it
 * comes from outside the framework.
 */
using FrameworkClasses.Common;
using FrameworkClasses.TaskBase;
using System;

namespace FrameworkClasses.ModuleBase
{
    public class TaskEntry
    {
        public FrmTaskConfig frmTask;

        public string taskName;
        public System.Type taskType;
        public string subTask;

        public TaskParamsBase taskParam;

        public bool defaultBackground = false;
        public string pictureName = string.Empty;

        public bool notFramework = true;
    }
}
