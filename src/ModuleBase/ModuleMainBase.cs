/*
 * Builds the module's section tree for the current user. Init first merges the configured extra
 * items into it as new sections and groups. It then removes the sections the user may not see and
 * only flags groups, blocks and tasks as enabled or disabled. For every task config it also
 * resolves task entries and types through reflection. Init must run before anything that calls
 * IsInEnabledItem, because the task reference is stored there and the permission checks read the
 * configuration through it.
 */
using System.Collections.Generic;
using System.Linq;
using FrameworkClasses.Common;
using FrameworkClasses.TaskBase;
using XUtils.Infos;
using XUtils.Security;
using XUtils.Windows;
using Window = System.Windows.Window;

namespace FrameworkClasses.ModuleBase
{
    public class ModuleMainBase : IModulesMain
    {
        /// <summary>
        /// Stays null until Init assigns it. IsInEnabledItem dereferences it for any ident that is
        /// not blank.
        /// </summary>
        protected IFrameworkTask iFrameworkTask = null;
        public virtual void Init(IFrameworkTask iFrameworkTaskIn)
        {
            iFrameworkTask = iFrameworkTaskIn;

            //----------------------------------------------------------------

            foreach (var exItem in iFrameworkTask.ConfigMain.exItems)
            {
                // znajdź KURWA, albo stwóż nową sekcję
                FrmSection frmSection = null;
                // First throws when no section matches. That exception, or any other, leaves
                // frmSection null, so a new section with this name is created below.
                try
                {
                    frmSection = iFrameworkTask.TasksInModule.sections.First(item => item.Name == exItem.section);
                }
                catch
                {
                    frmSection = null;
                }
                if (frmSection == null)
                {
                    //  nie KURWA nie ma takiej sekcji, to stwórz sobie nową sekcję KURWA
                    frmSection = new FrmSection()
                    {
                        Name = exItem.section,
                        groups = new List<FrmGroup>(),
                    };
                    // sprawdź czy ma trafić na początek, czy na koniec
                    switch (exItem.posSection)
                    {
                        case ConfigMainExItem.EnumPos.First:
                            // Position First puts the new section at index 0; None and Last append
                            // it to the end.
                            iFrameworkTask.TasksInModule.sections.Insert(0, frmSection); break;
                        case ConfigMainExItem.EnumPos.None:
                        case ConfigMainExItem.EnumPos.Last:
                            iFrameworkTask.TasksInModule.sections.Add(frmSection); break;
                    }
                }

                // znajdź KURWA, albo stwóż nową grupę
                FrmGroup newGroup = new FrmGroup()
                {
                    Name = exItem.group,
                    blocks = new List<FrmBlock>() { new FrmBlock {tasks = new List<FrmItemBase>() {new FrmTextConfig(){File = exItem.text} } }  },
                };
                // sprawdź czy takiej jak chcesz nie ma
                if (frmSection.groups.FindLast((item) => item.Name == newGroup.Name) == null)
                {
                    //  na pewno jej nie ma KURWA
                    switch (exItem.posGroup)
                    {
                        // Reached only when the section has no group of this name. The new group
                        // has one block holding a single FrmTextConfig that points at exItem.text.
                        // If a group of that name already exists, it is kept unchanged and the new
                        // one is dropped, so a repeated exItem adds nothing.
                        case ConfigMainExItem.EnumPos.First:
                            frmSection.groups.Insert(0, newGroup); break;
                        case ConfigMainExItem.EnumPos.None:
                        case ConfigMainExItem.EnumPos.Last:
                            frmSection.groups.Add(newGroup); break;
                    }
                }
            }

            // Walks backwards so that removing a section does not shift the indices of sections
            // not yet visited. Only sections are removed. Groups, blocks and tasks that fail the
            // check stay in the tree with Enable set to false.
            for (int ib = iFrameworkTask.TasksInModule.sections.Count - 1; ib >= 0; ib--)
            {
                FrmSection frmSection = iFrameworkTask.TasksInModule.sections[ib];

                if (!IsInEnabledItem(frmSection.Ident))
                {
                    iFrameworkTask.TasksInModule.sections.Remove(frmSection);
                    continue;
                }

                for (int ic = frmSection.groups.Count - 1; ic >= 0; ic--)
                {
                    FrmGroup frmGroup = frmSection.groups[ic];
                    frmGroup.Enable = IsInEnabledItem(frmGroup.Ident);
                    for (int id = frmGroup.blocks.Count - 1; id >= 0; id--)
                    {
                        var frmBlock = frmGroup.blocks[id];
                        if (frmBlock.tasks == null)
                        {
                            // A block with no task list is skipped before its Enable is assigned,
                            // so it keeps whatever value it already had.
                            continue;
                        }
                        frmBlock.Enable = IsInEnabledItem(frmBlock.Ident);
                        for (int it = frmBlock.tasks.Count - 1; it >= 0; it--)
                        {
                            var frmTask = frmBlock.tasks[it];
                            frmTask.Enable = IsInEnabledItem(frmTask.Ident);

                            // Entries are resolved for every FrmTaskConfig, including one just
                            // flagged as disabled.
                            if (frmTask is FrmTaskConfig)
                            {
                                FrmTaskConfig frmTaskConfig = (FrmTaskConfig)frmTask;
                                // A class name starting with "FrameworkClasses" is looked up in
                                // this assembly; any other name is looked up in the application
                                // assembly. The TaskEntries field is read from that class and
                                // later cast to TaskEntry[].
                                object taskEntries = FrameworkUtils.InvokeDynamic((frmTaskConfig.Class.StartsWith("FrameworkClasses")) ? System.Reflection.Assembly.GetExecutingAssembly() : iFrameworkTask.ProgAppAssembly, frmTaskConfig.Class, "TaskEntries", System.Reflection.BindingFlags.GetField);
                                if (taskEntries != null)
                                {
                                    if (frmTaskConfig.Class.StartsWith("FrameworkClasses"))
                                    {
                                        foreach (var item in (TaskEntry[])taskEntries)
                                        {
                                            // TaskEntry defaults notFramework to true, so only
                                            // entries that come from this assembly are cleared
                                            // here.
                                            item.notFramework = false;
                                        }
                                    }
                                    if (frmTaskConfig.moduleItems == null)
                                    {
                                        // The list is created only when missing. Entries already
                                        // in it are kept and matching entries are appended after
                                        // them.
                                        frmTaskConfig.moduleItems = new List<TaskEntry>();
                                    }
                                    foreach (var item in (TaskEntry[])taskEntries)
                                    {
                                        // An entry with a null subTask matches every config of
                                        // this class. Otherwise its subTask must equal the
                                        // config's SubTask exactly, so "A" matches "A" but not
                                        // "a".
                                        if (item.subTask == null || item.subTask == frmTaskConfig.SubTask)
                                        {
                                            frmTaskConfig.moduleItems.Add(item);
                                            item.frmTask = frmTaskConfig;

                                            string classType = frmTaskConfig.Class;
                                            // Drops the suffix after the last dash: "Ns.TaskX-2"
                                            // becomes "Ns.TaskX". The pos > 0 test means a dash at
                                            // index 0 is not stripped.
                                            int pos = classType.LastIndexOf('-');
                                            if (pos > 0)
                                            {
                                                classType = classType.Substring(0, pos);
                                            }

                                            // Builds an assembly-qualified name of the form "type,
                                            // assembly full name", using the same assembly choice
                                            // as the TaskEntries lookup.
                                            item.taskType = System.Type.GetType(classType + "," + (frmTaskConfig.Class.StartsWith("FrameworkClasses") ? System.Reflection.Assembly.GetExecutingAssembly().FullName : iFrameworkTask.ProgAppAssembly.FullName));

                                            // Reads the public static field TaskInternalName. The
                                            // target is null because the field is static.
                                            item.taskName = (string)item.taskType.InvokeMember("TaskInternalName", System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, null, null);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }
        
        /// <summary>
        /// Decides visibility for an ident. A blank ident is always visible, and an ident with no
        /// matching enItem is never visible. Otherwise the user's type must be at least the
        /// required type, and the user must hold every bit of each required ExtraGroup and
        /// ExpermGroup value.
        /// </summary>
        protected bool IsInEnabledItem(string ident)
        {
            if (string.IsNullOrWhiteSpace(ident))
            {
                return true;
            }

            ConfigMainEnItem configMainEnItem = null;
            // First throws when no enItem has this UserIdent, or when the list is missing. The
            // catch turns either case into null, so the method returns false.
            try
            {
                configMainEnItem = iFrameworkTask.ConfigMain.enItems.First(item => item.UserIdent == ident);
            }
            catch
            {
                configMainEnItem = null;
            }
            if( configMainEnItem == null)
            {
                return false;
            }

            // The enum values are compared by their underlying numbers.
            if (InfoUserStatic.Info.UserType < configMainEnItem.UserType)
            {
                return false;
            }

            // None skips this check. HasFlag requires all the bits of the required value, so a
            // user holding only one of two required flags fails.
            if (configMainEnItem.ExtraGroup != UserIdentAndPsw.EnumAddGroups.None 
                && !InfoUserStatic.Info.ExtraGroups.HasFlag(configMainEnItem.ExtraGroup))
            { return false; }

            if (configMainEnItem.ExpermGroup != UserIdentAndPsw.EnumAddGroups.None 
                && !InfoUserStatic.Info.ExpermGroups.HasFlag(configMainEnItem.ExpermGroup))
            { return false; }

            return true;

        }

        public string DialogText
        {
            get { return FrameworkCommon.GetText("FWAppHdrTxt");  }
        }
        public string Info
        {
            // ?? falls back only when GetText returns null; an empty "Desc" text is returned as it
            // is.
            get { return FrameworkCommon.GetText("Desc") ?? FrameworkCommon.GetText("NoDesc"); }
        }

        protected Dictionary<System.Type, IModuleTask> iModulesAndTasks = new Dictionary<System.Type, IModuleTask>();
        /// <summary>
        /// Returns the dictionary itself, so callers add to and read the same instance. Init does
        /// not touch it.
        /// </summary>
        public Dictionary<System.Type, IModuleTask> IModulesAndTasks { get { return iModulesAndTasks;} }
    }
}
