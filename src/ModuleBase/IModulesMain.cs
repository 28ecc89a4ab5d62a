using System.Collections.Generic;
using FrameworkClasses.Common;
using FrameworkClasses.TaskBase;

namespace FrameworkClasses.ModuleBase
{
    /// <summary>
    /// The module set of the program: links the configured tasks to their classes and keeps one
    /// task instance per task type.
    /// </summary>
    public interface IModulesMain
    {
        void Init(IFrameworkTask iFrameworkTaskIn);

        Dictionary<System.Type, IModuleTask> IModulesAndTasks { get; }

        string DialogText { get; }
    }
}
