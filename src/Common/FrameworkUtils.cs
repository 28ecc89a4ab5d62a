using System;
using System.Linq;
using System.Reflection;
using FrameworkClasses.ModuleBase;

namespace FrameworkClasses.Common
{
    public static class FrameworkUtils
    {
        /// <summary>
        /// The value of a public static member of a class, or null when the assembly, the class or
        /// the member is missing. A "-suffix" of the class name is cut off at its last '-', as
        /// ModuleMainBase cuts it for Type.GetType.
        /// </summary>
        public static object InvokeDynamic(Assembly assembly, string className, string member, BindingFlags bindingFlags)
        {
            if (assembly == null || string.IsNullOrWhiteSpace(className)) return null;
            int pos = className.LastIndexOf('-');
            if (pos > 0) className = className.Substring(0, pos);

            Type type = assembly.GetType(className);
            if (type == null) return null;
            try
            {
                return type.InvokeMember(member, bindingFlags | BindingFlags.Public | BindingFlags.Static, null, null, null);
            }
            catch (MissingMemberException)
            {
                return null;
            }
        }

        /// <summary>
        /// The task config whose module items hold the given TaskEntry, or an entry of the given
        /// task Type; null when none does.
        /// </summary>
        public static FrmTaskConfig GetFrmTaskConfig(FrmModuleTasksConfig tasksConfig, object taskIdent)
        {
            foreach (FrmSection frmSection in tasksConfig.sections)
            {
                foreach (FrmGroup frmGroup in frmSection.groups)
                {
                    foreach (FrmBlock frmBlock in frmGroup.blocks)
                    {
                        if (frmBlock.tasks == null) continue;
                        foreach (FrmTaskConfig frmTaskConfig in frmBlock.tasks.OfType<FrmTaskConfig>())
                        {
                            if (frmTaskConfig.moduleItems != null && frmTaskConfig.moduleItems.Any(item => item == taskIdent || (taskIdent is Type && item.taskType == (Type)taskIdent))) return frmTaskConfig;
                        }
                    }
                }
            }
            return null;
        }
    }
}
