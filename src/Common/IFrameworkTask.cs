using System.Reflection;

namespace FrameworkClasses.Common
{
    /// <summary>
    /// What the modules read from the framework that runs them.
    /// </summary>
    public interface IFrameworkTask
    {
        ConfigMain ConfigMain { get; }

        FrmModuleTasksConfig TasksInModule { get; }

        Assembly ProgAppAssembly { get; }
    }
}
